using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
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
		private bool isThemed;
		private bool drawItems = true;
		private const int ImageWidth = 16;
		private const int Gap = 4;
		// Room for the image column on the left and a gap on the right, around the text.
		private static Win32.MARGINS Margins = new Win32.MARGINS { cxLeftWidth = ImageWidth + 2 * Gap, cxRightWidth = Gap, cyTopHeight = Gap / 2, cyBottomHeight = Gap / 2 };

		public MenuDrawHelper(int ieVersion, IntPtr hwndParent)
		{
			this.ieVersion = ieVersion;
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
		/// Sets whether the items of the menu drawn next are drawn here; the mode and the menu bar
		/// flag are not used for it.
		/// </summary>
		public void InitializeCustomDrawing(MenuMode mode, bool drawItems, bool drawMenuBar)
		{
			this.drawItems = drawItems;
		}

		public void DoMeasureItem(Win32.MEASUREITEMSTRUCT measureStruct, SortedList activeMenuItems)
		{
			MenuItemData data = GetData(measureStruct.itemID, activeMenuItems);
			if (data == null || !this.drawItems)
				return;
			if ((data.fType & Win32.MFT_SEPARATOR) != 0)
			{
				measureStruct.itemHeight = (uint)(2 * Gap);
				return;
			}
			Size text;
			IntPtr hFont = Globals.GetMenuFont();
			using (Font font = Font.FromHfont(hFont))
				text = TextRenderer.MeasureText(data.itemText + (string.IsNullOrEmpty(data.shortcutText) ? string.Empty : "\t" + data.shortcutText), font);
			Win32.DeleteObject(hFont);
			SIZE textSize = new SIZE { cX = text.Width, cY = Math.Max(ImageWidth, text.Height) };
			SIZE size = Globals.ToMeasureSize(ref textSize, ref Margins);
			measureStruct.itemWidth = (uint)size.cX;
			measureStruct.itemHeight = (uint)size.cY;
		}

		/// <summary>
		/// Draws a separator as an etched line; any other item as the background, the check mark
		/// when it is checked or else its image, and the text with the shortcut on the right.
		/// </summary>
		public void DoDrawItem(Win32.DRAWITEMSTRUCT drawStruct, SortedList activeMenuItems)
		{
			MenuItemData data = GetData(drawStruct.itemID, activeMenuItems);
			if (data == null || !this.drawItems)
				return;
			bool selected = (drawStruct.itemState & (uint)MenuItemState.ODS_SELECTED) != 0;
			bool disabled = (drawStruct.itemState & (uint)(MenuItemState.ODS_DISABLED | MenuItemState.ODS_GRAYED)) != 0;
			Rectangle bounds = Rectangle.FromLTRB(drawStruct.rcItem.Left, drawStruct.rcItem.Top, drawStruct.rcItem.Right, drawStruct.rcItem.Bottom);
			if ((data.fType & Win32.MFT_SEPARATOR) != 0)
			{
				using (Graphics g = Graphics.FromHdc(drawStruct.hDC))
				{
					g.FillRectangle(SystemBrushes.Menu, bounds);
					ControlPaint.DrawBorder3D(g, bounds.Left + Gap, bounds.Top + bounds.Height / 2 - 1, bounds.Width - 2 * Gap, 2, Border3DStyle.Etched, Border3DSide.Top);
				}
				return;
			}
			IntPtr hFont = Globals.GetMenuFont();
			using (Font font = Font.FromHfont(hFont))
			using (Graphics g = Graphics.FromHdc(drawStruct.hDC))
			{
				g.FillRectangle(selected && !disabled ? SystemBrushes.Highlight : SystemBrushes.Menu, bounds);
				Color color = disabled ? SystemColors.GrayText : (selected ? SystemColors.HighlightText : SystemColors.MenuText);
				Win32.RECT rcText = Globals.ToDrawRect(ref drawStruct.rcItem, ref Margins);
				Rectangle textBounds = Rectangle.FromLTRB(rcText.Left, rcText.Top, rcText.Right, rcText.Bottom);
				TextRenderer.DrawText(g, data.itemText, font, textBounds, color, TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
				if (!string.IsNullOrEmpty(data.shortcutText))
					TextRenderer.DrawText(g, data.shortcutText, font, textBounds, color, TextFormatFlags.Right | TextFormatFlags.VerticalCenter);
			}
			Win32.DeleteObject(hFont);
			Win32.RECT rc = drawStruct.rcItem;
			rc.Left += Gap;
			rc.Top += (Globals.RectHeight(rc) - ImageWidth) / 2;
			if ((drawStruct.itemState & (uint)MenuItemState.ODS_CHECKED) != 0)
				Globals.DrawCheckMark(drawStruct.hDC, new SIZE { cX = SystemInformation.MenuCheckSize.Width, cY = SystemInformation.MenuCheckSize.Height }, (data.fType & Win32.MFT_RADIOCHECK) != 0, selected, ref rc);
			else if (data.image != null)
				using (ImageAttributes normal = new ImageAttributes(), grayed = new ImageAttributes())
				{
					// A disabled item's image is drawn at half opacity.
					grayed.SetColorMatrix(new ColorMatrix { Matrix33 = 0.5f });
					Globals.DrawBitmap(drawStruct.hDC, data.image, disabled, grayed, normal, ref rc);
				}
		}

		private static MenuItemData GetData(uint itemId, SortedList activeMenuItems)
		{
			object item = activeMenuItems != null ? activeMenuItems[itemId] : null;
			if (item is ADXIECustomMenuItem)
				return ((ADXIECustomMenuItem)item).mdata;
			if (item is ADXIECustomContextMenuCommandItem)
				return ((ADXIECustomContextMenuCommandItem)item).mdata;
			if (item is ADXIECustomCommand)
				return ((ADXIECustomCommand)item).mdata;
			return null;
		}
	}
}
