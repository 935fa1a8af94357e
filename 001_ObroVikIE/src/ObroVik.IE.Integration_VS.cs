/*
 * Converts built-in Internet Explorer menu values to and from their display names, so that
 * designers such as property grids can show and edit them. Strings are parsed as a
 * semicolon-separated list, and a fixed list of five menus is offered as a dropdown. The file also
 * defines a task pane layout enum that is hidden from COM.
 */
namespace ObroVik.IE 
{
	using System;
	using System.ComponentModel;
	using System.Collections;
	using System.Runtime.InteropServices;
	
	internal class ADXIEMainMenuBuiltInMenuConvertor : TypeConverter
	{
		public override bool CanConvertTo(ITypeDescriptorContext context, Type sourceType)
		{
			return true;
		}
		public override object ConvertTo(ITypeDescriptorContext context, 
			System.Globalization.CultureInfo culture, object value, Type destinationType)
		{
			// Only string targets are mapped; a value outside the five cases falls through to the
			// base converter, which returns its ToString().
			if(destinationType == typeof(System.String))
			{
				ADXIEBuiltInMenus bm = (ADXIEBuiltInMenus) value;
				switch(bm)
				{
					case ADXIEBuiltInMenus.bmEdit:
						return "Edit";
					case ADXIEBuiltInMenus.bmFile:
						return "File";
					case ADXIEBuiltInMenus.bmHelp:
						return "Help";
					case ADXIEBuiltInMenus.bmTools:
						return "Tools";
					case ADXIEBuiltInMenus.bmView:
						return "View";
				}
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}
		public override  bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			return true;
		}
		public override object ConvertFrom(ITypeDescriptorContext context, 
			System.Globalization.CultureInfo culture, object value) 
		{
			if (value is string) 
			{
				// Applies when no item matches; this includes an empty string, since Split still
				// yields one empty item.
				ADXIEBuiltInMenus ret = ADXIEBuiltInMenus.bmFile;
				string s = ((string) value);
				string[] items = s.Split(new char[] { ';' });
				if (items.Length > 0) {
					// Every item is checked and a later match overwrites an earlier one, so "Edit;
					// View" yields bmView when both items match.
					for(int i = 0; i < items.Length; i++)
					{
						if(Globals.CompareOBDELIXStrings(items[i].Trim(), "EDIT")) 
						{
							ret = ADXIEBuiltInMenus.bmEdit;
						} 
						else if(Globals.CompareOBDELIXStrings(items[i].Trim(), "FILE")) 
						{
							ret = ADXIEBuiltInMenus.bmFile;
						} 
						else if(Globals.CompareOBDELIXStrings(items[i].Trim(), "HELP")) 
						{
							ret = ADXIEBuiltInMenus.bmHelp;
						} 
						else if (Globals.CompareOBDELIXStrings(items[i].Trim(), "TOOLS")) 
						{
							ret = ADXIEBuiltInMenus.bmTools;
						} 
						else if(Globals.CompareOBDELIXStrings(items[i].Trim(), "VIEW")) 
						{
							ret = ADXIEBuiltInMenus.bmView;
						}
					}
				}
				return ret;
			}
			return base.ConvertFrom(context, culture, value);
		}
		public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) 
		{
			// This order (File, Edit, View, Tools, Help) is the order in which the dropdown lists
			// the choices.
			TypeConverter.StandardValuesCollection svc = new TypeConverter.StandardValuesCollection( 
				new ArrayList() {ADXIEBuiltInMenus.bmFile, ADXIEBuiltInMenus.bmEdit, ADXIEBuiltInMenus.bmView, ADXIEBuiltInMenus.bmTools, ADXIEBuiltInMenus.bmHelp});
			return svc;
		}
		public override bool GetStandardValuesSupported(ITypeDescriptorContext context) 
		{
			return true;
		}
	}
	[System.Runtime.InteropServices.ComVisible(false)]
	public enum ADXIETaskPaneLayout
		{
			/// <summary>
			/// Numbering starts at 1, so the enum's default value of 0 is not a named layout.
			/// </summary>
			tplLeft = 1,
			tplRight = 2,
			tplTop = 3,
			tplBottom = 4
		}
}
