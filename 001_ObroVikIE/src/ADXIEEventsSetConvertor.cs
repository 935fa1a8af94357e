/*
 * Converts an ADXIEHTMLSupportedEvents flag set, held as a long, to and from a semicolon-separated
 * list of element names. ConvertTo reads the flags from the edited property through the context,
 * tests 41 named flags in a fixed order and joins the names of those that are set, or returns
 * "Unknown" when none is. ConvertFrom normalises the text, searches it once per name and ORs each
 * matching flag onto seUnknown. The bounded searches keep a name that lies inside a longer name
 * from setting an extra flag, so both directions have to be changed together when a flag is added.
 */
namespace ObroVik.IE
{
    #region usings
	using System;
	using System.ComponentModel;
	using System.Globalization;
	#endregion

	#region ADXIEEventsSetConvertor
	/// <summary>
	/// CanConvertTo and CanConvertFrom accept every type; conversions other than to string or from
	/// string fall to the base TypeConverter.
	/// </summary>
	[System.Runtime.InteropServices.ComVisibleAttribute(false)]
	public class ADXIEEventsSetConvertor : TypeConverter
	{
		public override bool CanConvertTo(ITypeDescriptorContext context, Type sourceType)
		{
			return true;
		}

		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
		{
			// Only string output is built here; the value argument is ignored and the flags come
			// from the property itself.
			if (destinationType == typeof(System.String)) 
			{
				// Starts empty; each test below appends at most one name.
				string cResult = string.Empty;
				// Needs a non-null context with PropertyDescriptor and Instance, and the boxed
				// value must unbox to long, so the property has to hold a long or a long-based
				// enum.
				long offState = (long)context.PropertyDescriptor.GetValue(context.Instance);
                // A name is added only when every bit of its flag is set in offState; the order of
                // these lines fixes the order of names in the output, whatever order the text was
                // typed in.
                cResult = ((offState & (long)ADXIEHTMLSupportedEvents.seAnchors) == (long)ADXIEHTMLSupportedEvents.seAnchors ? "Anchors;" : "");
                cResult += ((offState & (long)ADXIEHTMLSupportedEvents.seArea) == (long)ADXIEHTMLSupportedEvents.seArea ? "Area;" : "");
                cResult += ((offState & (long)ADXIEHTMLSupportedEvents.seBlock) == (long)ADXIEHTMLSupportedEvents.seBlock ? "Block;" : "");
                cResult += ((offState & (long)ADXIEHTMLSupportedEvents.seBody) == (long)ADXIEHTMLSupportedEvents.seBody ? "Body;" : "");
                cResult += ((offState & (long)ADXIEHTMLSupportedEvents.seBR) == (long)ADXIEHTMLSupportedEvents.seBR ? "BR;" : "");
                cResult += ((offState & (long)ADXIEHTMLSupportedEvents.seButton) == (long)ADXIEHTMLSupportedEvents.seButton ? "Button;" : "");
                cResult += ((offState & (long)ADXIEHTMLSupportedEvents.seDocument) == (long)ADXIEHTMLSupportedEvents.seDocument ? "Document;" : "");
                cResult += ((offState & (long)ADXIEHTMLSupportedEvents.seEmbed) == (long)ADXIEHTMLSupportedEvents.seEmbed ? "Embed;" : "");
                cResult += ((offState & (long)ADXIEHTMLSupportedEvents.seFieldSet) == (long)ADXIEHTMLSupportedEvents.seFieldSet ? "FieldSet;" : "");
                cResult += ((offState & (long)ADXIEHTMLSupportedEvents.seFont) == (long)ADXIEHTMLSupportedEvents.seFont ? "Font;" : "");
                cResult += ((offState & (long)ADXIEHTMLSupportedEvents.seForm) == (long)ADXIEHTMLSupportedEvents.seForm ? "Form;" : "");
                cResult += ((offState & (long)ADXIEHTMLSupportedEvents.seFrame) == (long)ADXIEHTMLSupportedEvents.seFrame ? "Frame;" : "");
                cResult += ((offState & (long)ADXIEHTMLSupportedEvents.seFrameSet) == (long)ADXIEHTMLSupportedEvents.seFrameSet ? "FrameSet;" : "");
                cResult += ((offState & (long)ADXIEHTMLSupportedEvents.seImage) == (long)ADXIEHTMLSupportedEvents.seImage ? "Image;" : "");
                cResult += ((offState & (long)ADXIEHTMLSupportedEvents.seInputButton) == (long)ADXIEHTMLSupportedEvents.seInputButton ? "InputButton;" : "");
                cResult += ((offState & (long)ADXIEHTMLSupportedEvents.seInputFile) == (long)ADXIEHTMLSupportedEvents.seInputFile ? "InputFile;" : "");
                cResult += ((offState & (long)ADXIEHTMLSupportedEvents.seInputImage) == (long)ADXIEHTMLSupportedEvents.seInputImage ? "InputImage;" : "");
                cResult += ((offState & (long)ADXIEHTMLSupportedEvents.seInputText) == (long)ADXIEHTMLSupportedEvents.seInputText ? "InputText;" : "");
                cResult += ((offState & (long)ADXIEHTMLSupportedEvents.seLabel) == (long)ADXIEHTMLSupportedEvents.seLabel ? "Label;" : "");
                cResult += ((offState & (long)ADXIEHTMLSupportedEvents.seLink) == (long)ADXIEHTMLSupportedEvents.seLink ? "Link;" : "");
                cResult += ((offState & (long)ADXIEHTMLSupportedEvents.seList) == (long)ADXIEHTMLSupportedEvents.seList ? "List;" : "");
                cResult += ((offState & (long)ADXIEHTMLSupportedEvents.seMap) == (long)ADXIEHTMLSupportedEvents.seMap ? "Map;" : "");
                cResult += ((offState & (long)ADXIEHTMLSupportedEvents.seMarquee) == (long)ADXIEHTMLSupportedEvents.seMarquee ? "Marquee;" : "");
                cResult += ((offState & (long)ADXIEHTMLSupportedEvents.seObject) == (long)ADXIEHTMLSupportedEvents.seObject ? "Object;" : "");
                cResult += ((offState & (long)ADXIEHTMLSupportedEvents.seOption) == (long)ADXIEHTMLSupportedEvents.seOption ? "Option;" : "");
                cResult += ((offState & (long)ADXIEHTMLSupportedEvents.seOptionButton) == (long)ADXIEHTMLSupportedEvents.seOptionButton ? "OptionButton;" : "");
                cResult += ((offState & (long)ADXIEHTMLSupportedEvents.sePara) == (long)ADXIEHTMLSupportedEvents.sePara ? "Para;" : "");
                cResult += ((offState & (long)ADXIEHTMLSupportedEvents.seParam) == (long)ADXIEHTMLSupportedEvents.seParam ? "Param;" : "");
                cResult += ((offState & (long)ADXIEHTMLSupportedEvents.sePhrase) == (long)ADXIEHTMLSupportedEvents.sePhrase ? "Phrase;" : "");
                cResult += ((offState & (long)ADXIEHTMLSupportedEvents.seScript) == (long)ADXIEHTMLSupportedEvents.seScript ? "Script;" : "");
                cResult += ((offState & (long)ADXIEHTMLSupportedEvents.seSelect) == (long)ADXIEHTMLSupportedEvents.seSelect ? "Select;" : "");
                cResult += ((offState & (long)ADXIEHTMLSupportedEvents.seStyle) == (long)ADXIEHTMLSupportedEvents.seStyle ? "Style;" : "");
                cResult += ((offState & (long)ADXIEHTMLSupportedEvents.seTable) == (long)ADXIEHTMLSupportedEvents.seTable ? "Table;" : "");
                cResult += ((offState & (long)ADXIEHTMLSupportedEvents.seTableCaption) == (long)ADXIEHTMLSupportedEvents.seTableCaption ? "TableCaption;" : "");
                cResult += ((offState & (long)ADXIEHTMLSupportedEvents.seTableCell) == (long)ADXIEHTMLSupportedEvents.seTableCell ? "TableCell;" : "");
                cResult += ((offState & (long)ADXIEHTMLSupportedEvents.seTableCol) == (long)ADXIEHTMLSupportedEvents.seTableCol ? "TableCol;" : "");
                cResult += ((offState & (long)ADXIEHTMLSupportedEvents.seTableRow) == (long)ADXIEHTMLSupportedEvents.seTableRow ? "TableRow;" : "");
                cResult += ((offState & (long)ADXIEHTMLSupportedEvents.seTableSection) == (long)ADXIEHTMLSupportedEvents.seTableSection ? "TableSection;" : "");
                cResult += ((offState & (long)ADXIEHTMLSupportedEvents.seTextArea) == (long)ADXIEHTMLSupportedEvents.seTextArea ? "TextArea;" : "");
                cResult += ((offState & (long)ADXIEHTMLSupportedEvents.seTitle) == (long)ADXIEHTMLSupportedEvents.seTitle ? "Title;" : "");
                cResult += ((offState & (long)ADXIEHTMLSupportedEvents.seWindow) == (long)ADXIEHTMLSupportedEvents.seWindow ? "Window;" : "");

				// Every name above ends in ';', so a non-empty result always ends in one and the
				// trailing separator is removed: seAnchors and seForm give "Anchors;Form".
				if (cResult.Length > 0)
				{
					if (cResult[cResult.Length-1] == ';')
						cResult = cResult.Remove(cResult.Length-1, 1);
				}
				else
					cResult = "Unknown";
				// With no named flag set the text is "Unknown"; ConvertFrom finds no name in
				// ";Unknown;" and returns seUnknown for it.
				return cResult;
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}

		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			return true;
		}

		/// <summary>
		/// Unlike the menu-context converters, this parser does not split the text into tokens; it
		/// searches the whole normalised string once per name.
		/// </summary>
		public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
		{
			if (value is string)
			{
				// Accumulation starts from seUnknown, which is also the result for empty text or
				// text naming nothing known.
				ADXIEHTMLSupportedEvents OBDELIXValue = ADXIEHTMLSupportedEvents.seUnknown;
				string strValue = value as string;
				// Spaces are removed before searching, so "Input Button" reads as InputButton; the
				// added separators let the first and last names match the bounded patterns.
				// Example: "InputButton; Frame" becomes ";InputButton;Frame;".
				strValue = ";" + strValue.Replace(" ", "") + ";";

                // Each name is searched for in the whole string, with ';' added at both ends and
                // spaces removed. A name that is part of a longer name is searched for together
                // with its separators, so "InputButton" does not match "Button". Keep this in mind
                // when adding names.
                if (Globals.IndexOfOBDELIXString(strValue, "Anchors") >= 0)
                    OBDELIXValue |= ADXIEHTMLSupportedEvents.seAnchors;

                // Bounded because "TextArea" contains "Area"; for ";TextArea;" this test fails and
                // only seTextArea is set.
                if (Globals.IndexOfOBDELIXString(strValue, ";Area;") >= 0)
                    OBDELIXValue |= ADXIEHTMLSupportedEvents.seArea;

                // Unbounded names like this one match anywhere in the string, so a token that
                // merely contains "Block" also sets seBlock.
                if (Globals.IndexOfOBDELIXString(strValue, "Block") >= 0)
                    OBDELIXValue |= ADXIEHTMLSupportedEvents.seBlock;

                if (Globals.IndexOfOBDELIXString(strValue, "Body") >= 0)
                    OBDELIXValue |= ADXIEHTMLSupportedEvents.seBody;

                if (Globals.IndexOfOBDELIXString(strValue, "BR") >= 0)
                    OBDELIXValue |= ADXIEHTMLSupportedEvents.seBR;

                // Tracing ";InputButton;Frame;": "Button" appears but ";Button;" does not, so
                // seButton stays clear while the InputButton test below sets seInputButton.
                if (Globals.IndexOfOBDELIXString(strValue, ";Button;") >= 0)
                    OBDELIXValue |= ADXIEHTMLSupportedEvents.seButton;

                if (Globals.IndexOfOBDELIXString(strValue, "Document") >= 0)
                    OBDELIXValue |= ADXIEHTMLSupportedEvents.seDocument;

                if (Globals.IndexOfOBDELIXString(strValue, "Embed") >= 0)
                    OBDELIXValue |= ADXIEHTMLSupportedEvents.seEmbed;

                if (Globals.IndexOfOBDELIXString(strValue, "FieldSet") >= 0)
                    OBDELIXValue |= ADXIEHTMLSupportedEvents.seFieldSet;

                if (Globals.IndexOfOBDELIXString(strValue, "Font") >= 0)
                    OBDELIXValue |= ADXIEHTMLSupportedEvents.seFont;

                if (Globals.IndexOfOBDELIXString(strValue, "Form") >= 0)
                    OBDELIXValue |= ADXIEHTMLSupportedEvents.seForm;

                // In the same trace ";Frame;" is found and seFrame is set, while "FrameSet" below
                // is not found, so seFrameSet stays clear.
                if (Globals.IndexOfOBDELIXString(strValue, ";Frame;") >= 0)
                    OBDELIXValue |= ADXIEHTMLSupportedEvents.seFrame;

                // Left unbounded because no other name contains "FrameSet"; a text of ";FrameSet;"
                // sets this flag but not seFrame.
                if (Globals.IndexOfOBDELIXString(strValue, "FrameSet") >= 0)
                    OBDELIXValue |= ADXIEHTMLSupportedEvents.seFrameSet;

                // Bounded because "InputImage" contains "Image".
                if (Globals.IndexOfOBDELIXString(strValue, ";Image;") >= 0)
                    OBDELIXValue |= ADXIEHTMLSupportedEvents.seImage;

                if (Globals.IndexOfOBDELIXString(strValue, "InputButton") >= 0)
                    OBDELIXValue |= ADXIEHTMLSupportedEvents.seInputButton;

                if (Globals.IndexOfOBDELIXString(strValue, "InputFile") >= 0)
                    OBDELIXValue |= ADXIEHTMLSupportedEvents.seInputFile;

                if (Globals.IndexOfOBDELIXString(strValue, "InputImage") >= 0)
                    OBDELIXValue |= ADXIEHTMLSupportedEvents.seInputImage;

                // None of the four Input names is contained in another, so all of them are
                // searched unbounded.
                if (Globals.IndexOfOBDELIXString(strValue, "InputText") >= 0)
                    OBDELIXValue |= ADXIEHTMLSupportedEvents.seInputText;

                if (Globals.IndexOfOBDELIXString(strValue, "Label") >= 0)
                    OBDELIXValue |= ADXIEHTMLSupportedEvents.seLabel;

                // Link and List are distinct names and neither contains the other, so both are
                // searched unbounded.
                if (Globals.IndexOfOBDELIXString(strValue, "Link") >= 0)
                    OBDELIXValue |= ADXIEHTMLSupportedEvents.seLink;

                if (Globals.IndexOfOBDELIXString(strValue, "List") >= 0)
                    OBDELIXValue |= ADXIEHTMLSupportedEvents.seList;

                if (Globals.IndexOfOBDELIXString(strValue, "Map") >= 0)
                    OBDELIXValue |= ADXIEHTMLSupportedEvents.seMap;

                if (Globals.IndexOfOBDELIXString(strValue, "Marquee") >= 0)
                    OBDELIXValue |= ADXIEHTMLSupportedEvents.seMarquee;

                if (Globals.IndexOfOBDELIXString(strValue, "Object") >= 0)
                    OBDELIXValue |= ADXIEHTMLSupportedEvents.seObject;

                // Bounded because "OptionButton" contains "Option"; ";OptionButton;" sets
                // seOptionButton but neither seOption nor seButton.
                if (Globals.IndexOfOBDELIXString(strValue, ";Option;") >= 0)
                    OBDELIXValue |= ADXIEHTMLSupportedEvents.seOption;

                if (Globals.IndexOfOBDELIXString(strValue, "OptionButton") >= 0)
                    OBDELIXValue |= ADXIEHTMLSupportedEvents.seOptionButton;

                // Bounded because "Param" begins with "Para"; the unbounded Param test below still
                // matches ";Param;".
                if (Globals.IndexOfOBDELIXString(strValue, ";Para;") >= 0)
                    OBDELIXValue |= ADXIEHTMLSupportedEvents.sePara;

                if (Globals.IndexOfOBDELIXString(strValue, "Param") >= 0)
                    OBDELIXValue |= ADXIEHTMLSupportedEvents.seParam;

                if (Globals.IndexOfOBDELIXString(strValue, "Phrase") >= 0)
                    OBDELIXValue |= ADXIEHTMLSupportedEvents.sePhrase;

                if (Globals.IndexOfOBDELIXString(strValue, "Script") >= 0)
                    OBDELIXValue |= ADXIEHTMLSupportedEvents.seScript;

                // Unbounded: "TableSection" does not contain "Select", so that name does not
                // trigger this test.
                if (Globals.IndexOfOBDELIXString(strValue, "Select") >= 0)
                    OBDELIXValue |= ADXIEHTMLSupportedEvents.seSelect;

                if (Globals.IndexOfOBDELIXString(strValue, "Style") >= 0)
                    OBDELIXValue |= ADXIEHTMLSupportedEvents.seStyle;

                // Bounded because five names below begin with "Table"; ";TableRow;" sets
                // seTableRow only.
                if (Globals.IndexOfOBDELIXString(strValue, ";Table;") >= 0)
                    OBDELIXValue |= ADXIEHTMLSupportedEvents.seTable;

                if (Globals.IndexOfOBDELIXString(strValue, "TableCaption") >= 0)
                    OBDELIXValue |= ADXIEHTMLSupportedEvents.seTableCaption;

                if (Globals.IndexOfOBDELIXString(strValue, "TableCell") >= 0)
                    OBDELIXValue |= ADXIEHTMLSupportedEvents.seTableCell;

                // No other name contains "TableCol", so the unbounded search is enough here.
                if (Globals.IndexOfOBDELIXString(strValue, "TableCol") >= 0)
                    OBDELIXValue |= ADXIEHTMLSupportedEvents.seTableCol;

                if (Globals.IndexOfOBDELIXString(strValue, "TableRow") >= 0)
                    OBDELIXValue |= ADXIEHTMLSupportedEvents.seTableRow;

                if (Globals.IndexOfOBDELIXString(strValue, "TableSection") >= 0)
                    OBDELIXValue |= ADXIEHTMLSupportedEvents.seTableSection;

                if (Globals.IndexOfOBDELIXString(strValue, "TextArea") >= 0)
                    OBDELIXValue |= ADXIEHTMLSupportedEvents.seTextArea;

                if (Globals.IndexOfOBDELIXString(strValue, "Title") >= 0)
                    OBDELIXValue |= ADXIEHTMLSupportedEvents.seTitle;

                // Window is the last of the 41 tests; their order does not affect the result,
                // since each one only ORs in a flag.
                if (Globals.IndexOfOBDELIXString(strValue, "Window") >= 0)
                    OBDELIXValue |= ADXIEHTMLSupportedEvents.seWindow;

				// The result may combine any number of flags; a name repeated in the text sets its
				// flag once.
				return OBDELIXValue;
			}
			// Non-string input, such as a number, is left to the base TypeConverter, which throws
			// for types it cannot convert.
			return base.ConvertFrom(context, culture, value);
		}
	}
	#endregion
}
