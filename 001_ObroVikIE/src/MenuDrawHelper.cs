using System;
using System.Collections;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ObroVik.IE
{
	/// <summary>
	/// Measures and draws the owner-drawn items the add-on puts in the browser's menus, in the
	/// menu font and colours, with the item's image and shortcut text.
	/// </summary>
	internal class MenuDrawHelper
	{
		private readonly int ieVersion;
		private readonly IntPtr hwndParent;
		private bool isThemed;
		private MenuMode mode = MenuMode.mmMainMenu;
		private bool drawItems = true;
		private bool drawMenuBar = true;
		private const int ImageWidth = 16;
		private const int Gap = 4;

		public MenuDrawHelper(int ieVersion, IntPtr hwndParent)
		{
			this.ieVersion = ieVersion;
			this.hwndParent = hwndParent;
		}

		/// <summary>
		/// True when the menus are drawn with the visual styles of the system (browser 7 or later on
		/// a themed desktop).
		/// </summary>
		public bool IsThemed
		{
			get { return this.isThemed; }
		}

		public void InitializeThemes()
		{
			this.isThemed = this.ieVersion >= 7 && Application.RenderWithVisualStyles;
		}

		/// <summary>
		/// Sets which menu is drawn next and whether its items and the menu bar are drawn here.
		/// </summary>
		public void InitializeCustomDrawing(MenuMode mode, bool drawItems, bool drawMenuBar)
		{
			this.mode = mode;
			this.drawItems = drawItems;
			this.drawMenuBar = drawMenuBar;
		}

		public void DoMeasureItem(Win32.MEASUREITEMSTRUCT measureStruct, SortedList activeMenuItems)
		{
			MenuItemData data = GetData(measureStruct.itemID, activeMenuItems);
			if (data == null || !this.drawItems)
				return;
			Font font = SystemInformation.MenuFont;
			Size text = TextRenderer.MeasureText(data.itemText + (string.IsNullOrEmpty(data.shortcutText) ? string.Empty : "\t" + data.shortcutText), font);
			measureStruct.itemWidth = (uint)(ImageWidth + 3 * Gap + text.Width);
			measureStruct.itemHeight = (uint)Math.Max(ImageWidth + Gap, text.Height + Gap);
		}

		public void DoDrawItem(Win32.DRAWITEMSTRUCT drawStruct, SortedList activeMenuItems)
		{
			MenuItemData data = GetData(drawStruct.itemID, activeMenuItems);
			if (data == null || !this.drawItems)
				return;
			bool selected = (drawStruct.itemState & (uint)MenuItemState.ODS_SELECTED) != 0;
			bool disabled = (drawStruct.itemState & (uint)(MenuItemState.ODS_DISABLED | MenuItemState.ODS_GRAYED)) != 0;
			Rectangle bounds = Rectangle.FromLTRB(drawStruct.rcItem.Left, drawStruct.rcItem.Top, drawStruct.rcItem.Right, drawStruct.rcItem.Bottom);
			using (Graphics g = Graphics.FromHdc(drawStruct.hDC))
			{
				g.FillRectangle(selected && !disabled ? SystemBrushes.Highlight : SystemBrushes.Menu, bounds);
				if (data.image != null)
					g.DrawImage(data.image, bounds.Left + Gap, bounds.Top + (bounds.Height - ImageWidth) / 2, ImageWidth, ImageWidth);
				Color color = disabled ? SystemColors.GrayText : (selected ? SystemColors.HighlightText : SystemColors.MenuText);
				Rectangle textBounds = Rectangle.FromLTRB(bounds.Left + ImageWidth + 2 * Gap, bounds.Top, bounds.Right - Gap, bounds.Bottom);
				TextRenderer.DrawText(g, data.itemText, SystemInformation.MenuFont, textBounds, color, TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
				if (!string.IsNullOrEmpty(data.shortcutText))
					TextRenderer.DrawText(g, data.shortcutText, SystemInformation.MenuFont, textBounds, color, TextFormatFlags.Right | TextFormatFlags.VerticalCenter);
			}
		}

		private static MenuItemData GetData(uint itemId, SortedList activeMenuItems)
		{
			object item = activeMenuItems != null ? activeMenuItems[itemId] : null;
			if (item is ADXIECustomMenuItem)
				return ((ADXIECustomMenuItem)item).mdata;
			if (item is ADXIECustomContextMenuCommandItem)
				return ((ADXIECustomContextMenuCommandItem)item).mdata;
			return null;
		}
	}
}
