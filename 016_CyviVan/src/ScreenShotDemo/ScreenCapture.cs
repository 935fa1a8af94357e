/*
 * Captures screen and window images through GDI. CaptureScreen measures the area from the origin
 * to the farthest right and bottom monitor edges, and CaptureScreenToImage copies each monitor
 * that overlaps that area into a white memory bitmap. CaptureWindow takes that full capture and
 * crops it to the window's screen rectangle, and the file and byte-array methods wrap these two
 * paths. The int-handle imports at class level serve CaptureScreenToImage, while the IntPtr
 * imports in the nested GDI32 and User32 classes serve the window methods.
 */
using System;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;


namespace ScreenShotDemo
{
	public class ScreenCapture
	{
       
        [DllImport("GDI32.DLL")]
        public static extern bool BitBlt(int hdcDest, // handle to destination DC
            int nXDest,  // x-coord of destination upper-left corner
            int nYDest,  // y-coord of destination upper-left corner
            int nWidth,  // width of destination rectangle
            int nHeight, // height of destination rectangle
            int hdcSrc,  // handle to source DC
            int nXSrc,   // x-coordinate of source upper-left corner
            int nYSrc,   // y-coordinate of source upper-left corner
            int dwRop  // raster operation code
            );

        [DllImport("gdi32.dll")]
        static extern int CreateDC(string lpszDriver, string lpszDevice, string lpszOutput, IntPtr lpInitData);

        [DllImport("GDI32.DLL")]
		public static extern int CreateCompatibleBitmap(int hdc, int nWidth, int nHeight);
		
        [DllImport("GDI32.DLL")]
        public static extern int CreateCompatibleDC(int hdc);

        [DllImport("GDI32.DLL")]
        public static extern bool DeleteDC(int hdc);

        [DllImport("GDI32.DLL")]
        public static extern bool DeleteObject(int hObject);

        [DllImport("GDI32.DLL")]
		public static extern int GetDeviceCaps(
			int hdc, // handle to DC
			int nIndex // index of capability
            );

        [DllImport("GDI32.DLL")]
		public static extern int SelectObject(int hdc, int hgdiobj);
		
        [DllImport("User32.dll")]
		public static extern int GetDesktopWindow();

		[DllImport("User32.dll")]
		public static extern int GetWindowDC(int hWnd);

		[DllImport("User32.dll")]
		public static extern int ReleaseDC(int hWnd, int hDC);

        public Image CaptureWindow(IntPtr handle)
        {
            return CaptureWindowFromFromScreenshot(handle);
        }


        /// <summary>
        /// Captures the whole screen, reads the window rectangle in screen coordinates and crops to
        /// it, disposing the full image and returning only the crop. The crop relies on screen
        /// point (0,0) being pixel (0,0) of the capture, which CaptureScreen provides.
        /// </summary>
        public Image CaptureWindowFromFromScreenshot(IntPtr handle)
        {
            Image image = CaptureScreen();
            IntPtr hdcSrc = User32.GetWindowDC(handle);
            User32.ReleaseDC(handle, hdcSrc);
            User32.RECT windowRect = new User32.RECT();
            User32.GetWindowRect(handle, ref windowRect);
            int width = windowRect.right - windowRect.left;
            int height = windowRect.bottom - windowRect.top;


            Image result = cropImage(image, new Rectangle(windowRect.left, 
                windowRect.top, width, height));
            image.Dispose();
            return result;
        }

        /// <summary>
        /// Clips cropArea to the image before cloning. A negative left shrinks the width: x -100
        /// with width 500 becomes x 0 with width 400. On a 1920-wide image, x 1800 with width 300
        /// becomes width 120. An area wholly outside the image leaves a width or height of zero or
        /// less, and Clone throws.
        /// </summary>
        private static Image cropImage(Image img, Rectangle cropArea) {
            int iw = img.Width;
            int ih = img.Height;
            int x = cropArea.Left;
            int y = cropArea.Top;
            int w = cropArea.Width;
            int h = cropArea.Height;

            if (x < 0) {
                w += x;
                x = 0;
            }
            if (y < 0) {
                h += y;
                y = 0;
            }
            if (x + w > iw) w = iw - x;
            if (y + h > ih) h = ih - y;

            // Clones from a Bitmap copy of img; the copy is disposed and only the clone is
            // returned.
            Bitmap bmp = new Bitmap(img);
            Bitmap result = bmp.Clone(new Rectangle(x, y, w, h), bmp.PixelFormat);
            bmp.Dispose();
            return result;
        }

        /// <summary>
        /// The box starts at the origin and reaches the largest right and bottom edges: two 1920 by
        /// 1080 monitors at x 0 and x 1920 give 3840 by 1080. Monitors at negative coordinates add
        /// only their part beyond zero.
        /// </summary>
        public Image CaptureScreen()
        {
            int captureWidth = 0;
            int captureHeight = 0;

            // get bounding box for all screens for best quality
            Screen[] screens = Screen.AllScreens;
            int numScreens = screens.Length;
            for (int i = 0; i < numScreens; i++) {
                if (captureWidth < screens[i].Bounds.X + screens[i].Bounds.Width)
                    captureWidth = screens[i].Bounds.X + screens[i].Bounds.Width;
                if (captureHeight < screens[i].Bounds.Y + screens[i].Bounds.Height)
                    captureHeight = screens[i].Bounds.Y + screens[i].Bounds.Height;
            }
            return CaptureScreenToImage(0, 0, captureWidth, captureHeight);
        }


        // snatched from the web: original code doesn't honor all the passed in parameters.
        public static Image CaptureScreenToImage(int x, int y, int wid, int hei)
        {
            // The memory DC and bitmap are made compatible with the display DC, and selecting the
            // bitmap into the memory DC makes every BitBlt below draw into it.
            int desktopDC = CreateDC("DISPLAY", null, null, IntPtr.Zero);
            int memoryDC = CreateCompatibleDC(desktopDC);
            int bitmap = CreateCompatibleBitmap(desktopDC, wid, hei);
            SelectObject(memoryDC, bitmap);


            //now fill that memory bitmap with white

            Bitmap mb = new Bitmap(wid, hei);
            Image screenPixel = mb;

            Graphics gm1 = Graphics.FromImage(screenPixel);
            IntPtr dc1 = gm1.GetHdc();

            // Whiteness ignores the source DC, so the temporary managed bitmap only supplies a
            // handle. Areas no monitor covers stay white.
            bool sss = BitBlt(memoryDC, 0, 0, wid, hei, (int)dc1, 0, 0, (int)CopyPixelOperation.Whiteness);
            gm1.Dispose();
            screenPixel.Dispose();
            mb.Dispose();

            // Now add any other screens
            Screen[] screens = Screen.AllScreens;
            for (int i = 0; i < screens.Length; i++) {
                // Tests whether this monitor overlaps the requested rectangle; edges that only
                // touch count as overlap and lead to a zero-size copy.
                if (screens[i].Bounds.X <= x + wid && screens[i].Bounds.X + screens[i].Bounds.Width >= x &&
                    screens[i].Bounds.Y <= y + hei && screens[i].Bounds.Y + screens[i].Bounds.Height >= y) {
                    // Clips the monitor to the rectangle, then copies from screen coordinates to
                    // offsets relative to x and y. With x 0 and a monitor spanning 1920 to 3840,
                    // from_x is 1920 and 1920 columns land at offset 1920. CaptureBlt also copies
                    // layered windows.
                    int from_x = x < screens[i].Bounds.X ? screens[i].Bounds.X : x;
                    int to_x = (x + wid > screens[i].Bounds.X + screens[i].Bounds.Width) ?
                        screens[i].Bounds.X + screens[i].Bounds.Width : x + wid;
                    int from_y = y < screens[i].Bounds.Y ? screens[i].Bounds.Y : y;
                    int to_y = (y + hei > screens[i].Bounds.Y + screens[i].Bounds.Height) ?
                        screens[i].Bounds.Y + screens[i].Bounds.Height : y + hei;

                    bool et = BitBlt(memoryDC, from_x - x, from_y - y, to_x - from_x, to_y - from_y, desktopDC,
                        from_x, from_y, (int)(CopyPixelOperation.SourceCopy | CopyPixelOperation.CaptureBlt));
                }
            }

            // The GDI handles are freed only after FromHbitmap has built the returned Image.
            Image returnImage = Image.FromHbitmap(new IntPtr(bitmap));
            DeleteDC(desktopDC);
            DeleteDC(memoryDC);
            DeleteObject(bitmap);


            return returnImage;
        }

        /// <summary>
        /// Copies straight from the window's own DC at the window's size. It restores the memory
        /// DC's previous object before deleting that DC, and releases the window DC before turning
        /// the bitmap into an Image.
        /// </summary>
        private Image CaptureWindowOldNotWorkingInAero(IntPtr handle) {

            // get te hDC of the target window
            IntPtr hdcSrc = User32.GetWindowDC( handle );
            // get the size
            User32.RECT windowRect = new User32.RECT();
            User32.GetWindowRect(handle, ref windowRect);
            int width = windowRect.right - windowRect.left;
            int height = windowRect.bottom - windowRect.top;
            // create a device context we can copy to
            IntPtr hdcDest = GDI32.CreateCompatibleDC(hdcSrc);
            // create a bitmap we can copy it to
            IntPtr hBitmap = GDI32.CreateCompatibleBitmap(hdcSrc, width, height);
            // select the bitmap object
            IntPtr hOld = GDI32.SelectObject(hdcDest, hBitmap);
            // bitblt over
            GDI32.BitBlt(hdcDest, 0, 0, width, height, hdcSrc, 0, 0, GDI32.SRCCOPY | GDI32.CAPTUREBLT);
            // restore selection
            GDI32.SelectObject(hdcDest, hOld);
            // clean up 
            GDI32.DeleteDC(hdcDest);
            User32.ReleaseDC(handle, hdcSrc);
            // get a .NET image object for it
            Image img = Image.FromHbitmap(hBitmap);
            // free up the Bitmap object
            GDI32.DeleteObject(hBitmap);
            return img;
        }

        /// <summary>
        /// Saves a window capture to filename in the given format.
        /// </summary>
        public void CaptureWindowToFile(IntPtr handle, string filename, ImageFormat format) {
            Image img = CaptureWindow(handle);
            img.Save(filename, format);
        }

        /// <summary>
        /// Returns the encoded window image, or null if capture or encoding throws. ToArray still
        /// returns the buffer after the stream is closed.
        /// </summary>
        public byte[] CaptureWindowToBytes(IntPtr handle, ImageFormat format) {
            try {
                Image img = CaptureWindow(handle);
                using (MemoryStream sirializationStream = new MemoryStream()) {
                    img.Save(sirializationStream, format);
                    sirializationStream.Close();
                    return sirializationStream.ToArray();
                }
            }
            catch (Exception) { } //doing something in the background
            return null;
        }

        public void CaptureScreenToFile(string filename, ImageFormat format)
        {
            Image img = CaptureScreen();
            img.Save(filename, format);
        }


        #region Api-Defintions

        /// <summary>
        /// Imports taking IntPtr handles. SRCCOPY and CAPTUREBLT are the Win32 raster-operation
        /// codes combined in the window copy.
        /// </summary>
        private class GDI32 {
            public const int SRCCOPY = 0x00CC0020; 
            public const int CAPTUREBLT = 0x40000000;

            [DllImport("gdi32.dll")]
            public static extern bool BitBlt(IntPtr hObject, int nXDest, int nYDest,
                int nWidth, int nHeight, IntPtr hObjectSource,
                int nXSrc, int nYSrc, int dwRop);
            [DllImport("gdi32.dll")]
            public static extern IntPtr CreateCompatibleBitmap(IntPtr hDC, int nWidth,
                int nHeight);
            [DllImport("gdi32.dll")]
            public static extern IntPtr CreateCompatibleDC(IntPtr hDC);
            [DllImport("gdi32.dll")]
            public static extern bool DeleteDC(IntPtr hDC);
            [DllImport("gdi32.dll")]
            public static extern bool DeleteObject(IntPtr hObject);
            [DllImport("gdi32.dll")]
            public static extern IntPtr SelectObject(IntPtr hDC, IntPtr hObject);
        }

        private class User32 {
            /// <summary>
            /// Field order matches the Win32 RECT. Right and bottom lie one past the edge, so width
            /// is right minus left.
            /// </summary>
            [StructLayout(LayoutKind.Sequential)]
            public struct RECT
            {
                public int left;
                public int top;
                public int right;
                public int bottom;
            }

            [DllImport("user32.dll")]
            public static extern IntPtr GetDesktopWindow();
            [DllImport("user32.dll")]
            public static extern IntPtr GetWindowDC(IntPtr hWnd);
            [DllImport("user32.dll")]
            public static extern IntPtr ReleaseDC(IntPtr hWnd, IntPtr hDC);
            [DllImport("user32.dll")]
            public static extern IntPtr GetWindowRect(IntPtr hWnd, ref RECT rect);
        }

        #endregion
    }
}
