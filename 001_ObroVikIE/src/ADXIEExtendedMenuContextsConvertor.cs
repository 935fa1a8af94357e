/*
 * Converts ADXIEExtendedMenuContexts flags, read as a long, to a semicolon-separated list of
 * element names and parses such lists back. Unlike ADXIEContextsConvertor and
 * ADXIEEventsSetConvertor, ConvertTo reads the flags from its value argument, and it returns
 * "(None)" when no named flag is set. ConvertFrom splits the text on ';', trims each token and
 * compares it whole against 39 names, ORing each hit onto ecNone. CanConvertFrom reports no source
 * type, so callers that check it first will not parse text, although ConvertFrom still handles
 * strings when called directly.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace ObroVik.IE
{
	/// <summary>
	/// Holds no state; every method works only on its arguments.
	/// </summary>
	internal class ADXIEExtendedMenuContextsConvertor : TypeConverter
	{
		/// <summary>
		/// Returning false tells callers that check first that no type, string included, can be
		/// converted from; ConvertFrom below still accepts strings when called without that check.
		/// </summary>
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			return false;
		}

		/// <summary>
		/// Every destination type is reported as convertible, but only ADXIEExtendedMenuContexts
		/// values are turned into names; other values go to the base class.
		/// </summary>
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			return true;
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			// The destination type is not checked: an ADXIEExtendedMenuContexts value yields the
			// name list whatever type was asked for.
			if (value is ADXIEExtendedMenuContexts)
			{
				// Unboxing to long requires the enum's underlying type to be long; another
				// underlying type would throw InvalidCastException here.
				long offState = (long) value ;
                // Each test requires all bits of the flag to be set, and names come out in this
                // fixed order: ecTable with ecAnchor set gives "Anchor;Table".
                string cResult = ((offState & (long)ADXIEExtendedMenuContexts.ecAnchor) == (long)ADXIEExtendedMenuContexts.ecAnchor ? "Anchor;" : "");
                cResult += ((offState & (long)ADXIEExtendedMenuContexts.ecArea) == (long)ADXIEExtendedMenuContexts.ecArea ? "Area;" : "");
                cResult += ((offState & (long)ADXIEExtendedMenuContexts.ecBlock) == (long)ADXIEExtendedMenuContexts.ecBlock ? "Block;" : "");
                cResult += ((offState & (long)ADXIEExtendedMenuContexts.ecBody) == (long)ADXIEExtendedMenuContexts.ecBody ? "Body;" : "");
                cResult += ((offState & (long)ADXIEExtendedMenuContexts.ecBR) == (long)ADXIEExtendedMenuContexts.ecBR ? "BR;" : "");
                cResult += ((offState & (long)ADXIEExtendedMenuContexts.ecButton) == (long)ADXIEExtendedMenuContexts.ecButton ? "Button;" : "");
                cResult += ((offState & (long)ADXIEExtendedMenuContexts.ecEmbed) == (long)ADXIEExtendedMenuContexts.ecEmbed ? "Embed;" : "");
                cResult += ((offState & (long)ADXIEExtendedMenuContexts.ecFieldSet) == (long)ADXIEExtendedMenuContexts.ecFieldSet ? "FieldSet;" : "");
                cResult += ((offState & (long)ADXIEExtendedMenuContexts.ecFont) == (long)ADXIEExtendedMenuContexts.ecFont ? "Font;" : "");
                cResult += ((offState & (long)ADXIEExtendedMenuContexts.ecForm) == (long)ADXIEExtendedMenuContexts.ecForm ? "Form;" : "");
                cResult += ((offState & (long)ADXIEExtendedMenuContexts.ecFrame) == (long)ADXIEExtendedMenuContexts.ecFrame ? "Frame;" : "");
                // FrameSet and Frame are tested independently, so a value with both flags yields
                // "Frame;FrameSet".
                cResult += ((offState & (long)ADXIEExtendedMenuContexts.ecFrameSet) == (long)ADXIEExtendedMenuContexts.ecFrameSet ? "FrameSet;" : "");
                cResult += ((offState & (long)ADXIEExtendedMenuContexts.ecImage) == (long)ADXIEExtendedMenuContexts.ecImage ? "Image;" : "");
                // Names written here must match the strings ConvertFrom compares against, or a
                // round trip through text would drop the flag.
                cResult += ((offState & (long)ADXIEExtendedMenuContexts.ecInputButton) == (long)ADXIEExtendedMenuContexts.ecInputButton ? "InputButton;" : "");
                cResult += ((offState & (long)ADXIEExtendedMenuContexts.ecInputFile) == (long)ADXIEExtendedMenuContexts.ecInputFile ? "InputFile;" : "");
                cResult += ((offState & (long)ADXIEExtendedMenuContexts.ecInputImage) == (long)ADXIEExtendedMenuContexts.ecInputImage ? "InputImage;" : "");
                cResult += ((offState & (long)ADXIEExtendedMenuContexts.ecInputText) == (long)ADXIEExtendedMenuContexts.ecInputText ? "InputText;" : "");
                cResult += ((offState & (long)ADXIEExtendedMenuContexts.ecLabel) == (long)ADXIEExtendedMenuContexts.ecLabel ? "Label;" : "");
                cResult += ((offState & (long)ADXIEExtendedMenuContexts.ecLink) == (long)ADXIEExtendedMenuContexts.ecLink ? "Link;" : "");
                cResult += ((offState & (long)ADXIEExtendedMenuContexts.ecList) == (long)ADXIEExtendedMenuContexts.ecList ? "List;" : "");
                cResult += ((offState & (long)ADXIEExtendedMenuContexts.ecMap) == (long)ADXIEExtendedMenuContexts.ecMap ? "Map;" : "");
                cResult += ((offState & (long)ADXIEExtendedMenuContexts.ecMarquee) == (long)ADXIEExtendedMenuContexts.ecMarquee ? "Marquee;" : "");
                cResult += ((offState & (long)ADXIEExtendedMenuContexts.ecObject) == (long)ADXIEExtendedMenuContexts.ecObject ? "Object;" : "");
                cResult += ((offState & (long)ADXIEExtendedMenuContexts.ecOption) == (long)ADXIEExtendedMenuContexts.ecOption ? "Option;" : "");
                cResult += ((offState & (long)ADXIEExtendedMenuContexts.ecOptionButton) == (long)ADXIEExtendedMenuContexts.ecOptionButton ? "OptionButton;" : "");
                cResult += ((offState & (long)ADXIEExtendedMenuContexts.ecPara) == (long)ADXIEExtendedMenuContexts.ecPara ? "Para;" : "");
                // Para and Param are separate flags with separate names; whole-token matching in
                // ConvertFrom keeps "Param" from setting ecPara.
                cResult += ((offState & (long)ADXIEExtendedMenuContexts.ecParam) == (long)ADXIEExtendedMenuContexts.ecParam ? "Param;" : "");
                cResult += ((offState & (long)ADXIEExtendedMenuContexts.ecPhrase) == (long)ADXIEExtendedMenuContexts.ecPhrase ? "Phrase;" : "");
                cResult += ((offState & (long)ADXIEExtendedMenuContexts.ecScript) == (long)ADXIEExtendedMenuContexts.ecScript ? "Script;" : "");
                cResult += ((offState & (long)ADXIEExtendedMenuContexts.ecSelect) == (long)ADXIEExtendedMenuContexts.ecSelect ? "Select;" : "");
                cResult += ((offState & (long)ADXIEExtendedMenuContexts.ecStyle) == (long)ADXIEExtendedMenuContexts.ecStyle ? "Style;" : "");
                // ecTable is tested on its own; TableCaption and the other Table names that follow
                // are separate flags.
                cResult += ((offState & (long)ADXIEExtendedMenuContexts.ecTable) == (long)ADXIEExtendedMenuContexts.ecTable ? "Table;" : "");
                cResult += ((offState & (long)ADXIEExtendedMenuContexts.ecTableCaption) == (long)ADXIEExtendedMenuContexts.ecTableCaption ? "TableCaption;" : "");
                cResult += ((offState & (long)ADXIEExtendedMenuContexts.ecTableCell) == (long)ADXIEExtendedMenuContexts.ecTableCell ? "TableCell;" : "");
                cResult += ((offState & (long)ADXIEExtendedMenuContexts.ecTableCol) == (long)ADXIEExtendedMenuContexts.ecTableCol ? "TableCol;" : "");
                cResult += ((offState & (long)ADXIEExtendedMenuContexts.ecTableRow) == (long)ADXIEExtendedMenuContexts.ecTableRow ? "TableRow;" : "");
                cResult += ((offState & (long)ADXIEExtendedMenuContexts.ecTableSection) == (long)ADXIEExtendedMenuContexts.ecTableSection ? "TableSection;" : "");
                cResult += ((offState & (long)ADXIEExtendedMenuContexts.ecTextArea) == (long)ADXIEExtendedMenuContexts.ecTextArea ? "TextArea;" : "");
                // Title is the last of the 39 names; unlike the supported-events list, this list
                // has no Document or Window entry.
                cResult += ((offState & (long)ADXIEExtendedMenuContexts.ecTitle) == (long)ADXIEExtendedMenuContexts.ecTitle ? "Title;" : "");
				// Every appended name ends in ';', so a non-empty result ends in one, and that
				// final separator is removed.
				if (cResult.Length > 0)
				{
					if (cResult[cResult.Length-1] == ';')	cResult = cResult.Remove(cResult.Length-1, 1);
				}
				else
					cResult = "(None)";
				// Returns the name list or "(None)"; ConvertFrom finds no name equal to "(None)"
				// and gives back ecNone for it.
				return cResult;
			}
			
			// Reached for values of any other type.
			return base.ConvertTo (context, culture, value, destinationType);
		}

		/// <summary>
		/// Matching is by whole token rather than by substring, so a name contained in another,
		/// such as Frame in FrameSet, needs no separators here, unlike in ADXIEEventsSetConvertor.
		/// </summary>
		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			// Only strings are parsed; the expected format is the same semicolon list that
			// ConvertTo produces.
			if (value is string)
			{
				// Empty text or text naming nothing known leaves the result at ecNone.
				ADXIEExtendedMenuContexts OBDELIXValue = ADXIEExtendedMenuContexts.ecNone;
				string strValue = value as string;
				// A trailing or doubled ';' yields empty tokens, which match no name and are
				// skipped. Example: "Anchor; Table;" gives "Anchor", " Table" and "", which set
				// ecAnchor and ecTable.
				string[] Contexts = strValue.Split(new char[]{';'}) ;
				if (Contexts.Length > 0)
				{
					// The else-if chain stops at the first name the comparison accepts, so one
					// token sets at most one flag.
					for(int i= 0; i<Contexts.Length; i++)
					{
						// Tokens are trimmed before comparison, so spaces around separators, as in
						// "Anchor ; Body", do not stop a match.
						if (Globals.CompareOBDELIXStrings(Contexts[i].Trim(), "Anchor"))
							OBDELIXValue |= ADXIEExtendedMenuContexts.ecAnchor;
						else if (Globals.CompareOBDELIXStrings(Contexts[i].Trim(), "Area"))
							OBDELIXValue |= ADXIEExtendedMenuContexts.ecArea;
						else if (Globals.CompareOBDELIXStrings(Contexts[i].Trim(), "Block"))
							OBDELIXValue |= ADXIEExtendedMenuContexts.ecBlock;
						else if (Globals.CompareOBDELIXStrings(Contexts[i].Trim(), "Body"))
							OBDELIXValue |= ADXIEExtendedMenuContexts.ecBody;
						else if (Globals.CompareOBDELIXStrings(Contexts[i].Trim(), "BR"))
							OBDELIXValue |= ADXIEExtendedMenuContexts.ecBR;
						else if (Globals.CompareOBDELIXStrings(Contexts[i].Trim(), "Button"))
							OBDELIXValue |= ADXIEExtendedMenuContexts.ecButton;
						else if (Globals.CompareOBDELIXStrings(Contexts[i].Trim(), "Embed"))
							OBDELIXValue |= ADXIEExtendedMenuContexts.ecEmbed;
						else if (Globals.CompareOBDELIXStrings(Contexts[i].Trim(), "FieldSet"))
							OBDELIXValue |= ADXIEExtendedMenuContexts.ecFieldSet;
						else if (Globals.CompareOBDELIXStrings(Contexts[i].Trim(), "Font"))
							OBDELIXValue |= ADXIEExtendedMenuContexts.ecFont;
						else if (Globals.CompareOBDELIXStrings(Contexts[i].Trim(), "Form"))
							OBDELIXValue |= ADXIEExtendedMenuContexts.ecForm;
						else if (Globals.CompareOBDELIXStrings(Contexts[i].Trim(), "Frame"))
							OBDELIXValue |= ADXIEExtendedMenuContexts.ecFrame;
						else if (Globals.CompareOBDELIXStrings(Contexts[i].Trim(), "FrameSet"))
							OBDELIXValue |= ADXIEExtendedMenuContexts.ecFrameSet;
						else if (Globals.CompareOBDELIXStrings(Contexts[i].Trim(), "Image"))
							OBDELIXValue |= ADXIEExtendedMenuContexts.ecImage;
						else if (Globals.CompareOBDELIXStrings(Contexts[i].Trim(), "InputButton"))
							OBDELIXValue |= ADXIEExtendedMenuContexts.ecInputButton;
						else if (Globals.CompareOBDELIXStrings(Contexts[i].Trim(), "InputFile"))
							OBDELIXValue |= ADXIEExtendedMenuContexts.ecInputFile ;
						else if (Globals.CompareOBDELIXStrings(Contexts[i].Trim(), "InputImage"))
							OBDELIXValue |= ADXIEExtendedMenuContexts.ecInputImage;
						else if (Globals.CompareOBDELIXStrings(Contexts[i].Trim(), "InputText"))
							OBDELIXValue |= ADXIEExtendedMenuContexts.ecInputText;
						else if (Globals.CompareOBDELIXStrings(Contexts[i].Trim(), "Label"))
							OBDELIXValue |= ADXIEExtendedMenuContexts.ecLabel;
						else if (Globals.CompareOBDELIXStrings(Contexts[i].Trim(), "Link"))
							OBDELIXValue |= ADXIEExtendedMenuContexts.ecLink;
						else if (Globals.CompareOBDELIXStrings(Contexts[i].Trim(), "List"))
							OBDELIXValue |= ADXIEExtendedMenuContexts.ecList;
						else if (Globals.CompareOBDELIXStrings(Contexts[i].Trim(), "Map"))
							OBDELIXValue |= ADXIEExtendedMenuContexts.ecMap;
						else if (Globals.CompareOBDELIXStrings(Contexts[i].Trim(), "Marquee"))
							OBDELIXValue |= ADXIEExtendedMenuContexts.ecMarquee;
						else if (Globals.CompareOBDELIXStrings(Contexts[i].Trim(), "Object"))
							OBDELIXValue |= ADXIEExtendedMenuContexts.ecObject;
						else if (Globals.CompareOBDELIXStrings(Contexts[i].Trim(), "Option"))
							OBDELIXValue |= ADXIEExtendedMenuContexts.ecOption;
						else if (Globals.CompareOBDELIXStrings(Contexts[i].Trim(), "OptionButton"))
							OBDELIXValue |= ADXIEExtendedMenuContexts.ecOptionButton;
						else if (Globals.CompareOBDELIXStrings(Contexts[i].Trim(), "Para"))
							OBDELIXValue |= ADXIEExtendedMenuContexts.ecPara;
						else if (Globals.CompareOBDELIXStrings(Contexts[i].Trim(), "Param"))
							OBDELIXValue |= ADXIEExtendedMenuContexts.ecParam;
						else if (Globals.CompareOBDELIXStrings(Contexts[i].Trim(), "Phrase"))
							OBDELIXValue |= ADXIEExtendedMenuContexts.ecPhrase;
						else if (Globals.CompareOBDELIXStrings(Contexts[i].Trim(), "Script"))
							OBDELIXValue |= ADXIEExtendedMenuContexts.ecScript;
						else if (Globals.CompareOBDELIXStrings(Contexts[i].Trim(), "Select"))
							OBDELIXValue |= ADXIEExtendedMenuContexts.ecSelect;
						else if (Globals.CompareOBDELIXStrings(Contexts[i].Trim(), "Style"))
							OBDELIXValue |= ADXIEExtendedMenuContexts.ecStyle;
						else if (Globals.CompareOBDELIXStrings(Contexts[i].Trim(), "Table"))
							OBDELIXValue |= ADXIEExtendedMenuContexts.ecTable;
						else if (Globals.CompareOBDELIXStrings(Contexts[i].Trim(), "TableCaption"))
							OBDELIXValue |= ADXIEExtendedMenuContexts.ecTableCaption;
						else if (Globals.CompareOBDELIXStrings(Contexts[i].Trim(), "TableCell"))
							OBDELIXValue |= ADXIEExtendedMenuContexts.ecTableCell;
						else if (Globals.CompareOBDELIXStrings(Contexts[i].Trim(), "TableCol"))
							OBDELIXValue |= ADXIEExtendedMenuContexts.ecTableCol;
						else if (Globals.CompareOBDELIXStrings(Contexts[i].Trim(), "TableRow"))
							OBDELIXValue |= ADXIEExtendedMenuContexts.ecTableRow;
						else if (Globals.CompareOBDELIXStrings(Contexts[i].Trim(), "TableSection"))
							OBDELIXValue |= ADXIEExtendedMenuContexts.ecTableSection;
						else if (Globals.CompareOBDELIXStrings(Contexts[i].Trim(), "TextArea"))
							OBDELIXValue |= ADXIEExtendedMenuContexts.ecTextArea;
						else if (Globals.CompareOBDELIXStrings(Contexts[i].Trim(), "Title"))
							OBDELIXValue |= ADXIEExtendedMenuContexts.ecTitle;
					}
				}
				// A name repeated in the text sets its flag once; the result combines every
				// recognised flag, whatever order the names were typed in.
				return OBDELIXValue;
			}
			// Non-string values, such as an ADXIEExtendedMenuContexts value itself, are passed to
			// the base TypeConverter.
			return base.ConvertFrom (context, culture, value);
		}
	}
}
