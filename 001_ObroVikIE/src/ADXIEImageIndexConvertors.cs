/*
 * Two image-index converters for the NormalImages and LargeImages lists reached through an
 * ADXIECustomCommand's Collection.Owner; they differ only in which list they read. ConvertFrom
 * parses text to an index, with "(none)" or empty text meaning -1, and clamps the index to the
 * list's bounds when a designer host and a list are available. ConvertTo writes negative indexes
 * as "(none)", and GetStandardValues offers every valid index followed by -1.
 */
namespace ObroVik.IE
{
	#region usings
	using System;
	using System.Collections;
	using System.ComponentModel;
	using System.ComponentModel.Design;
	using System.Globalization;
	using System.Windows.Forms;
	#endregion

	#region ADXIENormalImageIndexConverter
	[System.Runtime.InteropServices.ComVisibleAttribute(false)]
	public class ADXIENormalImageIndexConverter : System.Windows.Forms.ImageIndexConverter
	{
		public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
		{
			if (value is string)
			{
				// Handled before parsing, so the literal "(none)" that ConvertTo writes reads back
				// as -1.
				if (Globals.CompareOBDELIXStrings((string)value, "(none)") || (string)value == string.Empty)
					return -1;

				int nItemIndex = -1;
				// Text that does not parse as an integer, such as "abc", is ignored and leaves the
				// index at -1.
				try{nItemIndex = int.Parse((string)value);}
				catch{}

				// Clamping needs a designer host and an ADXIECustomCommand instance with a
				// non-null list; otherwise the parsed number is returned as is, so "-5" stays -5.
				IDesignerHost iDH = context.GetService(typeof(IDesignerHost)) as IDesignerHost;
				if (iDH != null)
				{
					ImageList il = null;
					if (context.Instance is ADXIECustomCommand)
					{
						ADXIECustomCommand command = context.Instance as ADXIECustomCommand;
						il = command.Collection.Owner.NormalImages;
					}
					if (il != null)
					{
						// Indexes past the end go to the last image: "7" with three images gives
						// 2, and with an empty list any non-negative index gives -1. Negative
						// indexes become -1.
						if (nItemIndex >= il.Images.Count)
							nItemIndex = il.Images.Count - 1;
						else
							if (nItemIndex < 0)
							nItemIndex = -1;
					}
				}
				return nItemIndex;
			}
			// Non-string input returns null rather than going to the base converter.
			return null;
		}

		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
		{
			// Every negative index shows as "(none)"; the destination type is not checked, and
			// non-int values give null.
			if (value is int)
			{
				if ((int)value < 0)
					return "(none)";
				else
					return ((int)value).ToString();
			}
			return null;
		}

		public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			System.Windows.Forms.ImageList il = null;
			ArrayList svArray = new ArrayList();
			if (context.Instance != null)
			{
				IDesignerHost iDH = context.GetService(typeof(IDesignerHost)) as IDesignerHost;
				if (iDH != null)
				{
					if (context.Instance is ADXIECustomCommand)
					{
						ADXIECustomCommand command = context.Instance as ADXIECustomCommand;
						il = command.Collection.Owner.NormalImages;
					}
					if (il != null)
					{
						// With three images the list is 0, 1, 2, -1; it stays empty when there is
						// no instance, designer host, command or image list.
						for(int i=0; i<il.Images.Count; i++)
							svArray.Add(i);
						svArray.Add(-1);
					}
				}
			}
			StandardValuesCollection res = new StandardValuesCollection(svArray);
			return res;
		}

		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			// Requires a non-null context; the values list is offered whenever an instance is
			// present, even if the list turns out empty.
			if (context.Instance != null)
				return true;
			return false;
		}
	}
	#endregion

	#region ADXIELargeImageIndexConverter
	/// <summary>
	/// Behaves the same as ADXIENormalImageIndexConverter, but every method reads the LargeImages
	/// list instead of NormalImages.
	/// </summary>
	[System.Runtime.InteropServices.ComVisibleAttribute(false)]
	public class ADXIELargeImageIndexConverter : System.Windows.Forms.ImageIndexConverter
	{
		public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
		{
			if (value is string)
			{
				if (Globals.CompareOBDELIXStrings((string)value, "(none)") || (string)value == string.Empty)
					return -1;

				int nItemIndex = -1;
				try{nItemIndex = int.Parse((string)value);}
				catch{}

				IDesignerHost iDH = context.GetService(typeof(IDesignerHost)) as IDesignerHost;
				if (iDH != null)
				{
					ImageList il = null; 
					if (context.Instance is ADXIECustomCommand)
					{
						ADXIECustomCommand command = context.Instance as ADXIECustomCommand;
						il = command.Collection.Owner.LargeImages; 
					}
					if (il != null)
					{
						if (nItemIndex >= il.Images.Count)
							nItemIndex = il.Images.Count - 1;
						else
							if (nItemIndex < 0)
							nItemIndex = -1;
					}
				}
				return nItemIndex;
			}
			return null;
		}

		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
		{
			if (value is int)
			{
				if ((int)value < 0)
					return "(none)";
				else
					return ((int)value).ToString();
			}
			return null;
		}

		public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			ArrayList svArray = new ArrayList();
			System.Windows.Forms.ImageList il = null;
			if (context.Instance != null)
			{
				IDesignerHost iDH = context.GetService(typeof(IDesignerHost)) as IDesignerHost;
				if (iDH != null)
				{
					if (context.Instance is ADXIECustomCommand)
					{
						ADXIECustomCommand command = context.Instance as ADXIECustomCommand;
						il = command.Collection.Owner.LargeImages;
					}
					if (il != null)
					{
						for(int i=0; i<il.Images.Count; i++)
							svArray.Add(i);
						svArray.Add(-1);
					}
				}
			}
			StandardValuesCollection res = new StandardValuesCollection(svArray);
			return res;
		}

		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			if (context.Instance != null)
				return true;
			return false;
		}
	}
	#endregion
}
