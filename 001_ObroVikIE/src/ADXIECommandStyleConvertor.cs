/*
 * Converts ADXIECommandStyle values to and from the display names Button, ToggleButton, DropDown
 * and WholeDropDown, and offers the four styles as a fixed list of standard values. ConvertFrom
 * compares text against the same four names that ConvertTo writes. Any string that matches none of
 * them, an empty one included, reads back as csButton.
 */
namespace ObroVik.IE
{
	#region usings
	using System;
	using System.Collections;
	using System.ComponentModel;
	using System.Globalization;
	#endregion

	#region ADXIECommandStyleConvertor
	[System.Runtime.InteropServices.ComVisibleAttribute(false)]
	public class ADXIECommandStyleConvertor : TypeConverter
	{
		/// <summary>
		/// Every destination type is reported as supported, but ConvertTo names only
		/// ADXIECommandStyle values itself and passes anything else to the base TypeConverter.
		/// </summary>
		public override bool CanConvertTo(ITypeDescriptorContext context, Type sourceType)
		{
			return true;
		}

		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
		{
			if (value is ADXIECommandStyle)
			{
				ADXIECommandStyle cs = (ADXIECommandStyle)value;
				switch(cs)
				{
					case ADXIECommandStyle.csButton:
						return "Button";
					case ADXIECommandStyle.csToggleButton:
						return "ToggleButton";
					case ADXIECommandStyle.csDropDown:
						return "DropDown";
					case ADXIECommandStyle.csWholeDropDown:
						return "WholeDropDown";
				}
			}
			// Reached for non-ADXIECommandStyle values and for enum values outside the four cases,
			// such as (ADXIECommandStyle)99.
			return base.ConvertTo(context, culture, value, destinationType);
		}

		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			return true;
		}

		public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
		{
			if (value is string)
			{
				string cs = (string)value;
				// An empty string skips the comparisons and falls through to the csButton default
				// below, as does any unmatched name such as "Menu".
				if (cs != string.Empty)
				{
					if (Globals.CompareOBDELIXStrings(cs, "Button"))
						return ADXIECommandStyle.csButton;
					else if (Globals.CompareOBDELIXStrings(cs, "ToggleButton"))
						return ADXIECommandStyle.csToggleButton;
					else if (Globals.CompareOBDELIXStrings(cs, "DropDown"))
						return ADXIECommandStyle.csDropDown;
					else if (Globals.CompareOBDELIXStrings(cs, "WholeDropDown"))
						return ADXIECommandStyle.csWholeDropDown;
				}
				return ADXIECommandStyle.csButton;
			}
			return base.ConvertFrom(context, culture, value);
		}

		/// <summary>
		/// Returns the four styles as enum values, in this order; ConvertTo gives each of them its
		/// name.
		/// </summary>
		public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			return new StandardValuesCollection(new ArrayList() {
																   ADXIECommandStyle.csButton,
																   ADXIECommandStyle.csToggleButton,
																   ADXIECommandStyle.csDropDown,
																   ADXIECommandStyle.csWholeDropDown});
		}

		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			// Standard values are offered only when the context names an instance; the context
			// itself must not be null, since it is dereferenced.
			if (context.Instance != null)
				return true;
			return false;
		}
	}
	#endregion
}
