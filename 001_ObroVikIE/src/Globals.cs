/*
 * Static helpers for an Internet Explorer extension. They cover culture-invariant text comparison,
 * registry checks of browser settings, owner-drawn menu painting through GDI and GDI+,
 * keyboard-shortcut routing, and lookup of windows, HTML documents, frames and elements through
 * COM and accessibility interfaces. Key handling starts in ProcessKeys: it first filters out keys
 * the browser keeps, then rebuilds the caller's SortedList with CollectShortcuts and sends the
 * matched list index to a native window. ExecuteShortcutAction later reads an entry by such an
 * index, so both must see the same list contents. Context-menu commands are matched by
 * CheckContext, which classifies the element under the mouse found through GetElementByPoint. The
 * DOM helpers reach into frames through GetFrames and GetFrameDocument, and they absorb COM
 * failures by returning null, empty arrays or zero rectangles.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using Microsoft.Win32;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using Accessibility;
using System.ComponentModel;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;

namespace ObroVik.IE
{
    /// <summary>
    /// Utility class
    /// </summary>
    internal class Globals
    {
        /// <summary>
        /// Every helper with OBDELIX in its name compares or changes case through this invariant
        /// culture, so results do not depend on the user's locale. For example, upper-casing "i"
        /// gives "I" even under a Turkish culture. The field is public and not readonly, so
        /// assigning it changes the behaviour of all those helpers at once.
        /// </summary>
        public static System.Globalization.CultureInfo OBDELIXCultureInfo = System.Globalization.CultureInfo.InvariantCulture;
        public static bool AddinInstallationCanceled = false;
        public static MarshalByRefObject CurrentProxy = null;
        
        /// <summary>
        /// All members are static. The public constructor creates an instance that holds no state.
        /// </summary>
        public Globals()
        {
        }
        
        /// <summary>
	    /// Compares the strings with the OBDELIX culture info.
	    /// </summary>
	    /// <param name="str1">A comparison string.</param>
        /// <param name="str2">A comparison string.</param>
        /// <returns><c>True</c> if strings coincide; otherwise <c>False</c>.</returns>
        public static bool CompareOBDELIXStrings(string str1, string str2)
        {
            // This overload always ignores case. string.Compare treats null as less than any
            // string and two nulls as equal, so (null, null) returns true and (null, "") returns
            // false.
            if (string.Compare(str1, str2, true, OBDELIXCultureInfo) == 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Same comparison, with case sensitivity chosen by the caller. Passing false makes "ABC"
        /// and "abc" unequal.
        /// </summary>
        public static bool CompareOBDELIXStrings(string str1, string str2, bool ignorCase)
        {
            if (string.Compare(str1, str2, ignorCase, OBDELIXCultureInfo) == 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Case-insensitive search that returns the zero-based index, or -1 when not found. An
        /// empty str gives 0. CollectShortcuts uses it to find the first '&amp;' in a caption, and
        /// ProcessKeys uses it to detect "return" in shortcut text.
        /// </summary>
        public static int IndexOfOBDELIXString(string source, string str)
        {
            return OBDELIXCultureInfo.CompareInfo.IndexOf(source, str, System.Globalization.CompareOptions.IgnoreCase);
        }

        /// <summary>
        /// Null source throws. The upper-cased text is the key form used throughout the shortcut
        /// list, so every stored and looked-up key must pass through this method to match.
        /// </summary>
        public static string ToUpperOBDELIXString(string source)
        {
            return source.ToUpper(OBDELIXCultureInfo);
        }

        public static char ToUpperOBDELIXChar(char ch)
        {
            return Char.ToUpper(ch, OBDELIXCultureInfo);
        }

        public static string ToLowerOBDELIXString(string source)
        {
            return source.ToLower(OBDELIXCultureInfo);
        }

        public static char ToLowerOBDELIXChar(char ch)
        {
            return Char.ToLower(ch, OBDELIXCultureInfo);
        }

        /// <summary>
        /// Reads HKCU TabbedBrowsing. A missing key yields false. A present key with no Enabled
        /// value falls back to 1 and yields true.
        /// </summary>
        public static bool IsTabbedBrowsingEnabled()
        {
            bool result = false;
            
            using (ObroVik.Projects.Common.OBDELIXRegistry key = ObroVik.Projects.Common.OBDELIXRegistry.CurrentUser.OpenKey(@"Software\Microsoft\Internet Explorer\TabbedBrowsing", false))
            {
                if (key.CurrentKey != null)
                {
                    result = true;
                    // Only bit 0 of Enabled counts. Enabled 3 means on, 2 means off, and a missing
                    // value uses the default 1. Convert.ToInt32 throws if the stored value is not
                    // numeric.
                    int i = Convert.ToInt32(key.CurrentKey.GetValue("Enabled", 1));
                    if ((i & 1) != 1)
                        result = false;
                }
            }
            return result;
        }

        /// <summary>
        /// A missing TabbedBrowsing key gives false. Otherwise QuickTabsThreshold defaults to 2
        /// when absent, so only an explicit 0 turns the result off; values such as 1 or 5 leave it
        /// on.
        /// </summary>
        public static bool IsQuickTabsEnabled()
        {
            bool result = false;
            
            using (ObroVik.Projects.Common.OBDELIXRegistry key = ObroVik.Projects.Common.OBDELIXRegistry.CurrentUser.OpenKey(@"Software\Microsoft\Internet Explorer\TabbedBrowsing", false))
            {
                if (key.CurrentKey != null)
                {
                    result = true;
                    int i = Convert.ToInt32(key.CurrentKey.GetValue("QuickTabsThreshold", 2));
                    if (i == 0)
                        result = false;
                }
            }
            return result;
        }

        /// <summary>
        /// Returns a new runtime callable wrapper for the same COM identity as pDisp. The caller
        /// can then release it with ReleaseComObject without tearing down wrappers that other code
        /// shares; ExecuteShortcutAction releases the objects CheckContext obtains this way. Null,
        /// a non-COM object, or any exception gives null.
        /// </summary>
        public static object GetUniqueWrapper(object pDisp)
        {
            IntPtr ptr = System.IntPtr.Zero;
            if ((((pDisp != null) && pDisp.GetType().IsCOMObject)))
            {
                try
                {
                    // GetIUnknownForObject adds a COM reference. The finally block releases it
                    // after GetUniqueObjectForIUnknown has taken its own reference, and this
                    // happens on the return path too.
                    ptr = Marshal.GetIUnknownForObject(pDisp);
                    return Marshal.GetUniqueObjectForIUnknown(ptr);
                }
                catch
                {
                }
                finally
                {
                    if (ptr != IntPtr.Zero)
                        Marshal.Release(ptr);
                }
            }
            return null;
        }

        /// <summary>
        /// Grows a content size by the margins on each side. Example: a 16x16 draw size with left
        /// 2, right 3, top 1 and bottom 1 margins measures 21x18. ToDrawRect does the reverse
        /// shrink on a rectangle.
        /// </summary>
        public static SIZE ToMeasureSize(ref SIZE psizeDraw, ref Win32.MARGINS pmargins)
        {
            SIZE result = SIZE.Empty;
            result.cX = psizeDraw.cX + pmargins.cxLeftWidth + pmargins.cxRightWidth;
            result.cY = psizeDraw.cY + pmargins.cyTopHeight + pmargins.cyBottomHeight;
            return result;
        }

        /// <summary>
        /// Builds a new GDI font from the system menu LOGFONT and returns its handle. The caller
        /// owns that HFONT and must delete it. Major version above 5 selects the larger
        /// NONCLIENTMETRICS layout, because SPI_GETNONCLIENTMETRICS needs the size written in the
        /// first field to match the layout the OS expects.
        /// </summary>
        public static IntPtr GetMenuFont()
        {
            IntPtr ptr = System.IntPtr.Zero;
            try
            {
                if (Environment.OSVersion.Version.Major > 5) // Vista
                {
                    int dwSize = Marshal.SizeOf(typeof(Win32.NONCLIENTMETRICS_Vista));
                    int offset = (int)Marshal.OffsetOf(typeof(Win32.NONCLIENTMETRICS_Vista), "lfMenuFont");
                    ptr = Marshal.AllocHGlobal(dwSize);
                    // The structure's first field is its own byte size, so it is written into the
                    // unmanaged buffer before SystemParametersInfo fills the rest.
                    Marshal.WriteInt32(ptr, dwSize);
                    Win32.SystemParametersInfo((uint)Win32.SPIActions.SPI_GETNONCLIENTMETRICS, 0, ptr, 0);
                    // The LOGFONT lies inside the filled buffer at the field offset of lfMenuFont,
                    // so its address is buffer start plus that offset. CreateFontIndirect reads it
                    // during the call, which lets the finally block free the buffer right
                    // afterwards.
                    return Win32.CreateFontIndirect(new IntPtr(ptr.ToInt64() + offset));
                }
                else // Windows XP,2003
                {
                    int dwSize = Marshal.SizeOf(typeof(Win32.NONCLIENTMETRICS_XP));
                    int offset = (int)Marshal.OffsetOf(typeof(Win32.NONCLIENTMETRICS_XP), "lfMenuFont");
                    ptr = Marshal.AllocHGlobal(dwSize);
                    Marshal.WriteInt32(ptr, dwSize);
                    Win32.SystemParametersInfo((uint)Win32.SPIActions.SPI_GETNONCLIENTMETRICS, 0, ptr, 0);
                    return Win32.CreateFontIndirect(new IntPtr(ptr.ToInt64() + offset));
                }
            }
            finally
            {
                if (ptr != IntPtr.Zero)
                    Marshal.FreeHGlobal(ptr);
            }
        }

        /// <summary>
        /// Maps owner-draw item state bits to a popup-item theme state. Hot-light or selected
        /// counts as selected; disabled or inactive counts as disabled. Examples: disabled and
        /// selected gives MPI_DISABLEDHOT, selected only gives MPI_HOT, and neither gives
        /// MPI_NORMAL.
        /// </summary>
        public static POPUPITEMSTATES ToItemStateId(uint uItemState)
        {
            bool selected = (((uItemState & (uint)MenuItemState.ODS_HOTLIGHT) != 0) || ((uItemState & (uint)MenuItemState.ODS_SELECTED) != 0));
            bool disabled = (((uItemState & (uint)MenuItemState.ODS_DISABLED) != 0) || ((uItemState & (uint)MenuItemState.ODS_INACTIVE) != 0));
            POPUPITEMSTATES result;
            if (disabled)
                result = selected ? POPUPITEMSTATES.MPI_DISABLEDHOT : POPUPITEMSTATES.MPI_DISABLED;
            else
                result = selected ? POPUPITEMSTATES.MPI_HOT : POPUPITEMSTATES.MPI_NORMAL;
            return result;
        }

        /// <summary>
        /// Right minus Left. A rectangle from 10 to 30 is 20 wide, and an inverted rectangle yields
        /// a negative width. RectHeight below does the same with Bottom and Top.
        /// </summary>
        public static int RectWidth(Win32.RECT r) 
		{ 
			return r.Right - r.Left; 
		}

		public static int RectHeight(Win32.RECT r) 
		{ 
			return r.Bottom - r.Top; 
		}

		/// <summary>
		/// Shrinks a measured rectangle inward by the margins, the reverse of ToMeasureSize.
		/// Example: (0,0,21,18) with margins left 2, right 3, top 1 and bottom 1 becomes
		/// (2,1,18,17), a 16x16 draw area.
		/// </summary>
		public static Win32.RECT ToDrawRect(ref Win32.RECT prcMeasure, ref Win32.MARGINS pmargins)
        {
            Win32.RECT result = new Win32.RECT();
			Win32.SetRect(ref result,
				prcMeasure.Left + pmargins.cxLeftWidth,
				prcMeasure.Top + pmargins.cyTopHeight,
				prcMeasure.Right - pmargins.cxRightWidth,
				prcMeasure.Bottom - pmargins.cyBottomHeight);
            return result;
        }
		
		/// <summary>
		/// The check background follows only whether the item is disabled. Hot and normal items
		/// share MCB_NORMAL.
		/// </summary>
		public static POPUPCHECKBACKGROUNDSTATES ToCheckBackgroundStateId(POPUPITEMSTATES iStateId)
        {
            POPUPCHECKBACKGROUNDSTATES result;
			if (iStateId == POPUPITEMSTATES.MPI_DISABLED || iStateId == POPUPITEMSTATES.MPI_DISABLEDHOT)
				result = POPUPCHECKBACKGROUNDSTATES.MCB_DISABLED;
			else
				result = POPUPCHECKBACKGROUNDSTATES.MCB_NORMAL;
			return result;
        }
		
		/// <summary>
		/// Picks bullet states for radio-check items and checkmark states otherwise, each in a
		/// disabled or normal form. The _2 and _3 variants apply the same mapping and differ only
		/// in where the radio flag comes from.
		/// </summary>
		public static POPUPCHECKSTATES ToCheckStateId(IMenuItem item, POPUPITEMSTATES iStateId)
		{
			POPUPCHECKSTATES result;
            if (item.IsRadioCheck)
			{
				if (iStateId == POPUPITEMSTATES.MPI_DISABLED || iStateId == POPUPITEMSTATES.MPI_DISABLEDHOT)
					result = POPUPCHECKSTATES.MC_BULLETDISABLED;
				else
					result = POPUPCHECKSTATES.MC_BULLETNORMAL;
			}
			else
			{
				if (iStateId == POPUPITEMSTATES.MPI_DISABLED || iStateId == POPUPITEMSTATES.MPI_DISABLEDHOT)
					result = POPUPCHECKSTATES.MC_CHECKMARKDISABLED;
				else
					result = POPUPCHECKSTATES.MC_CHECKMARKNORMAL;
			}
			return result;
		}

        /// <summary>
        /// The radio flag is taken from the MFT_RADIOCHECK bit of the raw menu item type. Every bit
        /// of that mask must be set for the bullet glyphs to be chosen.
        /// </summary>
        public static POPUPCHECKSTATES ToCheckStateId_2(POPUPITEMSTATES iStateId, MenuItemData item)
        {
            POPUPCHECKSTATES result;
            if ((item.fType & Win32.MFT_RADIOCHECK) == Win32.MFT_RADIOCHECK)
            {
                if (iStateId == POPUPITEMSTATES.MPI_DISABLED || iStateId == POPUPITEMSTATES.MPI_DISABLEDHOT)
                    result = POPUPCHECKSTATES.MC_BULLETDISABLED;
                else
                    result = POPUPCHECKSTATES.MC_BULLETNORMAL;
            }
            else
            {
                if (iStateId == POPUPITEMSTATES.MPI_DISABLED || iStateId == POPUPITEMSTATES.MPI_DISABLEDHOT)
                    result = POPUPCHECKSTATES.MC_CHECKMARKDISABLED;
                else
                    result = POPUPCHECKSTATES.MC_CHECKMARKNORMAL;
            }
            return result;
        }

        /// <summary>
        /// Same mapping, with the radio flag passed in directly by the caller.
        /// </summary>
        public static POPUPCHECKSTATES ToCheckStateId_3(POPUPITEMSTATES iStateId, bool radioCheck)
        {
            POPUPCHECKSTATES result;
            if (radioCheck)
            {
                if (iStateId == POPUPITEMSTATES.MPI_DISABLED || iStateId == POPUPITEMSTATES.MPI_DISABLEDHOT)
                    result = POPUPCHECKSTATES.MC_BULLETDISABLED;
                else
                    result = POPUPCHECKSTATES.MC_BULLETNORMAL;
            }
            else
            {
                if (iStateId == POPUPITEMSTATES.MPI_DISABLED || iStateId == POPUPITEMSTATES.MPI_DISABLEDHOT)
                    result = POPUPCHECKSTATES.MC_CHECKMARKDISABLED;
                else
                    result = POPUPCHECKSTATES.MC_CHECKMARKNORMAL;
            }
            return result;
        }
		
		/// <summary>
		/// Draws the system menu bullet glyph into a new bitmap of the given size and returns it.
		/// The caller owns the bitmap. The result is zero when the memory DC or the bitmap cannot
		/// be created.
		/// </summary>
		public static IntPtr CreateBulletBitmap(SIZE sizePopupCheck)
		{
			IntPtr hMemDotBmp = System.IntPtr.Zero;
			IntPtr hMemDC = System.IntPtr.Zero;

            hMemDC = Win32.CreateCompatibleDC(System.IntPtr.Zero);
			if (hMemDC != IntPtr.Zero)
			{
				// The new memory DC still holds its default monochrome bitmap, so the compatible
				// bitmap is monochrome too. DrawCheckMark relies on this when it sets text and
				// background colors before blitting the glyph.
				hMemDotBmp = Win32.CreateCompatibleBitmap(hMemDC, sizePopupCheck.cX, sizePopupCheck.cY);
				if (hMemDotBmp != IntPtr.Zero)
				{
					IntPtr hOldBmp = Win32.SelectObject(hMemDC, hMemDotBmp);
					Win32.RECT rc;
					rc.Left = 0;
					rc.Top = 0;
					rc.Right = sizePopupCheck.cX;
					rc.Bottom = sizePopupCheck.cY;
					Win32.DrawFrameControl(hMemDC, ref rc, (uint) Win32.DFC_TYPE.DFC_MENU, (uint) Win32.DFC_STATE.DFCS_MENUBULLET);
					// The glyph bitmap is selected out before DeleteDC. A bitmap still selected
					// into a DC cannot be selected into the DC that DrawCheckMark later uses.
					Win32.SelectObject(hMemDC, hOldBmp);
				}
				Win32.DeleteDC(hMemDC);
			}
			return hMemDotBmp;
		}
		
        /// <summary>
        /// Same as CreateBulletBitmap, but draws the checkmark glyph. The caller owns the returned
        /// handle, and the result is zero on failure.
        /// </summary>
        public static IntPtr CreateCheckBitmap(SIZE sizePopupCheck)
        {
            IntPtr hMemDotBmp = System.IntPtr.Zero;
            IntPtr hMemDC = System.IntPtr.Zero;
			
			hMemDC = Win32.CreateCompatibleDC(System.IntPtr.Zero);
			if (hMemDC != IntPtr.Zero)
			{
				hMemDotBmp = Win32.CreateCompatibleBitmap(hMemDC, sizePopupCheck.cX, sizePopupCheck.cY);
				if (hMemDotBmp != IntPtr.Zero)
				{
					IntPtr hOldBmp = Win32.SelectObject(hMemDC, hMemDotBmp);
					Win32.RECT rc;
					rc.Left = 0;
					rc.Top = 0;
					rc.Right = sizePopupCheck.cX;
					rc.Bottom = sizePopupCheck.cY;
					Win32.DrawFrameControl(hMemDC, ref rc, (uint) Win32.DFC_TYPE.DFC_MENU, (uint) Win32.DFC_STATE.DFCS_MENUCHECK);
					Win32.SelectObject(hMemDC, hOldBmp);
				}
				Win32.DeleteDC(hMemDC);
			}
			return hMemDotBmp;
        }
		
		/// <summary>
		/// Copies a 2x2 block of the screen at the window's top-left corner and returns the color
		/// of its first pixel as a COLORREF. The result is 0 when the screen DC, memory DC or
		/// bitmap cannot be created.
		/// </summary>
		public static int GetPixelColor(IntPtr hwnd)
        {
            int color = 0;
            IntPtr bmp = System.IntPtr.Zero;
            IntPtr hScreenDC = Win32.CreateDC("DISPLAY", IntPtr.Zero, IntPtr.Zero, IntPtr.Zero);
            if (hScreenDC != IntPtr.Zero) 
            {
                IntPtr hMemDC = Win32.CreateCompatibleDC(hScreenDC);
                if (hMemDC != IntPtr.Zero) 
                {
                    bmp = Win32.CreateCompatibleBitmap(hScreenDC, (int)2, 2);
                    if (bmp != IntPtr.Zero) 
                    {
                        IntPtr oldBmp = Win32.SelectObject(hMemDC, bmp);
                        Win32.RECT rc = new Win32.RECT();
                        // GetWindowRect gives screen coordinates, which match the DISPLAY DC used
                        // as the BitBlt source.
                        Win32.GetWindowRect(hwnd, out rc);
                        POINT pt = new POINT();
                        pt.x = rc.Left;
                        pt.y = rc.Top;
                        Win32.ClientToScreen(hwnd,ref pt);
                        Win32.BitBlt(hMemDC, 0, 0, 2, 2, hScreenDC, rc.Left, rc.Top, (uint) Win32.TernaryRasterOperations.SRCCOPY);
                        color = Win32.GetPixel(hMemDC, 0, 0);
                        Win32.SelectObject(hMemDC, oldBmp);
                        Win32.DeleteObject(bmp);
                    }
                    Win32.DeleteDC(hMemDC);
                }
                Win32.DeleteDC(hScreenDC);
            }
            return color;
        }
		
		/// <summary>
		/// Paints a check or bullet glyph onto hdc. rc is passed by reference and shifted in place,
		/// by (1,1) for a bullet and (2,1) for a check, so the caller sees the moved rectangle
		/// afterwards. A fresh glyph bitmap is created and destroyed on every call.
		/// </summary>
		public static void DrawCheckMark(IntPtr hdc,
            SIZE sizePopupCheck,
        	bool bRadioCheck, 
			bool bSelected, 
			ref Win32.RECT rc)
		{
			uint rasterOp = 0;
			IntPtr hMemDC = IntPtr.Zero;
			uint oldTextColor, oldBkColor;
			IntPtr hMemDotBmp;
			IntPtr hOldBmp;
			Win32.BITMAP Bitmap = new Win32.BITMAP();
			
			// Selected items use raster operation 0x00B8074A and others use SRCAND. In both cases
			// the monochrome glyph is blitted through the black text color and white background
			// color set below.
			if (bSelected)
				rasterOp = 0x00B8074A;
			else
				rasterOp = (uint) Win32.TernaryRasterOperations.SRCAND;

			hMemDC = Win32.CreateCompatibleDC(hdc);
			if (hMemDC != IntPtr.Zero)
			{
				if (bRadioCheck)
					hMemDotBmp = CreateBulletBitmap(sizePopupCheck);
				else
					hMemDotBmp = CreateCheckBitmap(sizePopupCheck);
				// If the glyph bitmap cannot be created, the memory DC is deleted and nothing is
				// drawn. rc has not been moved yet at this point.
				if (hMemDotBmp == IntPtr.Zero)
				{
					Win32.DeleteDC(hMemDC);
					return;
				}
				// The blit size comes from the bitmap's real width and height read here, not from
				// rc.
				Win32.GetObject(hMemDotBmp, Marshal.SizeOf(Bitmap), ref Bitmap);
				hOldBmp = Win32.SelectObject(hMemDC, hMemDotBmp);
				oldTextColor = Win32.SetTextColor(hdc, (uint) Win32.COLORS.SCOLOR_COLOR_BLACK);
				oldBkColor = Win32.SetBkColor(hdc, (uint) Win32.COLORS.SCOLOR_COLOR_WHITE);
				// The monochrome-to-color blit maps glyph bits through hdc's text and background
				// colors, so those colors are set before this point and restored after the blit.
				if (bRadioCheck)
					Win32.OffsetRect(ref rc, 1, 1);
				else
					Win32.OffsetRect(ref rc, 2, 1);
				Win32.BitBlt(hdc,
					rc.Left,
					rc.Top,
					(int)Bitmap.bmWidth,
					(int)Bitmap.bmHeight,
					hMemDC,
					0,
					0,
					rasterOp);
				// Colors and the selected bitmap are restored before the glyph bitmap and memory
				// DC are deleted, leaving hdc as the caller passed it.
				Win32.SetTextColor(hdc, oldTextColor);
				Win32.SetBkColor(hdc, oldBkColor);
				Win32.SelectObject(hMemDC, hOldBmp);
				Win32.DeleteObject(hMemDotBmp);
				Win32.DeleteDC(hMemDC);
			}
		}
		
		/// <summary>
		/// Composites hOriginalBmp over what is already on hdc. Pixels of the transparent color
		/// take the destination's current pixel, giving an off-screen copy that GDI+ then draws at
		/// rc.Left, one row below rc.Top. Grayed items are drawn through transparencyAttributes and
		/// normal items without attributes. hOriginalBmp stays owned by the caller.
		/// </summary>
		public static void DrawBitmap(IntPtr hdc,
			IntPtr hOriginalBmp, 
			bool bGrayed, 
			ImageAttributes transparencyAttributes,
			ref Win32.RECT rc)
		{
            System.Drawing.Graphics gr = null;
            System.Drawing.Bitmap bmp = null;            
			Win32.BITMAP Bitmap = new Win32.BITMAP();

            IntPtr hoffscreenBmp = IntPtr.Zero;
            IntPtr hoffscreenDC = IntPtr.Zero;
            IntPtr holdOffscreenBmp = IntPtr.Zero;
            
            IntPtr horgMemDC = IntPtr.Zero;
            IntPtr holdOrgMemBmp = IntPtr.Zero;
			try
			{
				// Width and height read here size the off-screen bitmap, both pixel loops and the
				// GDI+ draw.
				Win32.GetObject(hOriginalBmp, Marshal.SizeOf(Bitmap), ref Bitmap);

                hoffscreenBmp = Win32.CreateCompatibleBitmap(hdc, Bitmap.bmWidth, Bitmap.bmHeight);
                hoffscreenDC = Win32.CreateCompatibleDC(hdc);
                holdOffscreenBmp = Win32.SelectObject(hoffscreenDC, hoffscreenBmp);
                horgMemDC = Win32.CreateCompatibleDC(hdc);
                holdOrgMemBmp = Win32.SelectObject(horgMemDC, hOriginalBmp);
				
				int transparentColor;
				// The bottom-left pixel (0, height-1) sets the transparent color. Every pixel
				// anywhere in the image with that exact color becomes see-through.
				transparentColor = Win32.GetPixel(horgMemDC, 0, Bitmap.bmHeight - 1);
				int rgb;
				for (int y = 0; y < Bitmap.bmHeight; y++)
					for(int x = 0; x < Bitmap.bmWidth; x++)
					{
						// Per-pixel GetPixel/SetPixel calls are slow. A 16x16 image takes 256
						// reads of the source and 256 writes, plus one destination read for each
						// transparent pixel.
						rgb = Win32.GetPixel(horgMemDC, x, y);
						if (rgb == transparentColor)
							Win32.SetPixel(hoffscreenDC, x, y, Win32.GetPixel(hdc, rc.Left + x, rc.Top + y));
						else
							Win32.SetPixel(hoffscreenDC, x, y, rgb);
					}

				// FromHbitmap makes a GDI+ copy of the off-screen bitmap, and both GDI+ objects
				// are disposed in finally. The GDI handles are cleaned up separately.
				gr = System.Drawing.Graphics.FromHdc(hdc);
				bmp = System.Drawing.Image.FromHbitmap(hoffscreenBmp);
                if (gr != null)
                {
                    if (bGrayed)
                        gr.DrawImage(bmp,
                            new Rectangle(rc.Left, rc.Top + 1, Bitmap.bmWidth, Bitmap.bmHeight),
                            0, 0, Bitmap.bmWidth, Bitmap.bmHeight,
							GraphicsUnit.Pixel, transparencyAttributes);
                    else
                        gr.DrawImage(bmp,
                            new Rectangle(rc.Left, rc.Top + 1, Bitmap.bmWidth, Bitmap.bmHeight),
                            0, 0, Bitmap.bmWidth, Bitmap.bmHeight,
							GraphicsUnit.Pixel);
                }
			}
			finally
			{
				if (bmp != null)
					bmp.Dispose();
				if (gr != null)
					gr.Dispose();
					
				// Cleanup runs even after an exception. Each DC gets its old bitmap selected back
				// before deletion, and then the off-screen bitmap is deleted.
				Win32.SelectObject(horgMemDC, holdOrgMemBmp);
				Win32.DeleteDC(horgMemDC);
				Win32.SelectObject(hoffscreenDC, holdOffscreenBmp);
				Win32.DeleteDC(hoffscreenDC);
				Win32.DeleteObject(hoffscreenBmp);
			}
		}

        /// <summary>
        /// GDI+ overload that draws the image at rc.Left, one row below rc.Top. Grayed items use
        /// transparencyAttributes and others use normalAttributes. hdc must stay valid while the
        /// Graphics wrapper is alive; it is disposed in finally.
        /// </summary>
        public static void DrawBitmap(IntPtr hdc, 
            Bitmap image, 
            bool bGrayed, 
            ImageAttributes transparencyAttributes,
            ImageAttributes normalAttributes,
            ref Win32.RECT rc)
        {
            System.Drawing.Graphics gr = null;
            try
            {                
                gr = System.Drawing.Graphics.FromHdc(hdc);


                // The bottom-left pixel is the key color. SetColorKey modifies the caller's
                // ImageAttributes objects, so the key persists for later draws that use those same
                // objects.
                Color color = image.GetPixel(0, image.Height - 1);
                // A fully transparent black corner (ARGB 0,0,0,0) skips keying. In that case the
                // attributes keep whatever key they had before.
                if (color != Color.FromArgb(0, 0, 0, 0))
                {
                    normalAttributes.SetColorKey(color, color);
                    transparencyAttributes.SetColorKey(color, color);
                }

                if (gr != null)
                {
                    if (bGrayed)
                        gr.DrawImage(image,
                            new Rectangle(rc.Left, rc.Top + 1, image.Width, image.Height),
                            0, 0, image.Width, image.Height,
                            GraphicsUnit.Pixel, transparencyAttributes);
                    else
                        gr.DrawImage(image,
                            new Rectangle(rc.Left, rc.Top + 1, image.Width, image.Height),
                            0, 0, image.Width, image.Height,
                            GraphicsUnit.Pixel, normalAttributes);
                }
            }
            finally
            {
                if (gr != null)
                    gr.Dispose();
            }
        }

        /// <summary>
        /// Returns 0 when the HKLM Internet Explorer key or its Version value is missing or empty.
        /// Otherwise it returns the major version, with 6 as the fallback when the major part is
        /// not a number. Examples: "8.0.7601" gives 8, "abc" gives 6, and "9.10.9200" gives 10.
        /// </summary>
        public static int CheckIEVersion()
        {
            using (ObroVik.Projects.Common.OBDELIXRegistry key = ObroVik.Projects.Common.OBDELIXRegistry.LocalMachine.OpenKey(@"Software\Microsoft\Internet Explorer", false))
            {
                if (key.CurrentKey != null)
                {
                    string version = (string) key.CurrentKey.GetValue("Version", string.Empty);
                    if (!string.IsNullOrEmpty(version))
                    {
                        int ret = 6;
                        string[] tmp = version.Split('.');
                        if (tmp.Length > 0)
                        {
                            try
                            {
                                ret = Convert.ToInt32(tmp[0]);
                            }
                            catch
                            {
                            }
                            // A major version of 9 with minor 10 or higher is reported as 10. For
                            // "9" alone, reading tmp[1] throws, the exception is swallowed, minor
                            // stays 0, and the result remains 9.
                            if (ret == 9)
                            {
                                int minor = 0;
                                try
                                {
                                    minor = Convert.ToInt32(tmp[1]);
                                }
                                catch
                                {
                                }
                                if (minor >= 10)
                                    ret = 10;
                            }
                        }
                        return ret;
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// Scans the Running Object Table for monikers whose display name ends with className,
        /// ignoring case. The name is split on '/', and only names with exactly length segments
        /// whose segment at mainProcessIndex parses to mainProcessId are kept. Example: with length
        /// 4 and index 2, "x/y/1234/Foo" matches className "Foo" and process 1234.
        /// </summary>
        public static ArrayList GetRemoteModules(string className, uint mainProcessId, int mainProcessIndex, int length)
        {
            ArrayList res = new ArrayList();
            string name;
            object obj;
            IntPtr num = System.IntPtr.Zero;
            IBindCtx bctx = null;
            IEnumMoniker eRot = null;
            IRunningObjectTable rot = null;
            IMoniker[] rgelt = new IMoniker[1];
            
            Win32.GetRunningObjectTable(0, out rot);
            rot.EnumRunning(out eRot);
            eRot.Reset();

            // Next fetches one moniker at a time. A zero return continues the loop and any other
            // value ends it. A new bind context is created for each display-name request.
            while (eRot.Next(1, rgelt, num) == 0)
            {
                Win32.CreateBindCtx(0, out bctx);
                rgelt[0].GetDisplayName(bctx, null, out name);

                if (name.EndsWith(className, true, System.Globalization.CultureInfo.InvariantCulture))
                {
                    string[] words = name.Split('/');
                    if (words.Length == length)
                    {
                        uint procId = 0;
                        try
                        {
                            // A segment that is not a number leaves procId at 0, so such names
                            // match only when mainProcessId is 0.
                            procId = Convert.ToUInt32(words[mainProcessIndex]);
                        }
                        catch
                        {
                        }

                        if (mainProcessId == procId)
                        {
                            // GetObject returns the registered object, usually a cross-process
                            // proxy. Objects are added in ROT enumeration order.
                            rot.GetObject(rgelt[0], out obj);
                            res.Add(obj);
                        }
                    }
                }
            }
            return res;
        }

        /// <summary>
        /// Same ROT scan as GetRemoteModules, but without the process-id filter. Every entry that
        /// ends with className and has exactly length '/'-separated segments is returned.
        /// </summary>
        public static ArrayList GetAllRemoteModules(string className, int length)
        {
            ArrayList res = new ArrayList();
            string name;
            object obj;
            IntPtr num = System.IntPtr.Zero;
            IBindCtx bctx = null;
            IEnumMoniker eRot = null;
            IRunningObjectTable rot = null;
            IMoniker[] rgelt = new IMoniker[1];

            Win32.GetRunningObjectTable(0, out rot);
            rot.EnumRunning(out eRot);
            eRot.Reset();

            while (eRot.Next(1, rgelt, num) == 0)
            {
                Win32.CreateBindCtx(0, out bctx);
                rgelt[0].GetDisplayName(bctx, null, out name);

                if (name.EndsWith(className, true, System.Globalization.CultureInfo.InvariantCulture))
                {
                    string[] words = name.Split('/');
                    if (words.Length == length)
                    {
                        rot.GetObject(rgelt[0], out obj);
                        res.Add(obj);
                    }
                }
            }
            return res;
        }

        /// <summary>
        /// EnumChildWindows visits all descendants of hwndTab, not just direct children. The first
        /// window whose class name is msctls_statusbar32, compared case-insensitively, is returned.
        /// The result is zero when none is found or hwndTab is zero.
        /// </summary>
        public static IntPtr GetStatusBarHandle(IntPtr hwndTab)
        {
            StringBuilder cname;
            IntPtr hwndSB = System.IntPtr.Zero;
            if (hwndTab != IntPtr.Zero)
            {
                Win32.EnumWindowsCallback lpEnumFunc;
                // The lambda writes hwndSB directly, and returning false stops the enumeration at
                // the first hit. lpEnumFunc keeps the delegate referenced for the whole
                // synchronous EnumChildWindows call.
                lpEnumFunc = (hWndEnum, param) =>
                    {
                        cname = new StringBuilder(256);
                        Win32.GetClassName(hWndEnum, cname, cname.Capacity);
                        
                        if (CompareOBDELIXStrings(cname.ToString(), "msctls_statusbar32"))
                        {
                            hwndSB = hWndEnum;
                            return false;
                        }
                        else
                            return true;
                    };

                Win32.EnumChildWindows(hwndTab, lpEnumFunc, new IntPtr(0));
            }
            return hwndSB;
        }

        /// <summary>
        /// Sets the status bar text. Null text throws at the length check. A zero handle does
        /// nothing.
        /// </summary>
        public static void ChangeStatusText(IntPtr hwndStatusBar, string text)
        {
            if (hwndStatusBar != IntPtr.Zero)
            {
                // Text longer than 127 characters is cut to its first 127. A 200-character message
                // keeps characters 0 through 126.
                if (text.Length > 127)
                    text = text.Substring(0, 127);

                // The reply to message 0x40e chooses wParam for message 1035: zero selects 0,
                // anything else selects 0xff. GetStatusText makes the same choice. The text is
                // copied into a new unmanaged UTF-16 buffer passed as lParam.
                if (Win32.SendMessage(hwndStatusBar, 0x40e, IntPtr.Zero, IntPtr.Zero) == 0)
                    Win32.SendMessage(hwndStatusBar, 1035, IntPtr.Zero, Marshal.StringToHGlobalUni(text));                    
                else
                    Win32.SendMessage(hwndStatusBar, 1035, (IntPtr)0xff, Marshal.StringToHGlobalUni(text));
            }            
        }

        /// <summary>
        /// Reads the status bar text using the same wParam choice as ChangeStatusText. Returns an
        /// empty string for a zero handle, a zero length, or a failed second read.
        /// </summary>
        public static string GetStatusText(IntPtr hwndStatusBar)
        {
            if (hwndStatusBar != IntPtr.Zero)
            {
                int i = -1;

                if (Win32.SendMessage(hwndStatusBar, 0x40e, IntPtr.Zero, IntPtr.Zero) == 0)
                    i = 0;
                else
                    i = 0xff;

                int result = Win32.SendMessage(hwndStatusBar, 0x40c, (IntPtr)i, IntPtr.Zero);
                // Only the low 16 bits of the reply are taken as the character count. For example,
                // a reply of 0x0005000C gives 12.
                int textLength = result & 0xffff;

                if (textLength > 0)
                {
                    //+1 to prevent stack corruption
                    IntPtr lParam = IntPtr.Zero;
                    try
                    {
                        // Two bytes per UTF-16 character plus room for a terminator. A length of
                        // 12 allocates 26 bytes. The buffer is freed in finally even when the text
                        // is returned.
                        lParam = Marshal.AllocHGlobal((textLength + 1) * 2);

                        result = Win32.SendMessage(hwndStatusBar, 0x40d, (IntPtr)i, lParam);
                        if ((result & 0xffff) > 0)
                            return Marshal.PtrToStringAuto(lParam);
                    }
                    finally
                    {
                        if (lParam != IntPtr.Zero)
                            Marshal.FreeHGlobal(lParam);
                    }
                }
            }
            return string.Empty;

        }

        #region IPC worker

        /// <summary>
        /// A channel already registered under the name is reused. A new one gets a port name of
        /// "&lt;name&gt;.&lt;pid&gt;"; for example, "obdelix" and 1234 give "obdelix.1234".
        /// </summary>
        public static void RegisterIpcChannel(string channelName, uint pId)
        {
            // The lookup is by channel name only. A second call with the same name but a different
            // pId keeps the first port. A channel registered under that name that is not an
            // IpcServerChannel counts as absent.
            IpcServerChannel ipcChannel = ChannelServices.GetChannel(channelName) as IpcServerChannel;
            if (ipcChannel == null)
            {
                // The ensureSecurity argument of false registers the channel without the remoting
                // security option.
                ipcChannel = new IpcServerChannel(channelName, channelName + '.' + pId.ToString());
                ChannelServices.RegisterChannel(ipcChannel, false);
            }
        }

        /// <summary>
        /// Does nothing when no channel has that name or when the registered channel is not an
        /// IpcServerChannel.
        /// </summary>
        public static void UnregisterIpcChannel(string channelName)
        {
            IpcServerChannel ipcChannel = ChannelServices.GetChannel(channelName) as IpcServerChannel;

            if (ipcChannel != null)
                ChannelServices.UnregisterChannel(ipcChannel);
        }

        #endregion

        #region Shortcuts worker
        
        /// <summary>
        /// Reads the late-bound Document property of appObj. When the document holds a text
        /// selection, activeSelectionObj receives a unique wrapper of it; otherwise
        /// activeSelectionObj is left unchanged. The method returns the element at (x, y) in the
        /// document's client coordinates, or the document itself when there is none. It returns
        /// null on any exception.
        /// </summary>
        public static object GetEventObject(object appObj, int x, int y, ref object activeSelectionObj)
        {
            object resObj = null;
            mshtml.IHTMLElement e = null;
            mshtml.IHTMLDocument2 dom = null;
            mshtml.IHTMLSelectionObject selection = null;
            try
            {
                dom = appObj.GetType().InvokeMember("Document",
                    BindingFlags.GetProperty, null, appObj, null) as mshtml.IHTMLDocument2;

                if (dom != null)
                {
                    selection = dom.selection;
                    if (CompareOBDELIXStrings(selection.type, "Text"))
                        activeSelectionObj = ObroVik.IE.Globals.GetUniqueWrapper(selection);

                    // When the hit is a frame or iframe, GetElementByPoint searches again inside
                    // it. If it fails, e becomes null and the document is returned instead.
                    e = dom.elementFromPoint(x, y);
                    if (e is mshtml.IHTMLIFrameElement || e is mshtml.IHTMLFrameElement)
                        e = GetElementByPoint(dom, x, y, false) as mshtml.IHTMLElement;

                    // Unlike CheckContext, the element is returned as obtained and is not wrapped
                    // through GetUniqueWrapper.
                    resObj = e;
                    if (resObj == null)
                        resObj = dom;
                }
            }
            catch
            {
            }
            return resObj;
        }

        /// <summary>
        /// Decides whether a context-menu command applies at the current mouse position. The
        /// element there is classified into broad context flags and one extended flag, and both are
        /// checked against the item's Contexts and ExtendedContexts. eventObj receives a unique
        /// wrapper of the element, or the raw document when there is none. Any exception returns
        /// false.
        /// </summary>
        public static bool CheckContext(object appObj, IntPtr hwndTab, IntPtr hwndIEServer, ADXIECustomContextMenuCommandItem item, ref object eventObj, ref object activeSelectionObj)
        {            
            mshtml.IHTMLElement e = null;
            mshtml.IHTMLDocument2 dom = null;            
            mshtml.IHTMLSelectionObject selection = null;
            int curX, curY;
            ObroVik.IE.POINT p;
            try
            {                
                System.Drawing.Point pos = Control.MousePosition;
                curX = pos.X;
                curY = Control.MousePosition.Y;
                p = new ObroVik.IE.POINT();
                p.x = curX;
                p.y = curY;
                // MousePosition is in screen coordinates, while elementFromPoint expects client
                // coordinates of the browser content window. That is why the point is converted
                // against hwndIEServer.
                ObroVik.IE.Win32.ScreenToClient(hwndIEServer, ref p);                
                
                // contexts starts at mcAll and only gains flags. The match test at the end
                // therefore requires item.Contexts to contain every bit of that combined value,
                // unless item.Contexts is mcNone.
                ADXIEMenuContexts contexts = ADXIEMenuContexts.mcAll;
                ADXIEExtendedMenuContexts extContexts = ADXIEExtendedMenuContexts.ecNone;

                dom = appObj.GetType().InvokeMember("Document",
                    BindingFlags.GetProperty, null, appObj, null) as mshtml.IHTMLDocument2;

                if (dom != null)
                {
                    selection = dom.selection;
                    // A text selection adds mcTextSelection and stores a unique wrapper of the
                    // selection object, which ExecuteShortcutAction releases after the click.
                    if (CompareOBDELIXStrings(selection.type, "Text"))
                    {
                        //detect text selection
                        contexts |= ADXIEMenuContexts.mcTextSelection;
                        activeSelectionObj = ObroVik.IE.Globals.GetUniqueWrapper(selection);
                    }

                    e = dom.elementFromPoint(p.x, p.y);
                    // For a frame, the element is searched again inside the frame document. The
                    // same client point is used there.
                    if (e is mshtml.IHTMLIFrameElement || e is mshtml.IHTMLFrameElement)
                        e = GetElementByPoint(dom, p.x, p.y, false) as mshtml.IHTMLElement;

                    // The type tests run in order and the first match wins. The frame and iframe
                    // branches are reached only when GetElementByPoint could not enter the frame
                    // and returned the frame element itself. Any element matching none of them
                    // gets mcDocument and no extended flag.
                    if (e != null)
                    {
                        eventObj = ObroVik.IE.Globals.GetUniqueWrapper(e);
                        // Anchors and link elements add mcAnchor; images and image inputs add
                        // mcImage; table parts add mcTable; everything else listed adds mcHtml.
                        // Each also sets its own extended flag.
                        if (e is mshtml.IHTMLAnchorElement)
                        {
                            contexts |= ADXIEMenuContexts.mcAnchor;
                            extContexts |= ADXIEExtendedMenuContexts.ecAnchor;
                        }
                        else if (e is mshtml.IHTMLAreaElement)
                        {
                            contexts |= ADXIEMenuContexts.mcHtml;
                            extContexts |= ADXIEExtendedMenuContexts.ecArea;
                        }
                        else if (e is mshtml.IHTMLBlockElement)
                        {
                            contexts |= ADXIEMenuContexts.mcHtml;
                            extContexts |= ADXIEExtendedMenuContexts.ecBlock;
                        }
                        else if (e is mshtml.IHTMLBodyElement)
                        {
                            contexts |= ADXIEMenuContexts.mcHtml;
                            extContexts |= ADXIEExtendedMenuContexts.ecBody;
                        }
                        else if (e is mshtml.IHTMLBRElement)
                        {
                            contexts |= ADXIEMenuContexts.mcHtml;
                            extContexts |= ADXIEExtendedMenuContexts.ecBR;
                        }
                        else if (e is mshtml.IHTMLButtonElement)
                        {
                            contexts |= ADXIEMenuContexts.mcHtml;
                            extContexts |= ADXIEExtendedMenuContexts.ecButton;
                        }
                        else if (e is mshtml.IHTMLEmbedElement)
                        {
                            contexts |= ADXIEMenuContexts.mcHtml;
                            extContexts |= ADXIEExtendedMenuContexts.ecEmbed;
                        }
                        else if (e is mshtml.IHTMLFieldSetElement)
                        {
                            contexts |= ADXIEMenuContexts.mcHtml;
                            extContexts |= ADXIEExtendedMenuContexts.ecFieldSet;
                        }
                        else if (e is mshtml.IHTMLFontElement)
                        {
                            contexts |= ADXIEMenuContexts.mcHtml;                            
                            extContexts |= ADXIEExtendedMenuContexts.ecFont;
                        }
                        else if (e is mshtml.IHTMLFormElement)
                        {
                            contexts |= ADXIEMenuContexts.mcHtml;
                            extContexts |= ADXIEExtendedMenuContexts.ecForm;
                        }
                        else if (e is mshtml.IHTMLFrameElement)
                        {
                            contexts |= ADXIEMenuContexts.mcHtml;
                            extContexts |= ADXIEExtendedMenuContexts.ecFrame;
                        }
                        else if (e is mshtml.IHTMLFrameSetElement)
                        {
                            contexts |= ADXIEMenuContexts.mcHtml;
                            extContexts |= ADXIEExtendedMenuContexts.ecFrameSet;
                        }
                        else if (e is mshtml.IHTMLImgElement)
                        {
                            contexts |= ADXIEMenuContexts.mcImage;
                            extContexts |= ADXIEExtendedMenuContexts.ecImage;
                        }
                        else if (e is mshtml.IHTMLInputButtonElement)
                        {
                            contexts |= ADXIEMenuContexts.mcHtml;
                            extContexts |= ADXIEExtendedMenuContexts.ecInputButton;
                        }
                        else if (e is mshtml.IHTMLInputFileElement)
                        {
                            contexts |= ADXIEMenuContexts.mcHtml;
                            extContexts |= ADXIEExtendedMenuContexts.ecInputFile;
                        }
                        else if (e is mshtml.IHTMLInputImage)
                        {
                            contexts |= ADXIEMenuContexts.mcImage;
                            extContexts |= ADXIEExtendedMenuContexts.ecInputImage;
                        }
                        else if (e is mshtml.IHTMLInputTextElement)
                        {
                            contexts |= ADXIEMenuContexts.mcHtml;
                            extContexts |= ADXIEExtendedMenuContexts.ecInputText;
                        }
                        else if (e is mshtml.IHTMLLabelElement)
                        {
                            contexts |= ADXIEMenuContexts.mcHtml;
                            extContexts |= ADXIEExtendedMenuContexts.ecLabel;
                        }
                        else if (e is mshtml.IHTMLLinkElement)
                        {
                            contexts |= ADXIEMenuContexts.mcAnchor;
                            extContexts |= ADXIEExtendedMenuContexts.ecLink;
                        }
                        else if (e is mshtml.IHTMLListElement)
                        {
                            contexts |= ADXIEMenuContexts.mcHtml;
                            extContexts |= ADXIEExtendedMenuContexts.ecList;
                        }
                        else if (e is mshtml.IHTMLMapElement)
                        {
                            contexts |= ADXIEMenuContexts.mcHtml;
                            extContexts |= ADXIEExtendedMenuContexts.ecMap;
                        }
                        else if (e is mshtml.IHTMLMarqueeElement)
                        {
                            contexts |= ADXIEMenuContexts.mcHtml;
                            extContexts |= ADXIEExtendedMenuContexts.ecMarquee;
                        }
                        else if (e is mshtml.IHTMLObjectElement)
                        {
                            contexts |= ADXIEMenuContexts.mcHtml;
                            extContexts |= ADXIEExtendedMenuContexts.ecObject;
                        }
                        else if (e is mshtml.IHTMLOptionElement)
                        {
                            contexts |= ADXIEMenuContexts.mcHtml;
                            extContexts |= ADXIEExtendedMenuContexts.ecOption;
                        }
                        else if (e is mshtml.IHTMLOptionButtonElement)
                        {
                            contexts |= ADXIEMenuContexts.mcHtml;
                            extContexts |= ADXIEExtendedMenuContexts.ecOptionButton;
                        }
                        else if (e is mshtml.IHTMLParaElement)
                        {
                            contexts |= ADXIEMenuContexts.mcHtml;
                            extContexts |= ADXIEExtendedMenuContexts.ecPara;
                        }
                        else if (e is mshtml.IHTMLParamElement)
                        {
                            contexts |= ADXIEMenuContexts.mcHtml;
                            extContexts |= ADXIEExtendedMenuContexts.ecParam;
                        }
                        else if (e is mshtml.IHTMLPhraseElement)
                        {
                            contexts |= ADXIEMenuContexts.mcHtml;
                            extContexts |= ADXIEExtendedMenuContexts.ecPhrase;
                        }
                        else if (e is mshtml.IHTMLScriptElement)
                        {
                            contexts |= ADXIEMenuContexts.mcHtml;
                            extContexts |= ADXIEExtendedMenuContexts.ecScript;
                        }
                        else if (e is mshtml.IHTMLSelectElement)
                        {
                            contexts |= ADXIEMenuContexts.mcHtml;
                            extContexts |= ADXIEExtendedMenuContexts.ecSelect;
                        }
                        else if (e is mshtml.IHTMLStyleElement)
                        {
                            contexts |= ADXIEMenuContexts.mcHtml;
                            extContexts |= ADXIEExtendedMenuContexts.ecStyle;
                        }
                        else if (e is mshtml.IHTMLTable)
                        {
                            contexts |= ADXIEMenuContexts.mcTable;
                            extContexts |= ADXIEExtendedMenuContexts.ecTable;
                        }
                        else if (e is mshtml.IHTMLTableCaption)
                        {
                            contexts |= ADXIEMenuContexts.mcTable;
                            extContexts |= ADXIEExtendedMenuContexts.ecTableCaption;
                        }
                        else if (e is mshtml.IHTMLTableCell)
                        {
                            contexts |= ADXIEMenuContexts.mcTable;
                            extContexts |= ADXIEExtendedMenuContexts.ecTableCell;
                        }
                        else if (e is mshtml.IHTMLTableCol)
                        {
                            contexts |= ADXIEMenuContexts.mcTable;
                            extContexts |= ADXIEExtendedMenuContexts.ecTableCol;
                        }
                        else if (e is mshtml.IHTMLTableRow)
                        {
                            contexts |= ADXIEMenuContexts.mcTable;
                            extContexts |= ADXIEExtendedMenuContexts.ecTableRow;
                        }
                        else if (e is mshtml.IHTMLTableSection)
                        {
                            contexts |= ADXIEMenuContexts.mcTable;
                            extContexts |= ADXIEExtendedMenuContexts.ecTableSection;
                        }
                        else if (e is mshtml.IHTMLTextAreaElement)
                        {
                            contexts |= ADXIEMenuContexts.mcHtml;
                            extContexts |= ADXIEExtendedMenuContexts.ecTextArea;
                        }
                        else if (e is mshtml.IHTMLTitleElement)
                        {
                            contexts |= ADXIEMenuContexts.mcHtml;
                            extContexts |= ADXIEExtendedMenuContexts.ecTitle;
                        }
                        else if (e is mshtml.IHTMLDivElement)
                        {
                            contexts |= ADXIEMenuContexts.mcHtml;
                            extContexts |= ADXIEExtendedMenuContexts.ecDiv;
                        }
                        else if (e is mshtml.IHTMLSpanElement)
                        {
                            contexts |= ADXIEMenuContexts.mcHtml;
                            extContexts |= ADXIEExtendedMenuContexts.ecSpan;
                        }
                        else if (e is mshtml.IHTMLHeaderElement)
                        {
                            contexts |= ADXIEMenuContexts.mcHtml;
                            extContexts |= ADXIEExtendedMenuContexts.ecHeader;
                        }
                        else if (e is mshtml.IHTMLLIElement)
                        {
                            contexts |= ADXIEMenuContexts.mcHtml;
                            extContexts |= ADXIEExtendedMenuContexts.ecLI;
                        }
                        else if (e is mshtml.IHTMLIFrameElement)
                        {
                            contexts |= ADXIEMenuContexts.mcHtml;
                            extContexts |= ADXIEExtendedMenuContexts.ecIFrame;
                        }
                        else if (e is mshtml.IHTMLUListElement)
                        {
                            contexts |= ADXIEMenuContexts.mcHtml;
                            extContexts |= ADXIEExtendedMenuContexts.ecUList;
                        }
                        else if (e is mshtml.IHTMLHtmlElement)
                        {
                            contexts |= ADXIEMenuContexts.mcHtml;
                            extContexts |= ADXIEExtendedMenuContexts.ecHtml;
                        }
                        else
                            contexts |= ADXIEMenuContexts.mcDocument;
                    }
                    else
                        eventObj = dom;

                    // Example: with detected mcAll|mcAnchor and ecAnchor, an item whose Contexts
                    // lacks mcAnchor fails unless its Contexts is mcNone. An item with
                    // ExtendedContexts ecImage also fails, because ecAnchor is not among its bits.
                    // An item with ecNone skips the extended check.
                    if (contexts != ADXIEMenuContexts.mcNone)
                    {
                        if ((((item.Contexts & contexts) != contexts) && (item.Contexts != ADXIEMenuContexts.mcNone)) ||
                            ((item.ExtendedContexts != ADXIEExtendedMenuContexts.ecNone) && ((item.ExtendedContexts & extContexts) != extContexts)))
                            return false;
                        else
                            return true;
                    }
                    else
                    {
                        // When no context flag was found, only items that ask for no context
                        // (mcNone) qualify.
                        if (item.Contexts == ADXIEMenuContexts.mcNone)
                            return true;
                    }
                }
            }
            catch
            {
            }
            // Reached when the document is missing, when neither match branch returned, or after
            // any COM or reflection exception that the empty catch absorbs. The caller then does
            // not run the command.
            return false;
        }

        /// <summary>
        /// Clears crlByShortcut and refills it from the container's components. Keys are
        /// upper-cased shortcut texts, such as "CTRL+SHIFT+K" from the Keys converter or "ALT+S"
        /// from an '&amp;' in a command caption. Values are the owning components or items. A later
        /// component with the same key replaces an earlier one, because the indexer overwrites.
        /// </summary>
        public static void CollectShortcuts(SortedList crlByShortcut, IContainer ieComponents)
        {
            Shortcut ent;
            Component c;
            ADXIECustomMenuItem aItem = null;
            ADXIECommands m = null;
            ADXIEAdvancedBarItem advC = null;
            ADXIECustomCommand button = null;
            ADXIEMainMenuItem main = null;
            ADXIECommandDropDown aDropDown = null;
            ADXIEContextMenuPopupItem aPopup = null;

            // The list is rebuilt from scratch on each call. Any index taken before this call may
            // point at a different entry afterwards.
            crlByShortcut.Clear();

            if (ieComponents != null)
            {                
                for (int i = 0; i < ieComponents.Components.Count; i++)
                {
                    c = ieComponents.Components[i] as Component;
                    if (c is ADXIEKeyboardShortcut)
                    {
                        ADXIEKeyboardShortcut keyShortcut = c as ADXIEKeyboardShortcut;
                        // Keyboard shortcut components use their ShortcutText as given,
                        // upper-cased, and are stored without an Enabled check. ProcessKeys checks
                        // Enabled later.
                        crlByShortcut[ToUpperOBDELIXString(keyShortcut.ShortcutText)] = c;
                    }

                    else if (c is ADXIECommands)
                    {
                        m = c as ADXIECommands;
                        for (int k = 0; k < m.Controls.Count; k++)
                        {
                            button = m.Controls[k];
                            // Only the first '&' counts, and the character after it becomes the
                            // key. "Save &As" is stored as "ALT+A". A caption ending in '&' adds
                            // nothing.
                            int l = IndexOfOBDELIXString(button.Caption, "&");
                            if ((l >= 0) && (button.Caption.Length > l + 1))
                            {
                                string ch = ToUpperOBDELIXString(button.Caption.Substring(l + 1, 1));
                                crlByShortcut["ALT+" + ch] = button;
                            }

                            if (button is ADXIECommandDropDown)
                            {
                                aDropDown = button as ADXIECommandDropDown;
                                for (int j = 0; j < aDropDown.Items.Count; j++)
                                {
                                    aItem = aDropDown.Items[j];
                                    // A parent item's children are collected recursively by
                                    // CollectMenuItems. Only leaf ADXIEMenuItem entries with a
                                    // shortcut other than None are stored; a parent's own shortcut
                                    // is not.
                                    if (aItem.IsParent)
                                        CollectMenuItems(crlByShortcut, aItem.Items);
                                    else
                                        if (aItem is ADXIEMenuItem)
                                        {
                                            // Shortcut values equal the matching Keys
                                            // combinations, so casting to Keys lets the Keys
                                            // converter produce text such as "Ctrl+F5", which is
                                            // then upper-cased.
                                            ent = (aItem as ADXIEMenuItem).Shortcut;
                                            if (ent != Shortcut.None)
                                                crlByShortcut[ToUpperOBDELIXString(TypeDescriptor.GetConverter(typeof(Keys)).ConvertToString((Keys)ent))] = aItem;
                                        }
                                }
                            }
                        }
                    }
                    else
                        if (c is ADXIEContextMenuCommandItem)
                        {
                            // Context-menu command items are stored by their own Shortcut, and the
                            // component itself is the value.
                            ent = (c as ADXIEContextMenuCommandItem).Shortcut;
                            if (ent != Shortcut.None)
                                crlByShortcut[ToUpperOBDELIXString(TypeDescriptor.GetConverter(typeof(Keys)).ConvertToString((Keys)ent))] = c;
                        }

                        else
                            if (c is ADXIEContextMenuPopupItem)
                            {
                                aPopup = c as ADXIEContextMenuPopupItem;
                                for (int j = 0; j < aPopup.Items.Count; j++)
                                {
                                    aItem = aPopup.Items[j];
                                    if (aItem.IsParent)
                                        CollectMenuItems(crlByShortcut, aItem.Items);
                                    else
                                        if (aItem is ADXIEMenuItem)
                                        {
                                            ent = (aItem as ADXIEMenuItem).Shortcut;
                                            if (ent != Shortcut.None)
                                                crlByShortcut[ToUpperOBDELIXString(TypeDescriptor.GetConverter(typeof(Keys)).ConvertToString((Keys)ent))] = aItem;
                                        }
                                }
                            }

                            else
                                if (c is ADXIEMainMenuItem)
                                {
                                    main = c as ADXIEMainMenuItem;
                                    for (int j = 0; j < main.Items.Count; j++)
                                    {
                                        aItem = main.Items[j];
                                        if (aItem.IsParent)
                                            CollectMenuItems(crlByShortcut, aItem.Items);
                                        else
                                            if (aItem is ADXIEMenuItem)
                                            {
                                                ent = (aItem as ADXIEMenuItem).Shortcut;
                                                if (ent != Shortcut.None)
                                                    crlByShortcut[ToUpperOBDELIXString(TypeDescriptor.GetConverter(typeof(Keys)).ConvertToString((Keys)ent))] = aItem;
                                            }
                                    }
                                }
                                else
                                    if (c is ADXIEAdvancedBarItem)
                                    {
                                        advC = c as ADXIEAdvancedBarItem;
                                        // Advanced bar items are stored only while enabled and
                                        // with a shortcut other than None. The other kinds are
                                        // checked for Enabled or Visible only when ProcessKeys
                                        // finds a match.
                                        if ((advC.Shortcut != Shortcut.None) && advC.Enabled)
                                            crlByShortcut[ToUpperOBDELIXString(TypeDescriptor.GetConverter(typeof(Keys)).ConvertToString((Keys)advC.Shortcut))] = c;
                                    }
                }
            }
        }

        /// <summary>
        /// Walks nested menu items depth-first, recursing into every parent. Leaf ADXIEMenuItem
        /// entries with a shortcut are stored under the same key format as CollectShortcuts uses.
        /// </summary>
        public static void CollectMenuItems(SortedList crlByShortcut, ADXIEMenuItemCollection items)
        {
            Shortcut ent;
            ADXIECustomMenuItem aItem = null;
            for (int j = 0; j < items.Count; j++)
            {
                aItem = items[j];
                if (aItem.IsParent)
                    CollectMenuItems(crlByShortcut, aItem.Items);
                else
                    if (aItem is ADXIEMenuItem)
                    {
                        ent = (aItem as ADXIEMenuItem).Shortcut;
                        if (ent != Shortcut.None)
                            crlByShortcut[ToUpperOBDELIXString(TypeDescriptor.GetConverter(typeof(Keys)).ConvertToString((Keys)ent))] = aItem;

                    }
            }
        }        

        /// <summary>
        /// Class names longer than the 256-character buffer come back truncated. An invalid handle
        /// gives an empty string.
        /// </summary>
        public static string GetWindowClassName(IntPtr hwnd)
        {
            StringBuilder cname = new StringBuilder(256);
            ObroVik.IE.Win32.GetClassName(hwnd, cname, cname.Capacity);
            return cname.ToString();
        }

        /// <summary>
        /// Emulates editing and browser commands for the focused window when source is an
        /// IRemoteModule and focus belongs to a managed Control. Keys handled in the switch return
        /// true. Keys in the switch whose condition fails return false without touching
        /// standardIEShortcut. Every other path sets standardIEShortcut and returns false.
        /// </summary>
        private static bool ProcessWebBrowserShortcuts(
            object source,
            int key,
            bool ctrl,
            bool shift,
            bool alt,
            ref bool standardIEShortcut)
        {
            IntPtr hFocus = Win32.GetFocus();
            if (hFocus != IntPtr.Zero)
            {
                // FromHandle finds a control only for its own handle. FromChildHandle also accepts
                // a native child window hosted inside a managed control.
                Control c = Control.FromHandle(hFocus);
                if (c == null)
                    c = Control.FromChildHandle(hFocus);

                if (c != null)
                {
                    if (source is IRemoteModule)
                    {
                        IRemoteModule remote = (IRemoteModule)source;
                        if (remote != null)
                        {
                            switch (key)
                            {
                                case (int)Keys.Insert:
                                    if (ctrl && !shift && !alt)
                                    {
                                        // Copy, cut, paste, delete and select-all are sent as
                                        // WM_COMMAND only when the focused window's class is
                                        // Internet Explorer_Server. Focus in any other window
                                        // returns false and leaves the key alone.
                                        if (Globals.CompareOBDELIXStrings(GetWindowClassName(hFocus), "Internet Explorer_Server"))
                                        {
                                            Win32.SendMessage(hFocus, Win32.WM_COMMAND, new IntPtr(0x1000F), IntPtr.Zero); // copy
                                            return true;
                                        }
                                    }
                                    else if (shift && !ctrl && !alt)
                                    {
                                        if (Globals.CompareOBDELIXStrings(GetWindowClassName(hFocus), "Internet Explorer_Server"))
                                        {
                                            Win32.SendMessage(hFocus, Win32.WM_COMMAND, new IntPtr(0x1001A), IntPtr.Zero); // paste
                                            return true;
                                        }
                                    }
                                    return false;

                                case (int)Keys.Delete:
                                    if (!ctrl && !shift && !alt)
                                    {
                                        if (Globals.CompareOBDELIXStrings(GetWindowClassName(hFocus), "Internet Explorer_Server"))
                                        {
                                            Win32.SendMessage(hFocus, Win32.WM_COMMAND, new IntPtr(0x10011), IntPtr.Zero); // delete
                                            return true;
                                        }
                                    }
                                    return false;

                                case (int)Keys.A:
                                    if (ctrl)
                                    {
                                        if (Globals.CompareOBDELIXStrings(GetWindowClassName(hFocus), "Internet Explorer_Server"))
                                        {
                                            Win32.SendMessage(hFocus, Win32.WM_COMMAND, new IntPtr(0x1001F), IntPtr.Zero); // select all
                                            return true;
                                        }
                                    }
                                    return false;

                                case (int)Keys.C:
                                    if (ctrl)
                                    {
                                        if (Globals.CompareOBDELIXStrings(GetWindowClassName(hFocus), "Internet Explorer_Server"))
                                        {
                                            Win32.SendMessage(hFocus, Win32.WM_COMMAND, new IntPtr(0x1000F), IntPtr.Zero); // copy
                                            return true;
                                        }
                                    }
                                    return false;

                                case (int)Keys.N:
                                    if (ctrl)
                                    {
                                        // Ctrl+N is sent to the parent of the IE server window.
                                        // Ctrl+O, Ctrl+P and Ctrl+F go to remote.IEServerHandle
                                        // itself, whatever window has focus.
                                        Win32.SendMessage(Win32.GetParent(remote.IEServerHandle),
                                            Win32.WM_COMMAND,
                                            new IntPtr(0x10113),
                                            IntPtr.Zero);

                                        return true;
                                    }
                                    return false;

                                case (int)Keys.O:
                                    if (ctrl)
                                    {
                                        Win32.SendMessage(remote.IEServerHandle,
                                            Win32.WM_COMMAND,
                                            new IntPtr(0x107D0),
                                            IntPtr.Zero);
                                        return true;
                                    }
                                    return false;

                                case (int)Keys.P:
                                    if (ctrl)
                                    {
                                        Win32.SendMessage(remote.IEServerHandle,
                                            Win32.WM_COMMAND,
                                            new IntPtr(0x1001B),
                                            IntPtr.Zero);
                                        return true;
                                    }
                                    return false;

                                // F1 is reported as handled without any action, so it is swallowed
                                // whenever this switch is reached.
                                case (int)Keys.F1:
                                    return true;

                                case (int)Keys.F:
                                    if (ctrl)
                                    {
                                        Win32.SendMessage(remote.IEServerHandle,
                                            Win32.WM_COMMAND,
                                            new IntPtr(0x10043),
                                            IntPtr.Zero);
                                        return true;
                                    }
                                    return false;

                                case (int)Keys.X:
                                    if (ctrl)
                                    {
                                        if (Globals.CompareOBDELIXStrings(GetWindowClassName(hFocus), "Internet Explorer_Server"))
                                        {
                                            Win32.SendMessage(hFocus, Win32.WM_COMMAND, new IntPtr(0x10010), IntPtr.Zero); // cut
                                            return true;
                                        }
                                    }
                                    return false;

                                case (int)Keys.V:
                                    if (ctrl)
                                    {
                                        if (Globals.CompareOBDELIXStrings(GetWindowClassName(hFocus), "Internet Explorer_Server"))
                                        {
                                            Win32.SendMessage(hFocus, Win32.WM_COMMAND, new IntPtr(0x1001A), IntPtr.Zero); // paste
                                            return true;
                                        }
                                    }
                                    return false;
                            }
                        }
                    }
                }
            }
            // Reached when there is no focus, the focus is not in a managed control, the source is
            // not an IRemoteModule, or the key is not in the switch. The caller is told to leave
            // the key to the browser.
            standardIEShortcut = true;
            return false;
        }

        /// <summary>
        /// Filters one keyboard event. Keys the browser keeps are flagged through
        /// standardIEShortcut, and some editing keys are emulated by ProcessWebBrowserShortcuts.
        /// For first presses with processOBDELIXShortcuts set, the key combination is matched
        /// against the rebuilt shortcut list and forwarded to nativeWindowHandle. Returns true only
        /// when the key was consumed; any exception returns false.
        /// </summary>
        public static bool ProcessKeys(object source,
            IntPtr nativeWindowHandle, 
            SortedList crlByShortcut,
            IContainer container,
            Win32.SendAsyncProc sendAsyncProc,
            int nCode, 
            IntPtr wParam, 
            IntPtr lParam,
            bool processOBDELIXShortcuts,
            ref bool standardIEShortcut)
        {
            try
            {
                // Only nCode 0 with non-zero wParam and lParam is examined. Any other call returns
                // false without setting standardIEShortcut.
                if ((nCode == 0) && (wParam != System.IntPtr.Zero) && (lParam != System.IntPtr.Zero))
                {
                    const long HF_REPEAT = 0x40000000;
                    const long HF_UP = 0x80000000;

                    // Bit 30 of lParam marks an auto-repeat and bit 31 marks a key release. For
                    // example, 0x40000001 gives repeated 1 and flags 0, a held-down key.
                    uint repeated = (uint)(((long)lParam & HF_REPEAT) >> 30);
                    uint flags = (uint)(((long)lParam & HF_UP) >> 31);

                    // With no target window there is nowhere to forward a match, so the key is
                    // ignored.
                    if (nativeWindowHandle != IntPtr.Zero)
                    {
                        int key = (int)(long)wParam;
                        bool bCtrl = (ObroVik.IE.Win32.GetKeyState((int)Keys.LControlKey) & 0x100) == 0x100 || (ObroVik.IE.Win32.GetKeyState((int)Keys.RControlKey) & 0x100) == 0x100;
                        bool bShift = (ObroVik.IE.Win32.GetKeyState((int)Keys.LShiftKey) & 0x100) == 0x100 || (ObroVik.IE.Win32.GetKeyState((int)Keys.RShiftKey) & 0x100) == 0x100;
                        bool bAlt = (ObroVik.IE.Win32.GetKeyState((int)Keys.LMenu) & 0x100) == 0x100 || (ObroVik.IE.Win32.GetKeyState((int)Keys.RMenu) & 0x100) == 0x100;

                        // Bare Ctrl, Shift or Alt presses and all key releases skip the rest and
                        // return false.
                        if ((key != (int)Keys.ControlKey) &&
                            (key != (int)Keys.ShiftKey) &&
                            (key != (int)Keys.Menu) &&
                            (flags == 0))
                        {
                            #region Skip processing
                            if (!bCtrl && !bAlt && !bShift) // Pass WM_KEYDOWN messages, only                                
                            {
                                switch (key)
                                {
                                    // Unmodified F3, F4, F5 and F11 go to the browser on their
                                    // first press. Repeats of them continue to the checks below.
                                    case (int)Keys.F3:
                                    case (int)Keys.F4:
                                    case (int)Keys.F5:
                                    case (int)Keys.F11:
                                    {
                                        if ((repeated == 0))
                                        {
                                            standardIEShortcut = true;
                                            return false;
                                        }
                                    }
                                    break;
                                }

                                // Unmodified Delete is always given to the emulation, including
                                // repeats, and its result is returned directly.
                                if (key == (int)Keys.Delete)
                                   return ProcessWebBrowserShortcuts(source, key, false, false, false, ref standardIEShortcut);
                                else
                                {
                                    // For unmodified F1 on a first press, a false result from the
                                    // emulation returns false. A true result continues to the
                                    // custom-shortcut lookup below.
                                    if ((repeated == 0) && (key == (int)Keys.F1))
                                    {
                                        if (!ProcessWebBrowserShortcuts(source, key, false, false, false, ref standardIEShortcut))
                                            return false; // help
                                    }
                                }
                            }
                            else
                                if (bShift && (!bCtrl && !bAlt)) // Pass WM_KEYDOWN messages, only                            
                                {
                                    // Shift+Tab returns false without flagging the browser.
                                    // Shift+Insert is emulated. Repeated shifted keys pass
                                    // straight on. Shift+F1 behaves like F1. Shift with F2 to F24,
                                    // or with any key from Space to Help (Page Up/Down, End, Home,
                                    // arrows, Insert, Delete and so on), goes to the browser.
                                    if (key == (int)Keys.Tab)
                                        return false;
                                    else
                                        if (key == (int)Keys.Insert)
                                            return ProcessWebBrowserShortcuts(source, key, false, true, false, ref standardIEShortcut); // paste
                                        else                                
                                            if (repeated != 0)
                                            {
                                            }
                                            else
                                                if (key == (int)Keys.F1)
                                                {
                                                    if (!ProcessWebBrowserShortcuts(source, key, false, true, false, ref standardIEShortcut))
                                                        return false; // context help
                                                }
                                                else
                                                    if ((key >= (int)Keys.F2) && (key <= (int)Keys.F24) ||
                                                        (key >= (int)Keys.Space) && (key <= (int)Keys.Help))
                                                    {
                                                        standardIEShortcut = true;
                                                        return false;
                                                    }
                                }
                                else
                                    if (bCtrl && (!bShift && !bAlt)) // Pass WM_KEYDOWN messages, only                                
                                    {
                                        #region Check ctrl keys
                                        // Ctrl with the nine listed keys returns the emulation's
                                        // result directly, with no custom lookup. Ctrl with Space
                                        // to Help, F4, F5, 1 to 9 or the other listed letters goes
                                        // to the browser. Ctrl+F1 behaves like F1. Any other Ctrl
                                        // key, such as Ctrl+K, falls through to the custom lookup.
                                        if (repeated == 0)
                                        {
                                            // Insert appears in both lists, and this first test
                                            // wins, so Ctrl+Insert is emulated as copy rather than
                                            // passed on.
                                            if (key == (int)Keys.N ||
                                                key == (int)Keys.F ||
                                                key == (int)Keys.O ||
                                                key == (int)Keys.P ||
                                                key == (int)Keys.A ||
                                                key == (int)Keys.X ||
                                                key == (int)Keys.V ||
                                                key == (int)Keys.C ||
                                                key == (int)Keys.Insert)
                                            {
                                                return ProcessWebBrowserShortcuts(source, key, true, false, false, ref standardIEShortcut);
                                            }
                                            else
                                                if ((key >= (int)Keys.Space) && (key <= (int)Keys.Help) ||
                                                    key == (int)Keys.F4 ||
                                                    key == (int)Keys.F5 ||
                                                    key == (int)Keys.B ||
                                                    key == (int)Keys.T ||
                                                    key == (int)Keys.Q ||
                                                    key == (int)Keys.Tab ||
                                                    (key >= (int)Keys.D1) && (key <= (int)Keys.D9) ||
                                                    key == (int)Keys.E ||
                                                    key == (int)Keys.W ||
                                                    key == (int)Keys.R ||
                                                    key == (int)Keys.I ||
                                                    key == (int)Keys.D ||
                                                    key == (int)Keys.H
                                                    )
                                                {
                                                    standardIEShortcut = true;
                                                    return false;
                                                }
                                                else
                                                    if ((key == (int)Keys.F1) && (!ProcessWebBrowserShortcuts(source, key, true, false, false, ref standardIEShortcut)))
                                                        return false;
                                        }
                                        #endregion
                                    }
                                    else
                                        if (bAlt && (!bCtrl && !bShift)) // Pass WM_KEYDOWN messages, only                                
                                        {
                                            // Alt alone with Left, Right, D or Space on a first
                                            // press goes to the browser. Other Alt keys continue
                                            // to the lookup, which also receives "ALT+x"
                                            // accelerators collected from captions.
                                            if ((repeated == 0) &&
                                            (
                                            (key == (int)Keys.Right) || (key == (int)Keys.Left) || (key == (int)Keys.D) || (key == (int)Keys.Space)))
                                            {
                                                standardIEShortcut = true;
                                                return false;
                                            }
                                        }
                                        else
                                            if (bCtrl)
                                            {
                                                // Ctrl+Shift+Tab and Ctrl+Shift+P on a first press
                                                // go to the browser. Ctrl+Alt combinations reach the
                                                // lookup unfiltered.
                                                if (bShift && !bAlt && repeated == 0)
                                                {
                                                    if (key == (int)Keys.Tab || key == (int)Keys.P)
                                                    {
                                                        standardIEShortcut = true;
                                                        return false;
                                                    }
                                                }
                                            }
                            #endregion

                            // Repeats never trigger custom shortcuts, so holding a key fires its
                            // action once.
                            if (repeated == 0)
                            {
                                if (processOBDELIXShortcuts)
                                {
                                    string aValue = TranslateToString(bCtrl, bShift, bAlt, key);

                                    // The list is rebuilt on every qualifying key press. The index
                                    // found below therefore matches this build, which is the one
                                    // the receiving window and ExecuteShortcutAction must use.
                                    CollectShortcuts(crlByShortcut, container);
                                    
                                    // Both sides are upper-cased, so "Ctrl+Shift+K" from
                                    // TranslateToString finds the stored "CTRL+SHIFT+K".
                                    int i = crlByShortcut.IndexOfKey(ToUpperOBDELIXString(aValue));

                                    // When no key matches and the text contains "return" in any
                                    // case, the lookup is retried with RETURN replaced by ENTER. A
                                    // pressed "Ctrl+Return" can thus match a stored "CTRL+ENTER".
                                    if (i == -1)
                                        if (IndexOfOBDELIXString(aValue, "return") > -1)
                                            i = crlByShortcut.IndexOfKey(ToUpperOBDELIXString(aValue).Replace("RETURN", "ENTER"));

                                    if (i >= 0)
                                    {
                                        // GetValueList is read at the position where the key was
                                        // found, so key and value stay paired.
                                        object obj = crlByShortcut.GetValueList()[i];

                                        // Each kind of component is forwarded only if it is
                                        // currently usable. Keyboard shortcuts and advanced bar
                                        // items need Enabled; commands, menu items and context
                                        // commands need Enabled and Visible. A match that fails
                                        // its test falls through and returns false.
                                        if (obj is ADXIEKeyboardShortcut)
                                        {
                                            ADXIEKeyboardShortcut keyShorcut = crlByShortcut.GetValueList()[i] as ADXIEKeyboardShortcut;
                                            if (keyShorcut.Enabled)
                                            {
                                                // SendMessageCallback returns without waiting. The
                                                // target window receives WM_KEYDOWN with the list
                                                // index as wParam and lParam zero, and sendAsyncProc
                                                // is called once the message has been handled.
                                                Win32.SendMessageCallback(nativeWindowHandle,
                                                    (uint)Win32.WindowsMessages.WM_KEYDOWN,
                                                    new IntPtr(i),
                                                    IntPtr.Zero,
                                                    sendAsyncProc,
                                                    0);
                                                return true;
                                            }
                                        }
                                        else
                                            if (obj is ADXIECustomCommand)
                                            {
                                                ADXIECustomCommand button = obj as ADXIECustomCommand;
                                                if (button.Enabled && button.Visible)
                                                {
                                                    Win32.SendMessageCallback(nativeWindowHandle,
                                                        (uint)Win32.WindowsMessages.WM_KEYDOWN,
                                                        new IntPtr(i),
                                                        IntPtr.Zero,
                                                        sendAsyncProc,
                                                        0);
                                                    return true;
                                                }
                                    
                                            }
                                            else
                                                if (obj is ADXIEMenuItem)
                                                {
                                                    ADXIEMenuItem item = obj as ADXIEMenuItem;
                                                    if (item.Enabled & item.Visible)
                                                    {
                                                        Win32.SendMessageCallback(nativeWindowHandle,
                                                            (uint)Win32.WindowsMessages.WM_KEYDOWN,
                                                            new IntPtr(i),
                                                            IntPtr.Zero,
                                                            sendAsyncProc,
                                                            0);
                                                        return true;
                                                    }
                                                }
                                                else
                                                    if (obj is ADXIEContextMenuCommandItem)
                                                    {
                                                        ADXIEContextMenuCommandItem item = obj as ADXIEContextMenuCommandItem;
                                                        if (item.Enabled & item.Visible)
                                                        {
                                                            Win32.SendMessageCallback(nativeWindowHandle,
                                                                (uint)Win32.WindowsMessages.WM_KEYDOWN,
                                                                new IntPtr(i),
                                                                IntPtr.Zero,
                                                                sendAsyncProc,
                                                                0);
                                                            return true;
                                                        }
                                                    }
                                                    else
                                                        if (obj is ADXIEAdvancedBarItem)
                                                        {
                                                            ADXIEAdvancedBarItem item = obj as ADXIEAdvancedBarItem;
                                                            if (item.Enabled)
                                                            {
                                                                Win32.SendMessageCallback(nativeWindowHandle,
                                                                    (uint)Win32.WindowsMessages.WM_KEYDOWN,
                                                                    new IntPtr(i),
                                                                    IntPtr.Zero,
                                                                    sendAsyncProc,
                                                                    0);
                                                                return true;
                                                            }
                                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
            }
            // Reached for ignored keys, repeats, unmatched or disabled shortcuts, a false
            // processOBDELIXShortcuts, and after any exception.
            return false;
        }

        /// <summary>
        /// Builds shortcut text in the fixed order Ctrl+, Shift+, Alt+, followed by the Keys
        /// converter's name for the key. Example: ctrl and shift with key 75 (Keys.K) give
        /// "Ctrl+Shift+K". ProcessKeys upper-cases the result before looking it up.
        /// </summary>
        public static string TranslateToString(bool ctrl, bool shift, bool alt, int key)
        {
            string aValue = string.Empty;
            Keys k = (Keys)key;

            // Alt alone yields "Alt+" plus the key name, the same text the general branch would
            // build.
            if (!ctrl && !shift && alt)
                aValue = "Alt+" + TypeDescriptor.GetConverter(typeof(Keys)).ConvertToString(k);
            else
            {
                if (ctrl) aValue = aValue + "Ctrl+";
                if (shift) aValue = aValue + "Shift+";
                if (alt) aValue = aValue + "Alt+";
                
                aValue = aValue + TypeDescriptor.GetConverter(typeof(Keys)).ConvertToString(k);
            }

            return aValue;
        }

        /// <summary>
        /// Converts a Shortcut enum name into upper-case display text. Example:
        /// Shortcut.CtrlShiftF5 gives "CTRLSHIFTF5"; removing CTRL and SHIFT leaves "F5", and the
        /// result is "CTRL+SHIFT+F5".
        /// </summary>
        public static string ConvertShortcut(Shortcut shortcut)
        {
            int pos;
            string s = string.Empty;
            // Modifiers are found by case-insensitive search, and only their first occurrence is
            // removed, always in the order CTRL, SHIFT, ALT. The prefix therefore comes out in the
            // same order whatever the enum name says.
            string sShortCut = ToUpperOBDELIXString(shortcut.ToString());

            // convert to Ctrl-display
            pos = IndexOfOBDELIXString(sShortCut, "CTRL");
            if (pos >= 0)
            {
                s += "Ctrl+";
                sShortCut = sShortCut.Remove(pos, 4);
            }
            // convert to Shift-display
            pos = IndexOfOBDELIXString(sShortCut, "SHIFT");
            if (pos >= 0)
            {
                s += "Shift+";
                sShortCut = sShortCut.Remove(pos, 5);
            }
            // convert to Alt-display
            pos = IndexOfOBDELIXString(sShortCut, "ALT");
            if (pos >= 0) 
            {
                s += "Alt+";
                sShortCut = sShortCut.Remove(pos, 3);
            }

            sShortCut = ToUpperOBDELIXString(sShortCut);

            // Only letters and digits of the remainder are kept, so any other characters left
            // after removing the modifiers are dropped.
            for (int z = 0; z < sShortCut.Length; z++)
                if (Char.IsLetterOrDigit(sShortCut[z]))
                    s += sShortCut[z];
            
            // The final upper-casing turns "Ctrl+" into "CTRL+", matching the key format of the
            // shortcut list.
            return ToUpperOBDELIXString(s);
        }

        /// <summary>
        /// Runs the component stored at position index of the list's values. index must come from
        /// the same build of the list, and an out-of-range index throws. Keyboard shortcuts run
        /// DoAction and command buttons are clicked. A split drop-down is clicked, while a plain
        /// one opens its popup.
        /// </summary>
        public static void ExecuteShortcutAction(SortedList crlByShortcut, object appObj, IntPtr hwndTabWindow, IntPtr hwndIEServer, int index)
        {
            object obj = crlByShortcut.GetValueList()[index];

            if (obj is ADXIEKeyboardShortcut)
            {
                ADXIEKeyboardShortcut keyShorcut = obj as ADXIEKeyboardShortcut;
                keyShorcut.DoAction();
            }
            else
                if (obj is ADXIECommandButton)
                {
                    ADXIECommandButton button = obj as ADXIECommandButton;
                    button.DoOnClick(true);
                }
                else
                    if (obj is ADXIECommandDropDown)
                    {
                        ADXIECommandDropDown button = obj as ADXIECommandDropDown;
                        if (button.SplitButton)
                            button.DoOnClick(false);
                        else
                            button.ShowPopup();
                    }
                    else
                        if (obj is ADXIEMenuItem)
                        {
                            ADXIEMenuItem menuItem = obj as ADXIEMenuItem;
                            // Climbs Collection.Owner through nested menu items until the owner is
                            // not a menu item. An item inside a submenu of a context-menu command
                            // reaches that command, so it is checked and clicked with the element
                            // and selection under the mouse.
                            object o = menuItem.Collection.Owner;
                            while (o is ADXIECustomMenuItem)
                                o = (o as ADXIECustomMenuItem).Collection.Owner;
                            // Items owned by anything else, such as a toolbar drop-down or the
                            // main menu, are clicked with null event and selection objects.
                            if (o is ADXIECustomContextMenuCommandItem)
                            {
                                object eventObj = null, activeSelectionObj = null;
                                if (CheckContext(appObj, hwndTabWindow, hwndIEServer, o as ADXIECustomContextMenuCommandItem, ref eventObj, ref activeSelectionObj))
                                {
                                    try
                                    {
                                        menuItem.DoOnClick(eventObj, activeSelectionObj);
                                    }
                                    finally
                                    {
                                        // The objects from CheckContext are released after the
                                        // click, even if DoOnClick throws.
                                        if (eventObj != null)
                                            System.Runtime.InteropServices.Marshal.ReleaseComObject(eventObj);
                                        if (activeSelectionObj != null)
                                            System.Runtime.InteropServices.Marshal.ReleaseComObject(activeSelectionObj);
                                    }
                                }
                            }
                            else
                                menuItem.DoOnClick(null, null);
                        }
                        else
                            if (obj is ADXIEContextMenuCommandItem)
                            {
                                ADXIEContextMenuCommandItem item = obj as ADXIEContextMenuCommandItem;
                                object eventObj = null, activeSelectionObj = null;
                                // The context command runs only when its contexts match the
                                // element currently under the mouse. Otherwise the shortcut does
                                // nothing.
                                if (CheckContext(appObj, hwndTabWindow, hwndIEServer, item, ref eventObj, ref activeSelectionObj))
                                    item.DoShortcutClick(eventObj, activeSelectionObj);
                            }
                            else
                                if (obj is ADXIEAdvancedBarItem)
                                {
                                    ADXIEAdvancedBarItem bi = obj as ADXIEAdvancedBarItem;
                                    if (bi.Enabled)
                                    {
                                        // changedViaUI is true only while this toggle runs and is
                                        // reset in finally, even if the Visible setter throws.
                                        // Disabled bar items are not toggled.
                                        bi.changedViaUI = true;
                                        try
                                        {
                                            bi.Visible = !bi.Visible;
                                        }
                                        finally
                                        {
                                            bi.changedViaUI = false;
                                        }
                                    }
                                }
        }
        #endregion

        #region enum SubWindows
        /// <summary>
        /// Gets child (sub) windows of a parent window.
        /// </summary>
        /// <param name="parent">The parent window.</param>
        /// <param name="visibleOnly">If set to <b>True</b>, searches for the visible ones.</param>
        /// <returns>An array of handles of requested windows.</returns>
        public static IntPtr[] GetSubWindows(IntPtr parent, bool visibleOnly)
        {
            List<IntPtr> res = new List<IntPtr>();
            // The list is passed through a GCHandle cast to IntPtr so the static EnumChildren
            // callback can recover it. The handle is freed right after the synchronous enumeration
            // ends.
            GCHandle gch = GCHandle.Alloc(res, GCHandleType.Normal);
            Win32.EnumWindowsCallback proc = new Win32.EnumWindowsCallback(EnumChildren);
            Win32.EnumChildWindows(parent, proc, (IntPtr)gch);
            gch.Free();
            if ((res.Count > 0))
            {
                for (int i = 0; i < res.Count; i++)
                {
                    IntPtr hwnd = res[i];
                    // EnumChildWindows also reports grandchildren, so only windows whose GetParent
                    // is parent are kept. With visibleOnly set, hidden ones are dropped too. After
                    // each removal, i-- re-checks the entry that moved into the same slot.
                    if (parent != Win32.GetParent(hwnd) || ((Win32.IsWindowVisible(hwnd) == 0) && visibleOnly))
                    {
                        res.Remove(hwnd);
                        i--;
                    }
                }
            }
            return res.ToArray();
        }
 
        /// <summary>
        /// A zero parent makes EnumChildWindows list top-level windows. The EnumWindows callback
        /// below keeps the visible topmost popups created by the calling thread.
        /// </summary>
        public static IntPtr[] GetActivePopupWindow()
        {
            List<IntPtr> popups = new List<IntPtr>();
            GCHandle gch = GCHandle.Alloc(popups, GCHandleType.Normal);
            Win32.EnumWindowsCallback proc = new Win32.EnumWindowsCallback(EnumWindows);
            Win32.EnumChildWindows(IntPtr.Zero, proc, (IntPtr)gch);
            gch.Free();
            return popups.ToArray();
        }

        /// <summary>
        /// Keeps a window only if it is visible, has WS_POPUP in its style and WE_TOPMOST in its
        /// extended style, and passes the thread test below. It always returns true so enumeration
        /// continues.
        /// </summary>
        private static bool EnumWindows(IntPtr hwnd, IntPtr lParam)
        {
            if ((hwnd != IntPtr.Zero))
            {
                Win32.WINDOWINFO info = new Win32.WINDOWINFO();
                info.cbSize = (uint)Marshal.SizeOf(typeof(Win32.WINDOWINFO));
                GCHandle gch = (GCHandle)lParam;
                List<IntPtr> popups = gch.Target as List<IntPtr>;

                // GetWindowThreadProcessId returns the creating thread's id, held here in
                // dwProcessId. Comparing it with GetCurrentThreadId keeps only windows of the
                // calling thread.
                int dwProcessId = Win32.GetWindowThreadProcessId(hwnd, IntPtr.Zero);

                if 
                (Win32.IsWindow(hwnd) && 
                 Win32.IsWindowVisible(hwnd) != 0 && 
                 Win32.GetCurrentThreadId() == dwProcessId &&
                 (Win32.GetWindowInfo(hwnd, ref info)) && 
                 ((info.dwStyle & (int) Win32.WS.WS_POPUP) != 0) && 
                 ((info.dwExStyle & (int) Win32.WE.WE_TOPMOST) != 0))
                {                    
                    popups.Add(hwnd);
                }
            }
            return true;
        }

        /// <summary>
        /// Lists the visible topmost popup windows of one thread. EnumThreadWindows already limits
        /// the scan to that thread's non-child windows, so the callback needs no thread test.
        /// </summary>
        public static IntPtr[] GetThreadActivePopupWindow(uint threadID)
        {
            List<IntPtr> popups = new List<IntPtr>();
            GCHandle gch = GCHandle.Alloc(popups, GCHandleType.Normal);
            Win32.EnumThreadWindowsCallback proc = new Win32.EnumThreadWindowsCallback(EnumThreadWindows);
            Win32.EnumThreadWindows(threadID, proc, (IntPtr)gch);
            gch.Free();
            return popups.ToArray();
        }

        private static bool EnumThreadWindows(IntPtr hwnd, IntPtr lParam)
        {
            if ((hwnd != IntPtr.Zero))
            {
                Win32.WINDOWINFO info = new Win32.WINDOWINFO();
                info.cbSize = (uint)Marshal.SizeOf(typeof(Win32.WINDOWINFO));
                GCHandle gch = (GCHandle)lParam;
                List<IntPtr> popups = gch.Target as List<IntPtr>;

                // Same style tests as EnumWindows: visible, WS_POPUP and WE_TOPMOST. The result
                // keeps enumeration order.
                if 
                (Win32.IsWindow(hwnd) && 
                 Win32.IsWindowVisible(hwnd) != 0 &&
                 (Win32.GetWindowInfo(hwnd, ref info)) && 
                 ((info.dwStyle & (int) Win32.WS.WS_POPUP) != 0) && 
                 ((info.dwExStyle & (int) Win32.WE.WE_TOPMOST) != 0))
                {                    
                    popups.Add(hwnd);
                }
            }
            return true;
        }

        /// <summary>
        /// PostMessage queues WM_CLOSE and returns at once, while SendMessage waits until the
        /// window has handled it. A zero handle is ignored.
        /// </summary>
        public static void CloseWindow(IntPtr handle, bool postMessage)
        {
            if ((handle != IntPtr.Zero))
            {                
                if (postMessage)
                    Win32.PostMessage(handle, (uint)Win32.WindowsMessages.WM_CLOSE, IntPtr.Zero,
                      IntPtr.Zero);
                else
                    Win32.SendMessage(handle, (uint)Win32.WindowsMessages.WM_CLOSE, IntPtr.Zero,
                        IntPtr.Zero);
            }
        }

        /// <summary>
        /// Like GetSubWindows, but keeps every descendant rather than only direct children.
        /// </summary>
        public static IntPtr[] GetChildren(IntPtr parent, bool visibleOnly)
        {
            List<IntPtr> res = new List<IntPtr>();
            GCHandle gch = GCHandle.Alloc(res, GCHandleType.Normal);
            Win32.EnumWindowsCallback proc = new Win32.EnumWindowsCallback(EnumChildren);
            Win32.EnumChildWindows(parent, proc, (IntPtr)gch);
            gch.Free();
            // Hidden windows are removed only when visibleOnly is set and parent is not zero. With
            // a zero parent, all top-level windows are returned unfiltered.
            if ((visibleOnly && parent != IntPtr.Zero && res.Count > 0))
            {
                for (int i = 0; i < res.Count; i++)
                {
                    IntPtr hwnd = res[i];
                    if (Win32.IsWindowVisible(hwnd) == 0)
                    {
                        if (visibleOnly)
                        {
                            res.Remove(hwnd);
                            i--;
                        }
                    }
                }
            }
            return res.ToArray();
        }

        /// <summary>
        /// Shared by GetSubWindows and GetChildren. It appends every non-zero handle to the list
        /// behind the GCHandle and never stops the enumeration.
        /// </summary>
        private static bool EnumChildren(IntPtr hwnd, IntPtr lParam)
        {
            if ((hwnd != IntPtr.Zero))
            {
                GCHandle gch = (GCHandle)lParam;
                List<IntPtr> popups = gch.Target as List<IntPtr>;
                popups.Add(hwnd);
            }
            return true;
        }

        /// <summary>
        /// Returns zero unless the foreground window has the standard dialog class #32770. If it
        /// does, its first visible direct child that is itself a #32770 dialog is returned, and
        /// otherwise the foreground dialog itself.
        /// </summary>
        public static IntPtr GetActiveDialog()
        {
            IntPtr hdlg = Win32.GetForegroundWindow();
            if ((hdlg != IntPtr.Zero))
            {
                string name = Win32.GetClassName(hdlg);
                // string.Compare with true ignores case using the current culture, unlike the
                // invariant-culture helpers above.
                if ((string.Compare("#32770", name, true) == 0))
                {
                    IntPtr[] subWnds = GetSubWindows(hdlg, true);
                    if ((subWnds != null && subWnds.Length > 0))
                    {
                        foreach (IntPtr hW in subWnds)
                        {
                            name = Win32.GetClassName(hW);
                            if ((string.Compare("#32770", name, true) == 0))
                            {
                                hdlg = hW;
                                break;
                            }
                        }
                    }
                    return hdlg;
                }
            }
            return IntPtr.Zero;
        }
        #endregion

        #region GetInternetExplorerServerWindow
        /// <summary>
        /// Returns the first window of class Internet Explorer_TridentDlgFrame only when GetParent,
        /// which for an owned popup gives its owner, equals mainHandle. Other windows of that class
        /// are never examined.
        /// </summary>
        public static IntPtr GetDialogHandle(IntPtr mainHandle)
        {
            if (mainHandle != IntPtr.Zero)
            {
                IntPtr dialog = Win32.FindWindow("Internet Explorer_TridentDlgFrame", null);
                if (dialog != IntPtr.Zero)
                {
                    IntPtr owner = Win32.GetParent(dialog);
                    if (owner == mainHandle)
                        return dialog;
                }
            }
            return IntPtr.Zero;
        }
        
        /// <summary>
        /// Frame position relative to the root document, both taken from accessibility locations.
        /// Example: root at (100,200) and frame at (150,260) sized 300x400 give (50,60,300,400).
        /// Either argument null gives an empty rectangle.
        /// </summary>
        public static System.Drawing.Rectangle GetOffsetPosition(mshtml.IHTMLDocument2 root, mshtml.IHTMLDocument2 frame)
        {
            if (root != null && frame != null)
            {
                Rectangle rootPos = GetHTMLDocumentPosition(root);
                Rectangle framePos = GetHTMLDocumentPosition(frame);
                int x, y;
                x = framePos.Left - rootPos.Left;
                y = framePos.Top - rootPos.Top;
                return (new Rectangle(x, y, framePos.Width, framePos.Height));
            }
            return new Rectangle();
        }

        #region GetInternetExplorerServerWindow_2
        /// <summary>
        /// Looks for the first direct child of class Shell DocObject View. Every version branch
        /// performs the same search.
        /// </summary>
        private static IntPtr GetShellDocHandle(IntPtr parentHandle, int ieVersion)
        {
            if (parentHandle == IntPtr.Zero)
                return IntPtr.Zero;
            IntPtr hwnd = IntPtr.Zero;
            if (ieVersion < 7)
            {
                hwnd = Win32.FindWindowEx(parentHandle, System.IntPtr.Zero, "Shell DocObject View", null);
            }
            else if (ieVersion == 7)
            {
                IntPtr xTabWindow_1 = parentHandle;
                hwnd = Win32.FindWindowEx(xTabWindow_1, System.IntPtr.Zero, "Shell DocObject View", null);
            }
            else if (ieVersion >= 8)
            {
                IntPtr xTabWindow_2 = parentHandle;
                hwnd = Win32.FindWindowEx(xTabWindow_2, System.IntPtr.Zero, "Shell DocObject View", null);
            }
            return hwnd;
        }

        /// <summary>
        /// First direct child of class Shell Embedding, or zero.
        /// </summary>
        private static IntPtr GetShellEmbeddingHandle(IntPtr parentHandle)
        {
            if (parentHandle == IntPtr.Zero)
                return IntPtr.Zero;
            return Win32.FindWindowEx(parentHandle, System.IntPtr.Zero, "Shell Embedding", null);
        }

        /// <summary>
        /// Returns the raw Version string from HKLM, or an empty string when the key cannot be
        /// opened.
        /// </summary>
        private static string GetIEVersion()
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Internet Explorer"))
            {
                if (key != null)
                {
                    return key.GetValue("Version").ToString();
                }
            }
            return string.Empty;

        }

        /// <summary>
        /// Parses only the first character of the version string: "8.0.7601" gives 8 and
        /// "9.10.9200" gives 9. A first character that is not a digit makes int.Parse throw, and
        /// nothing here catches it.
        /// </summary>
        private static int GetIEMajorVersion()
        {
            string ieVersion = GetIEVersion();
            if (!string.IsNullOrEmpty(ieVersion))
                return int.Parse(ieVersion[0].ToString());
            return 0;
        }

        /// <summary>
        /// Walks down from parentHandle through an optional Shell Embedding child, then Shell
        /// DocObject View, then Internet Explorer_Server. Each step searches direct children only,
        /// and a zero parentHandle returns zero.
        /// </summary>
        public static IntPtr GetIEServerHandle(IntPtr parentHandle)
        {
            if (parentHandle == IntPtr.Zero)
                return IntPtr.Zero;
            
            int _version = GetIEMajorVersion();
            // When no Shell Embedding child exists, the search continues from parentHandle itself.
            // This lets the method accept either the embedding's parent or a window that holds the
            // document view directly.
            IntPtr xEmbedding_2 = GetShellEmbeddingHandle(parentHandle);
            if (xEmbedding_2 != IntPtr.Zero)
                parentHandle = xEmbedding_2;

            return Win32.FindWindowEx(GetShellDocHandle(parentHandle, GetIEMajorVersion()), System.IntPtr.Zero, "Internet Explorer_Server", null);
        }

        #endregion

        /// <summary>
        /// Looks for Links Explorer among mainHandle's direct children, then NamespaceTreeControl
        /// inside it. Either one missing gives zero.
        /// </summary>
        public static IntPtr GetIEFavoritesTreeControlHandle(IntPtr mainHandle, int ieVersion)
        {
            if (mainHandle == IntPtr.Zero)
                return IntPtr.Zero;

            IntPtr linksExplorerHandle = Win32.FindWindowEx(mainHandle, System.IntPtr.Zero, "Links Explorer", null);
            if (linksExplorerHandle != IntPtr.Zero)
                return Win32.FindWindowEx(linksExplorerHandle, System.IntPtr.Zero, "NamespaceTreeControl", null);
            else
                return IntPtr.Zero;
        }
        #endregion

        #region GetInternetExplorerDocument
        /// <summary>
        /// Gets the HTML document behind an IE server window through the accessibility route. It
        /// registers the WM_HTML_GETOBJECT message, sends it with a timeout, and turns the result
        /// into a document with ObjectFromLresult. It returns null when the class does not match
        /// exactly or the send fails.
        /// </summary>
        public static mshtml.HTMLDocument GetHTMLDocFromHandle(IntPtr ieServerHandle)
        {
            // The class name is compared case-sensitively with ==, unlike the invariant-culture
            // comparisons used elsewhere.
            if ((ieServerHandle != IntPtr.Zero) && (Win32.GetClassName(ieServerHandle) == "Internet Explorer_Server"))
            {
                int getObjectMessage = (int)Win32.RegisterWindowMessage("WM_HTML_GETOBJECT");
                UIntPtr lResult;
                if (Win32.SendMessageTimeout(ieServerHandle, getObjectMessage, 0, 0, 2, 0x3e8, out lResult) == 0)
                {
                    return null;
                }
                return (mshtml.HTMLDocument)Win32.ObjectFromLresult(lResult, typeof(mshtml.HTMLDocument).GUID, IntPtr.Zero);
            }
            return null;
        }

        /// <summary>
        /// Accepts either a frame window or a frame or iframe element. For an element, its
        /// late-bound contentWindow is read first. Exceptions from that read reach the caller.
        /// </summary>
        public static mshtml.IHTMLDocument GetFrameDocument(object frameElement)
        {
            if (frameElement != null)
            {
                if (frameElement is mshtml.IHTMLWindow2)
                    return GetFrameDocumentFromWindow(frameElement);                
                return GetFrameDocumentFromWindow(frameElement.GetType().InvokeMember("contentWindow", BindingFlags.GetProperty, null, frameElement, null));
            }            
            return null;
        }

        /// <summary>
        /// Tries the window's document property first. If that throws, for example when access is
        /// denied, it goes through HTMLWindowToWebBrowser and reads the hosting browser's Document
        /// instead. It returns null when both fail or frameWindow is null.
        /// </summary>
        public static mshtml.IHTMLDocument GetFrameDocumentFromWindow(object frameWindow)
        {
            if (frameWindow != null)
            {
                bool bError = false;
                try
                {
                    return frameWindow.GetType().InvokeMember("document", BindingFlags.GetProperty, null, frameWindow, null) as mshtml.IHTMLDocument;
                }
                catch (Exception )
                {
                    bError = true;
                }
                if (bError)
                {
                    try
                    {
                        SHDocVw.IWebBrowser2 webBrowser = HTMLWindowToWebBrowser(frameWindow as mshtml.IHTMLWindow2);
                        if (webBrowser != null)
                            return webBrowser.GetType().InvokeMember("Document", BindingFlags.GetProperty, null, webBrowser, null) as mshtml.IHTMLDocument;
                    }
                    catch (Exception )
                    {
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Asks the window's IServiceProvider for the IWebBrowserApp service as IWebBrowser2. It
        /// returns null if the window is null, has no service provider, or QueryService returns a
        /// non-zero HRESULT.
        /// </summary>
        public static SHDocVw.IWebBrowser2 HTMLWindowToWebBrowser(mshtml.IHTMLWindow2 spWindow)
        {
            if (spWindow == null)
                return null;
            IServiceProviderCOM serviceProv = spWindow as IServiceProviderCOM;
            if (serviceProv == null)
                return null;
            object ieWebBrowserApp;
            Guid SID_IWebBrowserApp = ObroVik.IE.ExplorerGUIDs.IID_IWebBrowserApp;
            Guid IID_IWebBrowser2 = ObroVik.IE.ExplorerGUIDs.IID_IWebBrowser2;
            if (serviceProv.QueryService(ref SID_IWebBrowserApp, ref IID_IWebBrowser2, out ieWebBrowserApp) != 0)
                return null;

            return ieWebBrowserApp as SHDocVw.IWebBrowser2;
        }

        /// <summary>
        /// Returns each frame's document (when extractDocument is true) or its window, in index
        /// order. Frames whose document cannot be read are skipped. Only direct frames are listed,
        /// so the searches built on it cover the top document and its immediate frames. No frames
        /// or any failure gives an empty array.
        /// </summary>
        public static object[] GetFrames(mshtml.IHTMLDocument2 doc, bool extractDocument)
        {
            if (doc != null)
            {
                try
                {
                    mshtml.IHTMLDocument2 dom2 = doc as mshtml.IHTMLDocument2;
                    if (dom2 != null)
                    {
                        mshtml.IHTMLFramesCollection2 frames = dom2.frames;
                        if ((frames != null) && frames.length > 0)
                        {
                            List<object> res = new List<object>();
                            for (int i = 0; i < frames.length; i++)
                            {
                                // item takes its index by reference as an object, so i is boxed
                                // first.
                                object o = i;
                                mshtml.IHTMLWindow2 w = frames.item(ref o) as mshtml.IHTMLWindow2;
                                try
                                {
                                    if (extractDocument)
                                    {
                                        mshtml.IHTMLDocument d = GetFrameDocument(w);
                                        if (d != null)
                                            res.Add(d);
                                    }
                                    else
                                        res.Add(w);
                                }
                                catch (Exception)
                                {
                                }
                            }
                            return res.ToArray();
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
            return new object[0];
        }

        #region GetHTMLElement

        /// <summary>
        /// QueryService is called with the IHTMLElement GUID as both service and interface id. Any
        /// non-zero HRESULT or a missing service provider gives null.
        /// </summary>
        public static mshtml.IHTMLElement MSAAToIHTMLElement(Accessibility.IAccessible pacc)
        {
            if (pacc == null)
                return null;
            IServiceProviderCOM serviceProv = pacc as IServiceProviderCOM;
            if (serviceProv == null)
                return null;
            object htmlElement;
            Guid guid = typeof(mshtml.IHTMLElement).GUID;
            if (serviceProv.QueryService(ref guid, ref guid, out htmlElement) != 0)
                return null;
            return htmlElement as mshtml.IHTMLElement;
        }

        /// <summary>
        /// Reverse direction: gets an IAccessible for an HTML element through its service provider,
        /// with the IAccessible GUID as both ids. Any failure gives null.
        /// </summary>
        public static Accessibility.IAccessible IHTMLElementToMSAA(object element)
        {
            if (element == null)
                return null;
            IServiceProviderCOM serviceProv = element as IServiceProviderCOM;
            if (serviceProv == null)
                return null;
            object accessible;
            Guid guid = typeof(Accessibility.IAccessible).GUID;
            if (serviceProv.QueryService(ref guid, ref guid, out accessible) != 0)
                return null;
            return accessible as Accessibility.IAccessible;
        }

        /// <summary>
        /// Same lookup as IHTMLElementToMSAA, applied to a document.
        /// </summary>
        public static Accessibility.IAccessible IHTMLDocumentToMSAA(mshtml.IHTMLDocument2 doc)
        {
            if (doc == null)
                return null;
            IServiceProviderCOM serviceProv = doc as IServiceProviderCOM;
            if (serviceProv == null)
                return null;
            object accessible;
            Guid guid = typeof(Accessibility.IAccessible).GUID;
            if (serviceProv.QueryService(ref guid, ref guid, out accessible) != 0)
                return null;
            return accessible as Accessibility.IAccessible;
        }
        
        /// <summary>
        /// accLocation with child id 0 describes the object itself and reports left, top, width and
        /// height in screen coordinates. A null document or no accessible object gives an all-zero
        /// rectangle.
        /// </summary>
        public static Rectangle GetHTMLDocumentPosition(mshtml.IHTMLDocument2 doc)
        {
            if (doc != null)
            {
                IAccessible xAccessible = IHTMLDocumentToMSAA(doc);
                if (xAccessible != null)
                {
                    int _left, _top, _width, _height;
                    xAccessible.accLocation(out _left, out _top, out _width, out _height, 0);
                    return new Rectangle(_left, _top, _width, _height);
                }
            }
            return new Rectangle(0, 0, 0, 0);
        }

        /// <summary>
        /// Climbs parentElement until an ancestor exposes IAccessible, then returns that ancestor's
        /// box. An element without its own accessible object therefore reports its container's
        /// location. None up to the root gives zero; exceptions propagate.
        /// </summary>
        public static Rectangle GetHTMLElementPosition(mshtml.IHTMLElement element)
        {
            while (element != null)
            {
                IAccessible xAccessible = IHTMLElementToMSAA(element);
                if (xAccessible != null)
                {
                    int _left, _top, _width, _height;
                    xAccessible.accLocation(out _left, out _top, out _width, out _height, 0);
                    return new Rectangle(_left, _top, _width, _height);                                           
                }
                element = element.GetType().InvokeMember("parentElement", BindingFlags.GetProperty, null, element, null) as mshtml.IHTMLElement;
            }
            return new Rectangle(0, 0, 0, 0);
        }
        #endregion

        #endregion

        /// <summary>
		  /// Get IMarkupContainer2 from IHTMLDocument2
		  /// </summary>
        public static mshtml.IMarkupContainer2 GetMarkupContainer(mshtml.IHTMLDocument2 document)
        {
            if (document != null)
            {
                try
                {
                    object unk = document;
                    // Works on raw interface pointers. The IUnknown reference is released right
                    // after QueryInterface, and the QueryInterface reference is released once the
                    // unique wrapper holds its own. Only the wrapper's reference remains.
                    IntPtr pUnk = Marshal.GetIUnknownForObject(unk);
                    IntPtr pMarkupContainer = IntPtr.Zero;
                    Guid guid = typeof(mshtml.IMarkupContainer2).GUID;
                    Marshal.QueryInterface(pUnk, ref guid, out pMarkupContainer);
                    Marshal.Release(pUnk);
                    if (pMarkupContainer != IntPtr.Zero)
                    {
                        // A unique wrapper is used so the caller can release it without affecting
                        // other wrappers of the same document.
                        object markupContainer = Marshal.GetUniqueObjectForIUnknown(pMarkupContainer);
                        Marshal.Release(pMarkupContainer);
                        return markupContainer as mshtml.IMarkupContainer2;
                    }
                }
                catch (Exception )
                {
                }
            }
            return null;
        }        

        #region GetHTMLElements
        /// <summary>
        /// Lists every element in the body's all collection of one document, in collection order.
        /// No body, a failed enumerator setup, or a null document gives an empty array.
        /// </summary>
        public static object[] GetHTMLElements(mshtml.IHTMLDocument2 document)
        {
            if (document != null)
            {
                ArrayList coll = new ArrayList();
                object body = document.GetType().InvokeMember("body", BindingFlags.GetProperty, null, document, null);
                if (body != null)
                {
                    System.Collections.IEnumerator enumerator = null;
                    mshtml.IHTMLElementCollection elements = null;
                    try
                    {
                        // Exceptions here leave the enumerator null, which falls through to the
                        // empty-array return.
                        elements = body.GetType().InvokeMember("all", BindingFlags.GetProperty, null, body, null) as mshtml.IHTMLElementCollection;
                        enumerator = elements.GetType().InvokeMember("GetEnumerator", BindingFlags.InvokeMethod, null, elements, null) as System.Collections.IEnumerator;
                    }
                    catch (Exception )
                    {
                    }
                    if (enumerator != null)
                    {
                        try
                        {
                            while (enumerator.MoveNext())
                            {
                                object element = enumerator.Current;
                                if (element != null)
                                    coll.Add(element);
                            }
                            return coll.ToArray();
                        }
                        finally
                        {
                            // This runs after the return array is built. The enumerator's private
                            // field is read by reflection so the underlying enumeration object can
                            // be released now instead of at garbage collection. If the field does
                            // not exist, GetField returns null and nothing is released.
                            Type tEnum = enumerator.GetType();
                            System.Reflection.FieldInfo fi = tEnum.GetField("m_pEnumVariantObj", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);

                            //Explicit cleanup code as per MSDN reference for IEnumVariant explained in Q329178.
                            if (fi != null)
                            {
                                try
                                {
                                    object objEnumVariant = fi.GetValue(enumerator);
                                    Marshal.ReleaseComObject(objEnumVariant);
                                }
                                catch
                                {
                                }
                            }
                        }
                    }
                }
            }
            return new object[0];
        }

        /// <summary>
        /// Combines the elements of the top document with those of each immediate frame document,
        /// top document first. A frame that fails is skipped, and any other failure returns an
        /// empty array.
        /// </summary>
        public static object[] GetAllHTMLElements(mshtml.IHTMLDocument2 rootDocument)
        {            
            if (rootDocument != null)
            {
                try
                {
                    List<object> elements = new List<object>();
                    object[] htmlElements = GetHTMLElements(rootDocument);
                    elements.AddRange(htmlElements);
                    object[] frames = GetFrames(rootDocument, true);
                    foreach (object frameDoc in frames)
                    {
                        try
                        {
                            htmlElements = GetHTMLElements(frameDoc as mshtml.IHTMLDocument2);
                            elements.AddRange(htmlElements);
                        }
                        catch
                        {
                        }
                    }
                    return elements.ToArray();
                }
                catch (Exception )
                {
                }
            }
            return new object[0];
        }
        #endregion

        /// <summary>
        /// Searches the top document first, then each immediate frame document, returning the first
        /// match. An empty id, a null document or an exception gives null.
        /// </summary>
        public static object GetElementByID(mshtml.IHTMLDocument2 rootDocument, string id)
        {
            if (string.IsNullOrEmpty(id))
                return null;
            if (rootDocument == null)
                return null;
            try
            {
                // The cast means a non-element result from the top document counts as no match and
                // triggers the frame search. Frame results are returned without that cast.
                object e = rootDocument.GetType().InvokeMember("getElementById", BindingFlags.InvokeMethod, null, rootDocument, new object[] { id }) as mshtml.IHTMLElement;
                if (e == null)
                {
                    object[] frames = GetFrames(rootDocument, true);
                    foreach (object frameDoc in frames)
                    {
                        e = frameDoc.GetType().InvokeMember("getElementById", BindingFlags.InvokeMethod, null, frameDoc, new object[] { id });
                        if (e != null)
                            return e;
                    }
                }
                return e;
            }
            catch (Exception )
            {
            }
            return null;
        }

        #region GetElementsByName/TagName
        /// <summary>
        /// Calls getElementsByName on one document, given as any object through late binding, and
        /// copies every enumerated item, nulls included. A null document, an empty name or any
        /// failure gives an empty array.
        /// </summary>
        private static object[] GetElementsByName_Internal(object document, string name)
        {
            if (!string.IsNullOrEmpty(name) && document != null)
            {
                try
                {
                    // The name is upper-cased with the current culture and trimmed before the
                    // call.
                    name = name.ToUpper().Trim();
                    mshtml.IHTMLElementCollection collection = document.GetType().InvokeMember("getElementsByName", BindingFlags.InvokeMethod,
                        null, document, new object[] { name }) as mshtml.IHTMLElementCollection;
                    if (collection != null)
                    {
                        System.Collections.IEnumerator enumerator = null;                        
                        try
                        {
                            enumerator = collection.GetType().InvokeMember("GetEnumerator", BindingFlags.InvokeMethod, null, collection, null) as System.Collections.IEnumerator;
                            if (enumerator != null)
                            {
                                List<object> objs = new List<object>();
                                while (enumerator.MoveNext())
                                {
                                    objs.Add(enumerator.Current);   
                                }
                                return objs.ToArray();
                            }
                        }
                        finally
                        {
                            // The same reflective release of the enumeration object as in
                            // GetHTMLElements. It is skipped when no enumerator was obtained.
                            if (enumerator != null)
                            {
                                Type tEnum = enumerator.GetType();
                                System.Reflection.FieldInfo fi = tEnum.GetField("m_pEnumVariantObj", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);

                                //Explicit cleanup code as per MSDN reference for IEnumVariant explained in Q329178.
                                if (fi != null)
                                {
                                    try
                                    {
                                        object objEnumVariant = fi.GetValue( enumerator );
                                        Marshal.ReleaseComObject( objEnumVariant );
                                    }
                                    catch 
                                    {
                                    }
                                }
                            }
                        }                        
                    }
                }
                catch (Exception )
                {
                }
            }
            return new object[0];
        }
             
        /// <summary>
        /// Same as GetElementsByName_Internal but calls getElementsByTagName. The tag is
        /// upper-cased with the current culture and trimmed, so " div " becomes "DIV".
        /// </summary>
        private static object[] GetElementsByTagName_Internal(object document, string tag)
        {
            if (!string.IsNullOrEmpty(tag) && document != null)
            {
                try
                {
                    tag = tag.ToUpper().Trim();
                    mshtml.IHTMLElementCollection collection = document.GetType().InvokeMember("getElementsByTagName", BindingFlags.InvokeMethod,
                        null, document, new object[] { tag }) as mshtml.IHTMLElementCollection;
                    if (collection != null)
                    {
                        System.Collections.IEnumerator enumerator = null;
                        try
                        {
                            enumerator = collection.GetType().InvokeMember("GetEnumerator", BindingFlags.InvokeMethod, null, collection, null) as System.Collections.IEnumerator;
                            if (enumerator != null)
                            {
                                List<object> objs = new List<object>();
                                while (enumerator.MoveNext())
                                {
                                    objs.Add(enumerator.Current);
                                }

                                return objs.ToArray();
                            }
                        }
                        finally
                        {
                            if (enumerator != null)
                            {
                                Type tEnum = enumerator.GetType();
                                System.Reflection.FieldInfo fi = tEnum.GetField("m_pEnumVariantObj", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);

                                //Explicit cleanup code as per MSDN reference for IEnumVariant explained in Q329178.
                                if (fi != null)
                                {
                                    try
                                    {
                                        object objEnumVariant = fi.GetValue(enumerator);
                                        Marshal.ReleaseComObject(objEnumVariant);
                                    }
                                    catch
                                    {
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception )
                {
                }
            }
            return new object[0];
        }

        /// <summary>
        /// Combines matches from the top document and each immediate frame document, top document
        /// first. A failing frame is skipped. The name is upper-cased here and trimmed in the
        /// internal call.
        /// </summary>
        public static object[] GetElementsByName(mshtml.IHTMLDocument2 rootDocument, string name)
        {
            if (rootDocument != null && !string.IsNullOrEmpty(name))
            {
                try
                {
                    name = name.ToUpper();
                    List<object> elements = new List<object>();
                    object[] htmlElements = GetElementsByName_Internal(rootDocument, name);
                    elements.AddRange(htmlElements);

                    object[] frames = GetFrames(rootDocument, true);
                    foreach (object frameDoc in frames )
                    {
                        try
                        {
                            htmlElements = GetElementsByName_Internal(frameDoc, name);
                            elements.AddRange(htmlElements);
                        }
                        catch (Exception )
                        {
                        }
                    }
                    return elements.ToArray();
                }
                catch (Exception )
                {
                }
            }
            return new object[0];
        }

        /// <summary>
        /// Same combination for getElementsByTagName. The tag is upper-cased here and trimmed in
        /// the internal call.
        /// </summary>
        public static object[] GetElementsByTagName(mshtml.IHTMLDocument2 rootDocument, string tag)
        {
            if (rootDocument != null && !string.IsNullOrEmpty(tag))
            {
                try
                {                    
                    tag = tag.ToUpper();
                    List<object> elements = new List<object>();
                    object[] htmlElements = GetElementsByTagName_Internal(rootDocument, tag);
                    elements.AddRange(htmlElements);

                    object[] frames = GetFrames(rootDocument, true);
                    foreach (object frameDoc in frames)
                    {
                        try
                        {
                            htmlElements = GetElementsByTagName_Internal(frameDoc, tag);
                            elements.AddRange(htmlElements);
                        }
                        catch (Exception )
                        {
                        }
                    }
                    return elements.ToArray();
                }
                catch (Exception )
                {
                }
            }
            return new object[0];
        }
        #endregion  

        /// <summary>
        /// Finds the innermost element at (x, y), given in the root document's client coordinates,
        /// descending through frames and iframes. With detectAnchorAsParent, an element whose
        /// direct parent is an anchor returns the anchor, such as an image inside a link. A null
        /// root or any exception gives null.
        /// </summary>
        public static object GetElementByPoint(mshtml.IHTMLDocument2 rootDocument, int x, int y, bool detectAnchorAsParent)
        {
            if (rootDocument != null)
            {
                try
                {
                    mshtml.IHTMLDocument2 d = null;
                    object e = rootDocument.elementFromPoint(x, y);
                    // Each frame hit switches to that frame's document and subtracts the frame's
                    // offset. Example: (400,300) over an iframe whose document lies at offset
                    // (50,60) becomes (350,240) inside it.
                    while (e != null && (e is mshtml.IHTMLIFrameElement || e is mshtml.IHTMLFrameElement))
                    {
                        // A frame whose document cannot be read ends the loop, and the frame
                        // element itself is returned.
                        d = GetFrameDocument(e) as mshtml.IHTMLDocument2;
                        if (d == null)
                            break;
                        // rootDocument is replaced by the frame document at the end of each pass.
                        // Nested frames are therefore offset relative to their immediate
                        // container, not to the top document.
                        System.Drawing.Rectangle rf = GetOffsetPosition(rootDocument, d);
                        x -= rf.Left;
                        y -= rf.Top;
                        e = d.elementFromPoint(x, y);
                        rootDocument = d;
                    }
                    if (e != null)
                    {                        
                        // Only the direct parent is checked. An element nested two levels inside
                        // an anchor is returned as is.
                        if ((detectAnchorAsParent))
                        {
                            object p = e.GetType().InvokeMember("parentElement", BindingFlags.GetProperty, null, e, null);                            
                            if (p is mshtml.IHTMLAnchorElement)
                                e = p;
                        }
                    }
                    return e;
                }
                catch (Exception )
                {
                }
            }
            return null;
        }
    }

}
