/*
 * Shows an ADXIEMenuContexts flag value as a semicolon-separated list of names and parses such a
 * list back into flags. ConvertTo reads the value from the edited property through the context
 * rather than from its value argument, and writes "All Contexts" when none of the six named flags
 * is set. ConvertFrom starts from mcAll and ORs in the flag of each recognised name.
 */
namespace ObroVik.IE
{
	#region usings
	using System;
	using System.ComponentModel;
	using System.Globalization;
	#endregion

	#region ADXIEContextsConvertor	
	internal class ADXIEContextsConvertor : TypeConverter
	{	
		public override bool CanConvertTo(ITypeDescriptorContext context, Type sourceType)
		{
			return true;
		}

		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == typeof(System.String)) 
			{
				// Requires a context with PropertyDescriptor and Instance; the boxed property
				// value must unbox to byte, and the value argument is not read.
				byte offState = (byte)context.PropertyDescriptor.GetValue(context.Instance);
				string cResult = (((offState & (byte)ADXIEMenuContexts.mcAnchor) == (byte)ADXIEMenuContexts.mcAnchor) ? "Anchor;" : "");
				cResult += (((offState & (byte)ADXIEMenuContexts.mcControls) == (byte)ADXIEMenuContexts.mcControls) ? "Controls;" : "");
				cResult += (((offState & (byte)ADXIEMenuContexts.mcDefault) == (byte)ADXIEMenuContexts.mcDefault) ? "Default;" : "");
				cResult += (((offState & (byte)ADXIEMenuContexts.mcImages) == (byte)ADXIEMenuContexts.mcImages) ? "Images;" : "");
				cResult += (((offState & (byte)ADXIEMenuContexts.mcTextSelection) == (byte)ADXIEMenuContexts.mcTextSelection) ? "TextSelection;" : "");
				cResult += (((offState & (byte)ADXIEMenuContexts.mcTables) == (byte)ADXIEMenuContexts.mcTables) ? "Tables;" : "");
				// Each appended name ends in ';', so the last separator is stripped: mcAnchor and
				// mcImages set give "Anchor;Images".
				if (cResult.Length > 0)
				{
					if (cResult[cResult.Length-1] == ';')
						cResult = cResult.Remove(cResult.Length-1, 1);
				}
				else
					cResult = "All Contexts";
				return cResult;
			}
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
				// Text with no recognised name, such as "All Contexts" or an empty string, leaves
				// the result at mcAll.
				ADXIEMenuContexts OBDELIXValue = ADXIEMenuContexts.mcAll;
				string strValue		= value as string;
				string[] Contexts	= strValue.Split(new char[]{';'});
				if (Contexts.Length > 0)
				{
					for(int i=0; i<Contexts.Length; i++)
					{
						// Each token is trimmed and compared whole against each name, so "Anchor;
						// Images" sets both flags and unknown tokens are ignored.
						if (Globals.CompareOBDELIXStrings(Contexts[i].Trim(), "Anchor"))
							OBDELIXValue |= ADXIEMenuContexts.mcAnchor;
						else if (Globals.CompareOBDELIXStrings(Contexts[i].Trim(), "Controls"))
							OBDELIXValue |= ADXIEMenuContexts.mcControls;
						else if (Globals.CompareOBDELIXStrings(Contexts[i].Trim(), "Default"))
							OBDELIXValue |= ADXIEMenuContexts.mcDefault;
						else if (Globals.CompareOBDELIXStrings(Contexts[i].Trim(), "Images"))
							OBDELIXValue |= ADXIEMenuContexts.mcImages;
						else if (Globals.CompareOBDELIXStrings(Contexts[i].Trim(), "Tables"))
							OBDELIXValue |= ADXIEMenuContexts.mcTables;
						else if (Globals.CompareOBDELIXStrings(Contexts[i].Trim(), "TextSelection"))
							OBDELIXValue |= ADXIEMenuContexts.mcTextSelection;
					}
				}
				return OBDELIXValue;
			}
			return base.ConvertFrom(context, culture, value);
		}
	}
	#endregion
}
