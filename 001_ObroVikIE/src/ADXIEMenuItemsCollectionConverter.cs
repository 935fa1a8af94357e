/*
 * Any ICollection value converted to a string shows as the fixed text "(Items)", whatever it
 * holds; other values and destination types go to CollectionConverter.
 */
namespace ObroVik.IE
{
    using System;
	using System.ComponentModel;
	using System.Collections;
	using System.Globalization;

	internal class ADXIEMenuItemsCollectionConverter : CollectionConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == typeof(System.String) && value is ICollection)
				return "(Items)";
			return base.ConvertTo (context, culture, value, destinationType);
		}
	}
}
