using System;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Windows.Forms;
// for ToolStrip

namespace Jalbeza.IEsplit
{
    /// <summary>
    /// ToolStrip that paints its background through the UxTheme parent-background call, so the
    /// toolbar shows the theme behind it.
    /// </summary>
    internal class MyCustomToolStrip : ToolStrip
    {
        // those variables and methods are only for the theming support
        internal IntPtr hThemeModule = IntPtr.Zero;
        internal DllIsThemeActive IsThemeActive = null;
        internal DllDrawThemeParentBackground DrawThemeParentBackground = null;

        // this method gets the function pointer of the unmanaged
        // (Windows) API function
        [DllImport("kernel32.dll", CharSet = CharSet.Ansi, ExactSpelling = true)]
        public static extern IntPtr GetProcAddress(IntPtr
        hModule, string lpProcName);
        // this method releases theming DLL
        [DllImport("kernel32.dll")]
        public static extern bool FreeLibrary(IntPtr hModule);
        // this method tries to load the theming DLL
        [DllImport("kernel32.dll")]
        public static extern IntPtr LoadLibrary(string lpFileName);

        // this is the RECT structure of the C++ world
        [StructLayout(LayoutKind.Sequential, Pack = 4)]
        [ComVisible(false)]
        public struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;

            public RECT(int left, int top, int right, int bottom)
            {
                Left = left;
                Top = top;
                Right = right;
                Bottom = bottom;
            }

            public RECT(Rectangle rect)
            {
                Left = rect.Left;
                Top = rect.Top;
                Right = rect.Right;
                Bottom = rect.Bottom;
            }

            /// <summary>
            /// The rectangle is built as (x, y, width, height) from the edges, so Right and Bottom
            /// are used as sizes. For RECT(0, 0, 100, 30) this gives 0,0,100×29.
            /// </summary>
            public Rectangle ToRectangle()
            {
                return new Rectangle(Left, Top, Right, Bottom - 1);
            }
        }

        // this is the delegate for the DrawThemeParentBackground
        // Windows API call
        internal delegate void DllDrawThemeParentBackground([In] IntPtr
          hWnd, [In] IntPtr hDC, [In] ref RECT rect);
        // this is the delegate for the IsThemeActive
        // Windows API call
        internal delegate bool DllIsThemeActive();

        /// <summary>
        /// Both UxTheme functions are looked up at run time. If the DLL does not load, hThemeModule
        /// stays zero and painting uses the base ToolStrip.
        /// </summary>
        public MyCustomToolStrip()
        {
            // the very first thing what we should do is to check that we are
            // not in the designer mode otherwise we might destroy the
            // designer or the stability of VS.NET
            if (!this.DesignMode)
            {
                // this function call is really
                // important for performance of drawing
                this.DoubleBuffered = true;
                // we don't check the OS version because
                // if the XP theme is not supported the
                // LoadLibrary will fail automatically
                // and do not load anything
                hThemeModule = LoadLibrary("UxTheme.dll");
                if (hThemeModule != IntPtr.Zero)
                {
                    // this part gets the delegates for the called
                    // Windows API methods
                    IntPtr ptr = GetProcAddress(hThemeModule, "IsThemeActive");
                    if (ptr != IntPtr.Zero)
                    {
                        IsThemeActive = (DllIsThemeActive)
                              Marshal.GetDelegateForFunctionPointer(ptr,
                              typeof(DllIsThemeActive));
                    }

                    ptr = GetProcAddress(hThemeModule,
                               "DrawThemeParentBackground");
                    if (ptr != IntPtr.Zero)
                    {
                        DrawThemeParentBackground =
                          (DllDrawThemeParentBackground)
                             Marshal.GetDelegateForFunctionPointer(ptr,
                               typeof(DllDrawThemeParentBackground));
                    }

                    // we should say it to our app that we can work
                    // well with XP themes
                    Application.EnableVisualStyles();
                    // Processes pending messages so the visual-styles switch takes effect before
                    // the first paint.
                    Application.DoEvents();
                }
            }
        }

        /// <summary>
        /// Frees the DLL only on explicit dispose. The handle is cleared so a second dispose never
        /// frees it again.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (hThemeModule != IntPtr.Zero)
                {
                    // it just decreases the ref-count
                    FreeLibrary(hThemeModule);
                    hThemeModule = IntPtr.Zero;
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The delegate is used without a null check, so if the DLL loaded but IsThemeActive could
        /// not be found, this call throws.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // if the theming DLL is loaded we will just paint
            // the control by ourselves
            if ((hThemeModule != IntPtr.Zero) && !this.DesignMode)
            {
                // check here that the Theming support is active
                if (IsThemeActive())
                {
                    // we have to define a variable
                    // which tells about our HDC
                    IntPtr hDC = IntPtr.Zero;
                    // this is the RECT that specify the area
                    // that we want to render
                    RECT rect =  new RECT(0,0,this.Width, this.Height);
                    // gets the Graphics objects HDC
                    hDC = e.Graphics.GetHdc();
                    if (hDC != IntPtr.Zero)
                    {
                        try
                        {
                            // this is the real part
                            // which do the window buffer painting
                            DrawThemeParentBackground(this.Handle, hDC, ref rect);
                        }
                        finally
                        {
                            // release it to avoid a memory leak
                            // after the rendering
                            e.Graphics.ReleaseHdc(hDC);
                        }
                    }

                    // Returns even when no HDC was obtained, so the base background is skipped
                    // whenever the theme is active.
                    return;
                }
            }

            base.OnPaintBackground(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // just do the usual paint
            base.OnPaint(e);

            // if the theming DLL is loaded we will just paint
            // the control by ourselves
            if ((hThemeModule != IntPtr.Zero) && !this.DesignMode)
            {
                // check here that the Theming support is active
                if (IsThemeActive())
                {
                    IntPtr hDC = IntPtr.Zero;
                    // Repaints only the bottom two pixel rows from the parent, over the
                    // ToolStrip's own border line. For a height of 30 the rectangle covers rows 28
                    // to 30.
                    RECT rect = new RECT(0, this.Height - 2, this.Width, this.Height);

                    hDC = e.Graphics.GetHdc();
                    if (hDC != IntPtr.Zero)
                    {
                        try
                        {
                            DrawThemeParentBackground(this.Handle, hDC, ref rect);
                        }
                        finally
                        {
                            e.Graphics.ReleaseHdc(hDC);
                        }
                    }
                }
            }
        }
    }
}
