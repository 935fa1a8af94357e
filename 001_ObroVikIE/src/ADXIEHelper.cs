namespace ObroVik.IE
{

#region Using directives

using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Runtime.InteropServices.ComTypes;
using mshtml;

#endregion

/// <summary>
/// This class contains a set of static methods designed to manipulate windows, 
/// the OLE objects (like the HTML document), the Internet cache and cookies.
/// </summary>
[System.Runtime.InteropServices.ComVisible(false)]
public class ADXIEHelper
{

		/// <summary>
		/// Retrieves an array containing the child windows that belong to the specified parent window.
		/// </summary>
		/// <param name="parent">A handle to the parent window whose child windows are to be retrieved.</param>
		/// <param name="visibleOnly">True if visible windows only should be returned; otherwise False.</param>
		/// <param name="recursive">True if the entire hierarchy of child windows and their descendants are to be enumerated; otherwise False.</param>
		/// <returns>The array containing child windows</returns>
        public static IntPtr[] GetChildWindows(IntPtr parent, bool visibleOnly, bool recursive)
        {
            // recursive selects between the two Globals enumerators. visibleOnly is passed through
            // unchanged to both.
            if (recursive)
                return Globals.GetChildren(parent, visibleOnly);
            else
                return Globals.GetSubWindows(parent, visibleOnly);
        }

		/// <summary>
		/// Closes the specfied window or sends it the WM_DESTROY window message.
		/// </summary>
		/// <param name="windowHandle">A handle to the window you want to close.</param>
		/// <param name="postMessage">True- the method sends the window the WM_DESTROY message and returns without waiting for the window message result; False- this method sends the WM_DESTROY message and waits for the window message result</param>
		public static void CloseWindow(IntPtr windowHandle, bool postMessage)
        {
            Globals.CloseWindow(windowHandle, postMessage);
        }

		/// <summary>
		/// Returns a handle of the currently active modal dialog window that belongs to the current application.
		/// </summary>
		/// <returns>If successful - the handle of the window. If there is no modal dialog window called - 0</returns>
        public static IntPtr GetActiveDialogWindow()
        {
            return Globals.GetActiveDialog();
        }

		/// <summary>
		/// Retrieves the window's class name.
		/// </summary>
		/// <param name="windowHandle"> A handle to the window whose class name has to be retrieved.</param>
		/// <returns>The window's class name</returns>
        public static string GetWindowClassName(IntPtr windowHandle)
        {
            return Globals.GetWindowClassName(windowHandle);
        }

		/// <summary>
		/// Retrieves a position of the specified frame relative the root document.
		/// </summary>
		/// <param name="rootDoc">The main (root) HTML document that contains the specifed frame.</param>
		/// <param name="frameDoc">The frame document for which position info is to be retrieved.</param>
		/// <returns>A frame position relative the root document.</returns>
        public static Rectangle GetFrameDocumentPosition(object rootDoc, object frameDoc)
        {
            // An argument that does not implement IHTMLDocument2 reaches Globals as null.
            return Globals.GetOffsetPosition(rootDoc as IHTMLDocument2, frameDoc as IHTMLDocument2);
        }

		/// <summary>
		/// Returns the handle of the HTML document object server window.
		/// </summary>
		/// <param name="parentWindow">The parent window of an HTML document.</param>
		/// <returns>The handle of the HTML document object server window.</returns>
        public static IntPtr GetIEServerWindow(IntPtr parentWindow)
        {
            return Globals.GetIEServerHandle(parentWindow);
        }

		/// <summary>
		/// Retrieves the IE server window's object model (the DOM object).
		/// </summary>
		/// <param name="ieServerWindow">The handle of IE server window to retrieve the object model for.</param>
		/// <returns>An IE document (mshtml.IHTMLDocument object)</returns>
        public static Object GetHTMLDocumentFromWindow(IntPtr ieServerWindow)
        {
            return Globals.GetHTMLDocFromHandle(ieServerWindow);
        }

		/// <summary>
		/// Retrieves the element's frame document.
		/// </summary>
		/// <param name="frameElement">An HTML element that represents a frame.</param>
		/// <returns>The frame document (mshtml.IHTMLDocument2).</returns>
        public static Object GetFrameDocument(Object frameElement)
        {
            return Globals.GetFrameDocument(frameElement);
        }

		/// <summary>
		/// Retrieves the frame document form the HTML window that correspond to this frame document.
		/// </summary>
		/// <param name="frameWindow">An HTML window (mshtml.IHTMLWindow2) that corresponds to a frame object.</param>
		/// <returns>The frame document (mshtml.IHTMLDocument2).</returns>
        public static Object GetFrameDocumentFromHTMLWindow(Object frameWindow)
        {
            return Globals.GetFrameDocumentFromWindow(frameWindow);
        }

		/// <summary>
		/// Returns all frames of the HTML document.
		/// </summary>
		/// <param name="rootDocument">The HTML document for which frames are to be returned. (mshtml.IHTMLDocument2)</param>
		/// <returns>An array of mshtml.IHTMLDocument2 interfaces.</returns>
        public static Object[] GetFrames(Object rootDocument)
        {
            // This differs from GetHTMLDocuments only in the flag passed to Globals.GetFrames.
            return Globals.GetFrames(rootDocument as IHTMLDocument2, false);
        }

		/// <summary>
		/// Retrieves the HTML window object's owner Web browser.
		/// </summary>
		/// <param name="htmlWindow">An HTML window of the frame or the HTML document (mshtml.IHTMLWindow2)</param>
		/// <returns>The owner Web browser.</returns>
        public static Object GetWebBrowserFromHTMLWindow(Object htmlWindow)
        {
            return Globals.HTMLWindowToWebBrowser(htmlWindow as IHTMLWindow2);
        }

		/// <summary>
		/// Returns an array containing all nested frame documents.
		/// </summary>
		/// <param name="rootDocument">The HTML document for which frame documents are to be returned. (mshtml.IHTMLDocument2)</param>
		/// <returns>An array of mshtml.IHTMLDocument2 interfaces.</returns>
        public static Object[] GetHTMLDocuments(Object rootDocument)
        {
            return Globals.GetFrames(rootDocument as IHTMLDocument2, true);
        }

		/// <summary>
		/// Retrieves the document position relatiove the root document.
		/// </summary>
		/// <param name="document">The HTML document (mshtml.IHTMLDocument2) for which position info is to be returned.</param>
		/// <returns>Document position relative the root document.</returns>
        public static Rectangle GetHTMLDocumentPosition(Object document)
        {
            return Globals.GetHTMLDocumentPosition(document as IHTMLDocument2);
        }

		/// <summary>
		/// Retrieves the HTML element position relative to the root document in which these elements is located.
		/// </summary>
		/// <param name="element">The HTML element for which position info is to be returned. (mshtml.IHTMLElement)</param>
		/// <returns>HTML element position.</returns>
        public static Rectangle GetHTMLElementPosition(Object element)
        {
            return Globals.GetHTMLElementPosition(element as IHTMLElement);
        }

		/// <summary>
		/// Returns an array containing HTML elements located in the specified HTML document.
		/// </summary>
		/// <param name="document">The HTML document (mshtml.IHTMLDocument2) for which elements are to be returned.</param>
		/// <param name="recursive">True if an entire hierarchy of HTML elements is to be returned; otherwise False.</param>
		/// <returns>An array of mshtml.IHTMLElement interfaces.</returns>
        public static Object[] GetHTMLElements(Object document, bool recursive)
        {
            if (recursive)
                return Globals.GetAllHTMLElements(document as IHTMLDocument2);
            else
                return Globals.GetHTMLElements(document as IHTMLDocument2);
        }

		/// <summary>
		/// Returns an HTML element object from the specified HTML document that has a specified identifier.
		/// </summary>
		/// <param name="rootDocument">The HTML document (mshtml.IHTMLDocument2) to be searched for the element.</param>
		/// <param name="id">The identifier of the element to be found.</param>
		/// <returns>An mshtml.IHTMLElement interface</returns>
        public static Object GetHTMLElementByID(Object rootDocument, string id)
        {
            return Globals.GetElementByID(rootDocument as IHTMLDocument2, id);
        }

		/// <summary>
		/// Returns an array of objects where each object is an HTML element of an HTML document and its name attribute is the same as the specified string.
		/// </summary>
		/// <param name="rootDocument">The HTML document (mshtml.IHTMLDocument2) to be searched for elements.</param>
		/// <param name="name">A string used to match the name attribute of the element.</param>
		/// <returns>An mshtml.IHTMLElement interface</returns>
        public static Object[] GetHTMLElementsByName(Object rootDocument, string name)
        {
            return Globals.GetElementsByName(rootDocument as IHTMLDocument2, name);
        }

		/// <summary>
		/// Gets an array of objects where each object is an HTML element of an HTML document and a tag name that matches the specified string.
		/// </summary>
		/// <param name="rootDocument">The HTML document (mshtml.IHTMLDocument2) to be searched for elements.</param>
		/// <param name="tag">The HTML tag name (for example, "table" or "body").</param>
		/// <returns>An mshtml.IHTMLElement interface</returns>
        public static Object[] GetHTMLElementsByTagName(Object rootDocument, string tag)
        {
            return Globals.GetElementsByTagName(rootDocument as IHTMLDocument2, tag);
        }

		/// <summary>
		/// Retrieves an object whose owner document covers the specfied x-axis and y-axis coordinates.
		/// </summary>
		/// <param name="rootDocument">The HTML document (mshtml.IHTMLDocument2) to be searched for an object.</param>
		/// <param name="x">The specified x-axis coordinate.</param>
		/// <param name="y">The specified y-axis coordinate.</param>
		/// <returns>The HTML element at the specified point.</returns>
        public static Object GetHTMLElementByPoint(Object rootDocument, int x, int y)
        {
            return Globals.GetElementByPoint(rootDocument as IHTMLDocument2, x, y, true);
        }

		/// <summary>
		/// Returns the HTML content of the HTML document as a string.
		/// </summary>
		/// <param name="document">The HTML document (mshtml.IHTMLDocument) to return HTML content for.</param>
		/// <returns>The HTML content for the HTML document.</returns>
        public static string GetHTMLFromDocument(Object document)
        {
            // A document without IHTMLDocument or IPersistStreamInit yields null.
            if (document is IHTMLDocument)
            {
                IPersistStreamInit persistStreamInit = document as IPersistStreamInit;
                if (persistStreamInit == null)
                    return null;

                // The document is saved into a managed MemoryStream through a COM IStream wrapper,
                // so no temporary file is needed.
                System.IO.MemoryStream ms = new System.IO.MemoryStream();
                IStream stream = new ComStreamFromDataStream(ms);
                // false leaves the document's dirty flag unchanged.
                persistStreamInit.Save(stream, false);
                System.IO.StreamReader sr = new System.IO.StreamReader(ms);
                // Save leaves the stream positioned at its end, so without rewinding ReadToEnd
                // would return an empty string.
                ms.Position = 0;
                return sr.ReadToEnd();
            }
            return null;
        }

		/// <summary>
		/// Represents an entry in the Internet cache.
		/// </summary>
		[System.Runtime.InteropServices.ComVisible(false)]
		public class ADXIECacheEntry : IDisposable
		{
            /// <summary>
            /// This is the capacity of the buffer that receives the local file path from
            /// CreateUrlCacheEntry.
            /// </summary>
            internal const int MAX_PATH = 260;

            /// <summary>
            /// These are the Win32 error codes that CheckLastError and the enumeration code compare
            /// against.
            /// </summary>
            internal const int ERROR_SUCCESS = 0;
            internal const int ERROR_FILE_NOT_FOUND = 2;
            internal const int ERROR_ACCESS_DENIED = 5;
            internal const int ERROR_INSUFFICIENT_BUFFER = 122;
            internal const int ERROR_NO_MORE_ITEMS = 259;

            /// <summary>
            /// SetLastError is true so that Marshal.GetLastWin32Error reports the error from these
            /// calls. CharSet.Unicode binds the wide-character entry points.
            /// </summary>
            [DllImport("wininet.dll", SetLastError = true, CharSet = CharSet.Unicode)]
            internal static extern bool CommitUrlCacheEntry(
                [In] string urlName,
                [In] string localFileName,
                [In] FILETIME expireTime,
                [In] FILETIME lastModifiedTime,
                [In] ADXIECacheEntryType EntryType,
                [In] string headerInfo,
                [In] int headerSizeTChars,
                [In] string fileExtension,
                [In] string originalUrl);

            [DllImport("wininet.dll", SetLastError = true, CharSet = CharSet.Unicode)]
            internal static extern bool CreateUrlCacheEntry(
                [In] string urlName,
                [In] int expectedFileSize,
                [In] string fileExtension,
                [Out]StringBuilder fileName,
                [In] int dwReserved);

           [DllImport("wininet.dll", SetLastError = true, CharSet = CharSet.Unicode)]
            internal static extern bool DeleteUrlCacheEntry([In] string urlName);

            [DllImport("wininet.dll", SetLastError = true, CharSet = CharSet.Unicode)]
            internal static extern bool GetUrlCacheEntryInfo(
                [In] string urlName,
                [In] IntPtr entryPtr,
                [In, Out] ref int bufferSz);

            [DllImport("wininet.dll", SetLastError = true, CharSet = CharSet.Unicode)]
            internal static extern bool SetUrlCacheEntryInfo(
                [In] string lpszUrlName,
                [In] IntPtr entryPtr,
                [In] Entry_FC fieldControl);

            [DllImport("wininet.dll", SetLastError = true, CharSet = CharSet.Unicode)]
            internal static extern bool UnlockUrlCacheEntryFile(
                [In] string urlName,
                [In] int dwReserved);

            [DllImport("wininet.dll", SetLastError = true, CharSet = CharSet.Unicode)]
            internal static extern bool RetrieveUrlCacheEntryFile(
                [In] string urlName,
                [In] IntPtr entryPtr,
                [In, Out] ref int entryBufSize,
                [In] int dwReserved);

            [DllImport("wininet.dll", SetLastError = true, CharSet = CharSet.Unicode)]
            internal static extern IntPtr RetrieveUrlCacheEntryStream(
                [In] string urlName,
                [In] IntPtr entryPtr,
                [In, Out] ref uint entryBufSize,
                [In] int fRandomRead,
                [In] int dwReserved);

            [DllImport("wininet.dll", SetLastError = true, CharSet = CharSet.Unicode)]
            internal static extern int UnlockUrlCacheEntryStream(
                [In] IntPtr hUrlCacheStream,
                [In] uint dwReserved);

            [DllImport("wininet.dll", SetLastError = true, CharSet = CharSet.Unicode)]
            internal static extern int ReadUrlCacheEntryStream(
                [In] IntPtr hUrlCacheStream,
                [In] uint dwLocation,
                [In] IntPtr lpBuffer,
                [In, Out] ref uint lpdwLen,
                [In] uint dwReserved);

            [DllImport("wininet.dll", SetLastError = true, CharSet = CharSet.Unicode)]
            internal static extern int FindCloseUrlCache(
                [In] IntPtr hEnumHandle);

            [DllImport("wininet.dll", SetLastError = true, CharSet = CharSet.Unicode)]
            internal static extern IntPtr FindFirstUrlCacheEntry(
                [In] string lpszUrlSearchPattern,
                [In, Out] IntPtr lpFirstCacheEntryInfo,
                [In, Out] ref uint lpdwFirstCacheEntryInfoBufferSize);

            [DllImport("wininet.dll", SetLastError = true, CharSet = CharSet.Unicode)]
            internal static extern int FindNextUrlCacheEntry(
                [In] IntPtr hEnumHandle,
                [In, Out] IntPtr lpNextCacheEntryInfo,
                [In, Out] ref uint lpdwNextCacheEntryInfoBufferSize);

            /// <summary>
            /// This is the managed image of the WinINet cache entry info block, so the field order
            /// and types must match it exactly. The header is kept as a raw pointer plus a
            /// character count so that it can be read and written by length.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
            internal class EntryBuffer
            {
                public const int DefaultBufferSize = 2048;

                public int StructSize;
                [MarshalAs(UnmanagedType.LPWStr)]
                public string SourceUrlName;
                [MarshalAs(UnmanagedType.LPWStr)]
                public string FileName;
                public ADXIECacheEntryType EntryType;
                public int UseCount;
                public int HitRate;
                public int SizeLow;
                public int SizeHigh;
                public FILETIME LastModifiedTime;
                public FILETIME ExpireTime;
                public FILETIME LastAccessTime;
                public FILETIME LastSyncTime;
                public IntPtr HeaderInfoPtr;
                public int HeaderInfoChars;
                [MarshalAs(UnmanagedType.LPWStr)]
                public string Extension;
                public int ExemptDelta;

                public EntryBuffer()
                {
                    // StructSize holds the marshalled size of this class. SaveInfo allocates
                    // exactly this many bytes.
                    StructSize = Marshal.SizeOf(typeof(EntryBuffer));
                }
            }

            /// <summary>
            /// A 64-bit time value split into two 32-bit halves, low half first, as the native code
            /// expects. Zero in both halves means no time is set.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
            internal struct FILETIME
            {
                public static readonly FILETIME Zero = new FILETIME(0);

                public uint Low;
                public uint High;

                public FILETIME(long time)
                {
                    // The cast keeps only the low 32 bits and the shift supplies the high 32 bits,
                    // so ToLong rebuilds the same value. For example, 0x0000000100000002 gives Low
                    // = 2 and High = 1.
                    Low = (uint)time;
                    High = (uint)(time >> 32);
                }

                public long ToLong()
                {
                    // High is widened to long before the shift. A uint shifted by 32 would have
                    // its count masked to 0 and lose the high half. Low is zero-extended, so no
                    // sign bits leak into the result. For example, High = 1 and Low = 2 give
                    // 0x0000000100000002.
                    return (((long)High) << 32) | Low;
                }

                public bool IsNull
                {
                    get { return Low == 0 && High == 0; }
                }
            }

            /// <summary>
            /// These values are flags, but NormalEntry (0x41) and StickyEntry (0x44) share bit
            /// 0x40, since 0x41 &amp; 0x44 = 0x40. Testing for either one must therefore compare
            /// all of its bits.
            /// </summary>
            [Flags]
            public enum ADXIECacheEntryType
            {
                Edited = 0x00000008,
                TrackOffline = 0x00000010,
                TrackOnline = 0x00000020,
                NormalEntry = 0x00000041,
                StickyEntry = 0x00000044,
                Sparse = unchecked((int)0x00010000),
                Cookie = unchecked((int)0x00100000),
                UrlHistory = unchecked((int)0x00200000)
            }

            /// <summary>
            /// These field-control bits tell SetUrlCacheEntryInfo which members of the passed
            /// buffer to apply.
            /// </summary>
            [Flags]
            internal enum Entry_FC
            {
                None = 0x00000000,
                Attribute = 0x00000004,
                Hitrate = 0x00000010,
                Modtime = 0x00000040,
                Exptime = 0x00000080,
                Acctime = 0x00000100,
                Synctime = 0x00000200,
                Headerinfo = 0x00000400,
                ExemptDelta = 0x00000800
            }

            bool disposed = false;

            public string SourceUrlName;
            public string FileName;
            public ADXIECacheEntryType EntryType;
            public int UseCount;
            public int HitRate;
            public int SizeLow;
            public int SizeHigh;
            public DateTime LastModifiedTime;
            public DateTime ExpireTime;
            public DateTime LastAccessTime;
            public DateTime LastSyncTime;
            public string HeaderInfo;
            public string Extension;
            public int ExemptDelta;

            internal ADXIECacheEntry()
            {
            }

            /// <summary>
            /// Dispose only sets the flag and suppresses finalization. Every native buffer is freed
            /// inside the method that allocated it.
            /// </summary>
            ~ADXIECacheEntry()
            {
                Dispose();
            }

            public void Dispose()
            {
                if (!disposed)
                {
                    disposed = true;
                }
                GC.SuppressFinalize(this);
            }

            /// <summary>
            /// DateTime values before the earliest FILETIME instant, such as default(DateTime),
            /// throw ArgumentOutOfRangeException. Those values are mapped to 0, which gives a zero
            /// FILETIME.
            /// </summary>
            private long ToFileTimeUtc(DateTime dateTime)
            {
                try
                {
                    return dateTime.ToFileTimeUtc();
                }
                catch (ArgumentOutOfRangeException)
                {
                }
                return 0;
            }

            private void ThrowAccessDenied(string url)
            {
                throw new ApplicationException("Access denied: " + url);
            }

            private void ThrowInsufficientBuffer(string url)
            {
                throw new ApplicationException("Insufficient buffer: " + url);
            }

            private void ThrowFileNotFound(string url)
            {
                throw new ApplicationException("File not found: " + url);
            }

            /// <summary>
            /// This maps the last Win32 error to an ApplicationException, and ERROR_SUCCESS throws
            /// nothing. It must be called straight after the native call, before anything else can
            /// overwrite the last error.
            /// </summary>
            private void CheckLastError(string url, bool ignoreInsufficientBuffer)
            {
                int lastError = Marshal.GetLastWin32Error();
                if (lastError == ERROR_INSUFFICIENT_BUFFER)
                {
                    // Size-probe callers pass true because an insufficient-buffer error is the
                    // expected result of a probe.
                    if (!ignoreInsufficientBuffer)
                    {
                        ThrowInsufficientBuffer(url);
                    }
                }
                else if (lastError == ERROR_FILE_NOT_FOUND)
                {
                    ThrowFileNotFound(url);
                }
                else if (lastError == ERROR_ACCESS_DENIED)
                {
                    ThrowAccessDenied(url);
                }
                else if (lastError != ERROR_SUCCESS)
                {
                    throw new ApplicationException("Unexpected error, code=" + lastError.ToString());
                }
            }

            public string ReadContent()
            {
                uint bufSize = 0;
                IntPtr ptrEntry = IntPtr.Zero;
                IntPtr streamHandle = IntPtr.Zero;
                EntryBuffer entryBuf = new EntryBuffer();
                // This is a size probe with an empty buffer. It fails with
                // ERROR_INSUFFICIENT_BUFFER and writes the needed size into bufSize, which
                // CheckLastError is told to let through.
                RetrieveUrlCacheEntryStream(this.SourceUrlName, ptrEntry, ref bufSize, 0, 0);
                CheckLastError(this.SourceUrlName, true);
                try
                {
                    ptrEntry = Marshal.AllocHGlobal((int)bufSize);
                    // The second call, with a buffer of the probed size, returns the stream handle
                    // and fills in the entry info.
                    streamHandle = RetrieveUrlCacheEntryStream(this.SourceUrlName, ptrEntry, ref bufSize, 0, 0);
                    CheckLastError(this.SourceUrlName, true);

                    // The entry info is copied out only to learn SizeLow, the number of bytes to
                    // read from the stream.
                    entryBuf = (EntryBuffer)Marshal.PtrToStructure(ptrEntry, typeof(EntryBuffer));
                    uint cb = (uint)entryBuf.SizeLow;

                    IntPtr ptrBuffer = Marshal.AllocHGlobal((int)cb);

                    try
                    {
                        // The read starts at offset 0. cb goes in as the buffer size and comes
                        // back as the number of bytes read.
                        ReadUrlCacheEntryStream(streamHandle, 0, ptrBuffer, ref cb, 0);
                        CheckLastError(this.SourceUrlName, false);
                        return Marshal.PtrToStringAnsi(ptrBuffer, (int)cb);
                    }
                    finally
                    {
                        if (ptrBuffer != IntPtr.Zero)
                        {
                            try
                            {
                                Marshal.FreeHGlobal(ptrBuffer);
                            }
                            catch
                            {
                            }
                        }
                    }
                }
                finally
                {
                    if (ptrEntry != IntPtr.Zero)
                    {
                        try
                        {
                            Marshal.FreeHGlobal(ptrEntry);
                        }
                        catch
                        {
                        }
                    }
                    // The stream handle is unlocked in the outer finally block, so the entry is
                    // released whether the read succeeds or throws.
                    if (streamHandle != IntPtr.Zero)
                    {
                        uint reserved = 0;
                        UnlockUrlCacheEntryStream(streamHandle, reserved);
                    }
                }
            }

            public byte[] ReadFile()
            {
                // An entry without a local file name cannot be read, so this throws before any
                // native call is made.
                if (String.IsNullOrEmpty(this.FileName))
                {
                    throw new InvalidOperationException();
                }

                int size = 0;
                // The first call passes no buffer in order to learn the required size, and the
                // expected insufficient-buffer error is let through.
                if (!RetrieveUrlCacheEntryFile(this.SourceUrlName, IntPtr.Zero, ref size, 0))
                {
                    CheckLastError(this.SourceUrlName, true);

                    IntPtr buffer = Marshal.AllocHGlobal(size);
                    try
                    {
                        // This call locks the entry's file. The info buffer is freed right away
                        // because only the lock is needed; the content is read from FileName.
                        if (!RetrieveUrlCacheEntryFile(this.SourceUrlName, buffer, ref size, 0))
                        {
                            Marshal.ThrowExceptionForHR(Marshal.GetHRForLastWin32Error());
                        }
                    }
                    finally
                    {
                        Marshal.FreeHGlobal(buffer);
                    }
                }

                try
                {
                    // The bytes come from the local path captured when the entry was loaded, not
                    // from the native buffer.
                    byte[] content = File.ReadAllBytes(this.FileName);
                    return content;
                }
                finally
                {
                    // This unlock runs even when ReadAllBytes fails. If the unlock itself fails,
                    // its exception replaces any exception from the read.
                    if (!UnlockUrlCacheEntryFile(this.SourceUrlName, 0))
                    {
                        Marshal.ThrowExceptionForHR(Marshal.GetHRForLastWin32Error());
                    }
                }
            }

            public void SaveInfo()
            {
                IntPtr buffer = IntPtr.Zero;
                EntryBuffer entry = new EntryBuffer();
                try
                {
                    entry.SourceUrlName = this.SourceUrlName;
                    entry.FileName = this.FileName;
                    entry.EntryType = this.EntryType;
                    entry.UseCount = this.UseCount;
                    entry.HitRate = this.HitRate;
                    entry.SizeLow = this.SizeLow;
                    entry.SizeHigh = this.SizeHigh;
                    // Each time that cannot be converted is stored as a zero FILETIME instead of
                    // making the save fail.
                    entry.LastModifiedTime = new FILETIME(ToFileTimeUtc(this.LastModifiedTime));
                    entry.ExpireTime = new FILETIME(ToFileTimeUtc(this.ExpireTime));
                    entry.LastAccessTime = new FILETIME(ToFileTimeUtc(this.LastAccessTime));
                    entry.LastSyncTime = new FILETIME(ToFileTimeUtc(this.LastSyncTime));
                    if (this.HeaderInfo != null)
                    {
                        entry.HeaderInfoPtr = Marshal.StringToHGlobalUni(this.HeaderInfo);
                        // This is a character count, not a byte count. For example, "abc" gives 3.
                        entry.HeaderInfoChars = this.HeaderInfo.Length;
                    }
                    else
                    {
                        entry.HeaderInfoPtr = IntPtr.Zero;
                        entry.HeaderInfoChars = 0;
                    }
                    entry.Extension = this.Extension;
                    entry.ExemptDelta = this.ExemptDelta;

                    int size = entry.StructSize;
                    buffer = Marshal.AllocHGlobal(size);
                    // fDeleteOld is false because the buffer is freshly allocated and holds no
                    // earlier marshalled strings. StructureToPtr allocates native copies of
                    // SourceUrlName, FileName and Extension, which the finally block releases.
                    Marshal.StructureToPtr(entry, buffer, false);

                    // fieldControl selects which buffer members the call applies: entry type, hit
                    // rate, the four times, header info and exempt delta.
                    Entry_FC fieldControl =
                        Entry_FC.Attribute | Entry_FC.Hitrate |
                        Entry_FC.Modtime | Entry_FC.Exptime |
                        Entry_FC.Acctime | Entry_FC.Synctime |
                        Entry_FC.Headerinfo | Entry_FC.ExemptDelta;

                    if (!SetUrlCacheEntryInfo(this.SourceUrlName, buffer, fieldControl))
                    {
                        Marshal.ThrowExceptionForHR(Marshal.GetHRForLastWin32Error());
                    }
                }
                finally
                {
                    // The header text was copied into separately allocated UTF-16 memory, so it is
                    // freed here on every path, including when SetUrlCacheEntryInfo fails.
                    if (entry.HeaderInfoPtr != IntPtr.Zero)
                    {
                        Marshal.FreeHGlobal(entry.HeaderInfoPtr);
                    }
                    if (buffer != IntPtr.Zero)
                    {
                        // DestroyStructure must run before FreeHGlobal. It releases the native
                        // copies of the LPWStr strings that StructureToPtr allocated, which are
                        // read from the buffer itself. HeaderInfoPtr is a plain IntPtr, so
                        // DestroyStructure leaves it alone and it is freed separately above.
                        Marshal.DestroyStructure(buffer, typeof(ADXIEHelper.ADXIECacheEntry.EntryBuffer));
                        Marshal.FreeHGlobal(buffer);
                    }
                }
            }

            public bool Delete()
            {
                // This returns false on failure and never throws.
                return DeleteUrlCacheEntry(this.SourceUrlName);
            }
        }

        /// <summary>
        /// This mirrors the entry's private converter for use by the static methods: times that
        /// cannot be converted become 0 instead of throwing.
        /// </summary>
        private static long ToFileTimeUtc(DateTime dateTime)
        {
            try
            {
                return dateTime.ToFileTimeUtc();
            }
            catch (ArgumentOutOfRangeException)
            {
            }
            return 0;
        }

        /// <summary>
        /// Creates a new entry in the Internet cache that is associated with the specified source URL name or modifies an existing entry. Entries created with this method are considered fully downloaded when the cache is unlocked.
        /// </summary>
        /// <param name="url">Pointer to a constant string variable that specifies the URL name for the cache entry file to be committed.</param>
        /// <param name="originalUrl">Pointer to a constant string variable that indicates the origin of the URL binding.</param>
        /// <param name="fileExtension">Pointer to a constant string variable that specifies the file extension used to rename the file.</param>
        /// <param name="expiresTime">Cache entry expiration time.</param>
        /// <param name="lastModifiedTime">Last modified time.</param>
        /// <param name="headerInfo">Pointer to a constant string variable that specifies header information that is to be appended to the standard HTTP request header before the request is sent.</param>
        /// <param name="body">The body to store into Internet cache entry.</param>
        /// <returns>New Internet cache entry.</returns>
        public static ADXIECacheEntry CreateCacheEntry(string url, string originalUrl, string fileExtension, DateTime expiresTime, DateTime lastModifiedTime, string headerInfo, byte[] body)
        {
            if (String.IsNullOrEmpty(url))
            {
                throw new ArgumentNullException("url");
            }
            try
            {
                // A single leading dot is removed, so ".html" is passed as "html". An extension
                // without a dot is passed unchanged.
                if (!String.IsNullOrEmpty(fileExtension) && fileExtension.StartsWith("."))
                {
                    fileExtension = fileExtension.Substring(1, fileExtension.Length - 1);
                }
                // This buffer receives the path of the local file that WinINet reserves for the
                // entry.
                StringBuilder fileName = new StringBuilder(ADXIEHelper.ADXIECacheEntry.MAX_PATH);
                if (!ADXIECacheEntry.CreateUrlCacheEntry(url, body.Length, fileExtension, fileName, 0))
                {
                    Marshal.ThrowExceptionForHR(Marshal.GetHRForLastWin32Error());
                }
                string file_name = fileName.ToString();
                // The body must be written to the file that WinINet named before the commit,
                // because the commit registers that file as the entry's content.
                File.WriteAllBytes(file_name, body);

                bool commit = ADXIECacheEntry.CommitUrlCacheEntry(
                    url,
                    file_name,
                    new ADXIECacheEntry.FILETIME(ToFileTimeUtc(expiresTime)),
                    new ADXIECacheEntry.FILETIME(ToFileTimeUtc(lastModifiedTime)),
                    ADXIECacheEntry.ADXIECacheEntryType.NormalEntry,
                    headerInfo,
                    (headerInfo == null ? 0 : headerInfo.Length),
                    null,
                    originalUrl);

                if (!commit)
                {
                    Marshal.ThrowExceptionForHR(Marshal.GetHRForLastWin32Error());
                }

                // The entry is read back with throwOnError set, so the caller receives what
                // WinINet actually stored, and a missing entry triggers the cleanup below.
                ADXIECacheEntry entry = FindCacheEntry(url, true);
                return entry;
            }
            catch
            {
                ADXIECacheEntry.DeleteUrlCacheEntry(url);
                throw;
            }
        }

        /// <summary>
        /// Removes a file that is associated with the source from the cache.
        /// </summary>
        /// <param name="url">Pointer to a constant string variable that specifies the URL for which the cache entry file is to be removed</param>
        /// <param name="throwOnError">True if an exception is to be thrown on error; otherwise False</param>
        public static void DeleteCacheEntry(string url, bool throwOnError)
        {
            // The last error is read only when throwing, and only immediately after the delete.
            bool deleted = ADXIECacheEntry.DeleteUrlCacheEntry(url);
            if (throwOnError && !deleted)
            {
                Marshal.ThrowExceptionForHR(Marshal.GetHRForLastWin32Error());
            }
        }

        /// <summary>
        /// Obtains information about the cached entry for the specified URL.
        /// </summary>
        /// <param name="url">Pointer to a constant string variable that specifies the URL of the cache entry</param>
        /// <param name="throwOnError">True if an exception is to be thrown on error; otherwise False</param>
        /// <returns>Internet cache entry</returns>
        public static ADXIECacheEntry FindCacheEntry(string url, bool throwOnError)
        {
            // This starts with 2048 bytes and makes at most three attempts. When the buffer is too
            // small, GetUrlCacheEntryInfo writes the required size into bufSize, and the next pass
            // allocates exactly that. For example, 2048 fails, then 3100 is allocated.
            int bufSize = 2048;
            for (int i = 0; i < 3; i++)
            {
                IntPtr memoryPtr = Marshal.AllocHGlobal(bufSize);
                try
                {
                    if (ADXIECacheEntry.GetUrlCacheEntryInfo(url, memoryPtr, ref bufSize))
                    {
                        // Load copies every string and time into managed fields, so the entry
                        // remains valid after the finally block frees memoryPtr.
                        return Load(memoryPtr);
                    }
                    else
                    {
                        int lastError = Marshal.GetLastWin32Error();
                        // Only ERROR_INSUFFICIENT_BUFFER leads to another attempt. Any other error
                        // throws or returns null, depending on throwOnError.
                        if (lastError != ADXIEHelper.ADXIECacheEntry.ERROR_INSUFFICIENT_BUFFER)
                        {
                            if (throwOnError)
                            {
                                Marshal.ThrowExceptionForHR(Marshal.GetHRForLastWin32Error());
                            }
                            else
                            {
                                return null;
                            }
                        }
                    }
                }
                finally
                {
                    Marshal.FreeHGlobal(memoryPtr);
                }
            }

            if (throwOnError)
            {
                Marshal.ThrowExceptionForHR(ADXIEHelper.ADXIECacheEntry.ERROR_INSUFFICIENT_BUFFER);
            }
            return null;
        }

        /// <summary>
        /// Returns the internet cache entries matching the specified regular expression
        /// </summary>
        /// <param name="regexUrlPattern">Regular expression</param>
        /// <returns>The array of cache entries</returns>
        public static ArrayList FindCacheEntries(string regexUrlPattern)
        {
            uint bufSize = 0;
            IntPtr hEnum = IntPtr.Zero;
            IntPtr memoryPtr = IntPtr.Zero;
            ArrayList result = new ArrayList();
            try
            {
                // The first call passes no buffer and only learns the size of the first entry.
                // ERROR_NO_MORE_ITEMS here means the cache is empty, so an empty list is returned.
                hEnum = ADXIEHelper.ADXIECacheEntry.FindFirstUrlCacheEntry(null, memoryPtr, ref bufSize);
                int lastError = Marshal.GetLastWin32Error();
                if (hEnum == IntPtr.Zero && lastError != 0)
                {
                    if (lastError == ADXIEHelper.ADXIECacheEntry.ERROR_NO_MORE_ITEMS)
                    {
                        return result;
                    }
                    else
                    {
                        if (lastError != ADXIEHelper.ADXIECacheEntry.ERROR_INSUFFICIENT_BUFFER)
                        {
                            Marshal.ThrowExceptionForHR(Marshal.GetHRForLastWin32Error());
                        }
                    }
                }
                memoryPtr = Marshal.AllocHGlobal((int)bufSize);
                // The enumeration is started again with a buffer of the reported size. The handle
                // from this call is the one used by FindNextUrlCacheEntry and closed in the
                // finally block.
                hEnum = ADXIEHelper.ADXIECacheEntry.FindFirstUrlCacheEntry(null, memoryPtr, ref bufSize);
                if (hEnum == IntPtr.Zero && Marshal.GetLastWin32Error() != 0)
                {
                    Marshal.ThrowExceptionForHR(Marshal.GetHRForLastWin32Error());
                }

                ADXIEHelper.ADXIECacheEntry entry = Load(memoryPtr);
                try
                {
                    // The search pattern passed to WinINet is null, so every entry is enumerated
                    // and filtered here, ignoring case. An invalid pattern fails on this first
                    // IsMatch, so the same pattern in the loop needs no wrapper.
                    if (Regex.IsMatch(entry.SourceUrlName, regexUrlPattern, RegexOptions.IgnoreCase))
                    {
                        result.Add(entry);
                    }
                }
                catch (ArgumentException ae)
                {
                    throw new ApplicationException("Invalid regular expression, details = " + ae.Message);
                }

                // Freeing the buffer and resetting bufSize to 0 makes the next
                // FindNextUrlCacheEntry call a pure size probe.
                if (memoryPtr != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(memoryPtr);
                    memoryPtr = IntPtr.Zero;
                    bufSize = 0;
                }

                int retVal;
                while (true)
                {
                    retVal = ADXIEHelper.ADXIECacheEntry.FindNextUrlCacheEntry(hEnum, memoryPtr, ref bufSize);
                    lastError = Marshal.GetLastWin32Error();
                    // A return value of 1 means success. Only a failed call with a non-zero last
                    // error is inspected here.
                    if ((retVal != 1) && (lastError != 0))
                    {
                        // ERROR_NO_MORE_ITEMS is the normal end of the enumeration.
                        if (lastError == ADXIEHelper.ADXIECacheEntry.ERROR_NO_MORE_ITEMS)
                        {
                            break;
                        }
                        if (lastError != ADXIEHelper.ADXIECacheEntry.ERROR_INSUFFICIENT_BUFFER)
                        {
                            Marshal.ThrowExceptionForHR(Marshal.GetHRForLastWin32Error());
                        }
                    }
                    memoryPtr = Marshal.AllocHGlobal((int)bufSize);
                    retVal = ADXIEHelper.ADXIECacheEntry.FindNextUrlCacheEntry(hEnum, memoryPtr, ref bufSize);
                    if ((retVal != 1) && (Marshal.GetLastWin32Error() != 0))
                    {
                        Marshal.ThrowExceptionForHR(Marshal.GetHRForLastWin32Error());
                    }
                    entry = Load(memoryPtr);
                    if (Regex.IsMatch(entry.SourceUrlName, regexUrlPattern, RegexOptions.IgnoreCase))
                    {
                        result.Add(entry);
                    }
                    if (memoryPtr != IntPtr.Zero)
                    {
                        Marshal.FreeHGlobal(memoryPtr);
                        memoryPtr = IntPtr.Zero;
                        bufSize = 0;
                    }
                }
            }
            finally
            {
                // This runs even when the loop is left by an exception. It closes the enumeration
                // handle and frees any buffer still allocated.
                if (hEnum != IntPtr.Zero)
                {
                    ADXIECacheEntry.FindCloseUrlCache(hEnum);
                }
                if (memoryPtr != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(memoryPtr);
                }
            }
            return result;
        }

		/// <summary>
		/// Responsible for instantiating, initializing, and returning an ADXIEHelper.ADXIECacheEntry object.
		/// </summary>
		/// <param name="memoryPtr">Pointer to the buffer holding the cache entry information.</param>
		/// <returns>An ADXIEHelper.ADXIECacheEntry object</returns>
		private static ADXIEHelper.ADXIECacheEntry Load(IntPtr memoryPtr)
		{
			// PtrToStructure into an existing instance copies each LPWStr field into a managed
			// string, so nothing in the result points into memoryPtr.
			ADXIEHelper.ADXIECacheEntry.EntryBuffer entryBuffer = new ADXIEHelper.ADXIECacheEntry.EntryBuffer();
			Marshal.PtrToStructure(memoryPtr, entryBuffer);

			ADXIEHelper.ADXIECacheEntry entry = new ADXIEHelper.ADXIECacheEntry();
			entry.SourceUrlName = entryBuffer.SourceUrlName;
			entry.FileName = entryBuffer.FileName;
			entry.EntryType = entryBuffer.EntryType;
			entry.UseCount = entryBuffer.UseCount;
			entry.HitRate = entryBuffer.HitRate;
			entry.SizeLow = entryBuffer.SizeLow;
			entry.SizeHigh = entryBuffer.SizeHigh;
			// A zero FILETIME converts to the earliest FILETIME instant, not to a missing value.
			entry.LastModifiedTime = DateTime.FromFileTimeUtc(entryBuffer.LastModifiedTime.ToLong());
			entry.ExpireTime = DateTime.FromFileTimeUtc(entryBuffer.ExpireTime.ToLong());
			entry.LastAccessTime = DateTime.FromFileTimeUtc(entryBuffer.LastAccessTime.ToLong());
			entry.LastSyncTime = DateTime.FromFileTimeUtc(entryBuffer.LastSyncTime.ToLong());

			// The header is read with its explicit character count, so it needs no terminator.
			// With no header, HeaderInfo stays null.
			if (entryBuffer.HeaderInfoPtr != IntPtr.Zero && entryBuffer.HeaderInfoChars > 0)
			{
				entry.HeaderInfo = Marshal.PtrToStringUni(entryBuffer.HeaderInfoPtr, entryBuffer.HeaderInfoChars);
			}

			entry.Extension = entryBuffer.Extension;
			entry.ExemptDelta = entryBuffer.ExemptDelta;

			return entry;
		}

        /// <summary>
        /// Gets information about the cookie that is associated with the specified Internet address, as specified by the flags. 
        /// </summary>
        /// <param name="url">Pointer to a constant string variable that contains the URL whose cookie data is being requested.</param>
        /// <param name="cookieName">Pointer to a constant string variable that contains the name of the cookie whose data is being requested.</param>
        /// <param name="flags">Cookie state</param>
        /// <returns>A string variable that contains the URL whose cookie data is being requested.</returns>
        public static string GetCookie(string url, string cookieName, ADXIECookieType flags)
        {
            // The first call passes no buffer, and size receives the required length. If it stays
            // 0, no cookie is found and an empty string is returned.
            UInt32 size = 0;
            Win32.InternetGetCookieEx(url, cookieName, IntPtr.Zero, ref size, (uint)flags, IntPtr.Zero);
            if (size > 0)
            {
                IntPtr ptr = IntPtr.Zero;
                try
                {
                    // The size counts UTF-16 characters, so it is doubled. Two extra bytes leave
                    // room for a UTF-16 terminator after the data.
                    ptr = Marshal.AllocHGlobal((int)size * 2 + 2);
                    if (Win32.InternetGetCookieEx(url, cookieName, ptr, ref size, (uint)flags, IntPtr.Zero))
                    {
                        // The cookie data is read as UTF-16 up to the first terminator.
                        return Marshal.PtrToStringUni(ptr);
                    }
                }
                finally
                {
                    if (ptr != IntPtr.Zero)
                    {
                        Marshal.FreeHGlobal(ptr);
                    }
                }
            }
            // This returns an empty string, never null, when there is no cookie or when the second
            // call fails.
            return string.Empty;
        }

        /// <summary>
        /// Gets information about the cookie that is associated with the specified Internet address, as specified by the flags. 
        /// </summary>
        /// <param name="url">Pointer to a constant string variable that contains the URL whose cookie data is being requested.</param>
        /// <param name="cookieName">Pointer to a constant string variable that contains the name of the cookie whose data is being requested.</param>
        /// <returns>A string variable that contains the URL whose cookie data is being requested.</returns>
        public static string GetCookie(string url, string cookieName)
        {
            return GetCookie(url, cookieName, ADXIECookieType.Default);
        }

        private static string DateTimeToSystemTimeString(DateTime expirationDate)
        {
            // The fields are copied as given, with no time-zone conversion, so the caller's
            // DateTime is formatted exactly as passed.
            Win32.SYSTEMTIME sysTime = new Win32.SYSTEMTIME();
            sysTime.wYear = (ushort)expirationDate.Year;
            sysTime.wMonth = (ushort)expirationDate.Month;
            sysTime.wDayOfWeek = (ushort)expirationDate.DayOfWeek;
            sysTime.wDay = (ushort)expirationDate.Day;
            sysTime.wHour = (ushort)expirationDate.Hour;
            sysTime.wMinute = (ushort)expirationDate.Minute;
            sysTime.wSecond = (ushort)expirationDate.Second;
            sysTime.wMilliseconds = (ushort)expirationDate.Millisecond;

            StringBuilder buf = new StringBuilder(256);
            // Format code 0 is passed. If formatting fails, an empty string is returned and the
            // cookie gets an empty expires value.
            if (Win32.InternetTimeFromSystemTime(ref sysTime, 0, buf, (uint)buf.Capacity))
            {
                return buf.ToString();
            }
            return string.Empty;
        }

        /// <summary>
        /// Sets a cookie that is associated with the specified URL.
        /// </summary>
        /// <param name="url">Pointer to a constant string variable that contains the URL to be associated with the cookie.</param>
        /// <param name="cookieName">Pointer to a constant string variable that contains the name of the cookie to associate with the URL.</param>
        /// <param name="cookieValue">Pointer to a constant string variable that contains the data to associate with the cookie.</param>
        /// <param name="domain">Pointer to a constant string variable that contains the domain in which the cookie is used.</param>
        /// <param name="expirationDate">The expiration time.</param>
        /// <param name="flags">Cookie state.</param>
        /// <param name="p3pHeader">Pointer to a constant string variable that contains the P3P header with privacy information.</param>
        /// <returns>Cookie state.</returns>
        /// <remarks>Cookie state values can be combined with a logical OR.
        /// For a complete list of values see the <seealso cref="ADXIECookieState">ADXIECookieState</seealso> enum.
        /// </remarks>
        public static ADXIECookieState SetCookie(string url, string cookieName, string cookieValue, string domain, DateTime expirationDate, ADXIECookieType flags, string p3pHeader)
        {
            // An empty or null name returns Failed without calling WinINet.
            if (String.IsNullOrEmpty(cookieName))
            {
                return ADXIECookieState.Failed;
            }
            string cookieData;
            IntPtr ptrHeader = IntPtr.Zero;
            try
            {
                // The P3P header is marshalled only when this flag bit is set and a header is
                // given. Otherwise a null pointer is passed.
                if (((uint)flags & 0x40) > 0 && !String.IsNullOrEmpty(p3pHeader))
                {
                    ptrHeader = Marshal.StringToHGlobalUni(p3pHeader);
                }
                if (String.IsNullOrEmpty(domain))
                {
                    // The path is always "/". For example, name "id" and value "42" with no domain
                    // give "id=42; expires=<formatted time>; path=/".
                    cookieData = String.Format("{0}={1}; expires={2}; path=/",
                        cookieName, cookieValue, DateTimeToSystemTimeString(expirationDate));
                }
                else
                {
                    cookieData = String.Format("{0}={1}; expires={2}; path=/; domain={3}",
                        cookieName, cookieValue, DateTimeToSystemTimeString(expirationDate), domain);
                }

                // The name travels inside cookieData, so the separate name argument is null. The
                // native result is cast straight to ADXIECookieState.
                return (ADXIECookieState)Win32.InternetSetCookieEx(url, null, cookieData, (uint)flags, ptrHeader);
            }
            finally
            {
                if (ptrHeader != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(ptrHeader);
                }
            }
        }

        /// <summary>
        /// Sets a cookie that is associated with the specified URL.
        /// </summary>
        /// <param name="url">Pointer to a constant string variable that contains the URL to be associated with the cookie.</param>
        /// <param name="cookieName">Pointer to a constant string variable that contains the name of the cookie to associate with the URL.</param>
        /// <param name="cookieValue">Pointer to a constant string variable that contains the data to associate with the cookie.</param>
        /// <param name="domain">Pointer to a constant string variable that contains the domain in which the cookie is used.</param>
        /// <param name="expirationDate">The expiration time.</param>
        /// <param name="flags">Cookie state.</param>
        /// <returns>Cookie state.</returns>
        public static ADXIECookieState SetCookie(string url, string cookieName, string cookieValue, string domain, DateTime expirationDate, ADXIECookieType flags)
        {
            return SetCookie(url, cookieName, cookieValue, domain, expirationDate, flags, null);
        }

        /// <summary>
        /// Sets a cookie that is associated with the specified URL.
        /// </summary>
        /// <param name="url">Pointer to a constant string variable that contains the URL to be associated with the cookie.</param>
        /// <param name="cookieName">Pointer to a constant string variable that contains the name of the cookie to associate with the URL.</param>
        /// <param name="cookieValue">Pointer to a constant string variable that contains the data to associate with the cookie.</param>
        /// <param name="domain">Pointer to a constant string variable that contains the domain in which the cookie is used.</param>
        /// <param name="expirationDate">The expiration time.</param>
        /// <returns>Cookie state.</returns>
        public static ADXIECookieState SetCookie(string url, string cookieName, string cookieValue, string domain, DateTime expirationDate)
        {
            return SetCookie(url, cookieName, cookieValue, domain, expirationDate, ADXIECookieType.Default, null);
        }

        internal static string GetBindString(IntPtr protocolSink, ADXIEBindStringType stringType)
        {
            string result = String.Empty;

            if (protocolSink != IntPtr.Zero)
            {
                IntPtr bindInfoPointer = IntPtr.Zero;
                Guid guid = new Guid("79eac9e1-baf9-11ce-8c82-00aa004ba90b");

                try
                {
                    // QueryInterface adds a reference, and the finally block releases it. The
                    // pointer is wrapped only when the HRESULT is 0 and the pointer is non-null.
                    int hPtr = Marshal.QueryInterface(protocolSink, ref guid, out bindInfoPointer);
                    if (hPtr == 0 && bindInfoPointer != IntPtr.Zero)
                    {
                        IInternetBindInfo ibi = Marshal.GetTypedObjectForIUnknown(bindInfoPointer, typeof(IInternetBindInfo)) as IInternetBindInfo;
                        if (ibi != null)
                        {
                            // A count of 1 asks for a single string, and the same variable
                            // receives the number returned.
                            uint itemSize = 1;
                            IntPtr stringPointer = IntPtr.Zero;
                            if (ibi.GetBindString(stringType, ref stringPointer, itemSize, ref itemSize) == 0)
                            {
                                if (stringPointer != IntPtr.Zero)
                                    result = Marshal.PtrToStringUni(stringPointer);
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
                finally
                {
                    if (bindInfoPointer != IntPtr.Zero)
                        Marshal.Release(bindInfoPointer);
                }
            }

            return result;
        }

        internal static ADXIEBindInfo GetBindInfo(IntPtr protocolSink, out ADXIEBindFlags bindFlags)
        {
            bindFlags = 0;
            ADXIEBindInfo stc = new ADXIEBindInfo();
            // The size member is filled in before the call because the callee reads it to know the
            // structure size.
            stc.Size = (uint)Marshal.SizeOf(typeof(ADXIEBindInfo));
            if (protocolSink != IntPtr.Zero)
            {
                IntPtr bindInfoPointer = IntPtr.Zero;
                Guid guid = new Guid("79eac9e1-baf9-11ce-8c82-00aa004ba90b");

                try
                {
                    int hPtr = Marshal.QueryInterface(protocolSink, ref guid, out bindInfoPointer);
                    if (hPtr == 0 && bindInfoPointer != IntPtr.Zero)
                    {
                        IInternetBindInfo ibi = Marshal.GetTypedObjectForIUnknown(bindInfoPointer, typeof(IInternetBindInfo)) as IInternetBindInfo;
                        if (ibi != null)
                        {
                            ibi.GetBindInfo(out bindFlags, ref stc);
                        }
                    }
                }
                catch (Exception)
                {
                }
                finally
                {
                    if (bindInfoPointer != IntPtr.Zero)
                        Marshal.Release(bindInfoPointer);
                }
            }
            return stc;
        }

        internal static byte[] GetQueryOption(IntPtr unk, uint option)
        {
            byte[] result = null;

            if (unk != IntPtr.Zero)
            {
                IntPtr pUnk = IntPtr.Zero;
                Guid guid = new Guid("79eac9d8-bafa-11ce-8c82-00aa004ba90b");

                try
                {
                    int hPtr = Marshal.QueryInterface(unk, ref guid, out pUnk);
                    if (hPtr == 0 && pUnk != IntPtr.Zero)
                    {
                        IWinInetHttpInfo iwi = Marshal.GetTypedObjectForIUnknown(pUnk, typeof(IWinInetHttpInfo)) as IWinInetHttpInfo;
                        if (iwi != null)
                        {
                            uint bufferSize = 0;
                            IntPtr ptr = IntPtr.Zero;

                            // The first call passes no buffer and only reports the needed size.
                            // Any non-negative HRESULT together with a non-zero size counts as
                            // success for this probe.
                            if (iwi.QueryOption(option, IntPtr.Zero, ref bufferSize) >= 0 && bufferSize > 0)
                            {
                                try
                                {
                                    ptr = Marshal.AllocCoTaskMem((int)bufferSize + 2);
                                    if (ptr != IntPtr.Zero)
                                    {
                                        // Two zero bytes are written just past the data, so text
                                        // values are terminated even without a terminator from the
                                        // callee. The copy below takes only bufferSize bytes, so
                                        // the extra two never reach the caller. ToInt64 keeps the
                                        // address arithmetic correct for 64-bit pointers.
                                        Marshal.WriteInt16((IntPtr)(ptr.ToInt64() + bufferSize), 0);
                                        if (iwi.QueryOption(option, ptr, ref bufferSize) == 0)
                                        {
                                            result = new byte[bufferSize];
                                            Marshal.Copy(ptr, result, 0, (int)bufferSize);
                                        }
                                    }
                                }
                                finally
                                {
                                    if (ptr != IntPtr.Zero)
                                        Marshal.FreeCoTaskMem(ptr);
                                }
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
                finally
                {
                    if (pUnk != IntPtr.Zero)
                        Marshal.Release(pUnk);
                }
            }

            return result;
        }

        internal static byte[] GetQueryInfo(IntPtr unk, uint option, uint flags)
        {
            byte[] result = null;

            if (unk != IntPtr.Zero)
            {
                IntPtr pUnk = IntPtr.Zero;
                Guid guid = new Guid("79eac9d8-bafa-11ce-8c82-00aa004ba90b");

                try
                {
                    int hPtr = Marshal.QueryInterface(unk, ref guid, out pUnk);
                    if (hPtr == 0 && pUnk != IntPtr.Zero)
                    {
                        IWinInetHttpInfo iwi = Marshal.GetTypedObjectForIUnknown(pUnk, typeof(IWinInetHttpInfo)) as IWinInetHttpInfo;
                        if (iwi != null)
                        {
                            uint bufferSize = 0;
                            uint stc = flags;
                            // The first call is a size probe with no buffer. Any non-negative
                            // HRESULT together with a non-zero size lets the real read go ahead.
                            if (iwi.QueryInfo(option, IntPtr.Zero, ref bufferSize, ref stc, IntPtr.Zero) >= 0 && bufferSize > 0)
                            {
                                // stc is passed by reference, so the probe call may have changed
                                // it. It is reset so that the second call sees the caller's flags
                                // again.
                                stc = flags;
                                IntPtr ptr = IntPtr.Zero;
                                try
                                {
                                    ptr = Marshal.AllocCoTaskMem((int)bufferSize + 2);
                                    if (ptr != IntPtr.Zero)
                                    {
                                        // Two zero bytes are written just past the data, so text
                                        // values end in a terminator even if the callee writes
                                        // none. For example, bufferSize 10 gives an allocation of
                                        // 12 with zeros at offsets 10 and 11. The returned array
                                        // copies only the bufferSize bytes.
                                        Marshal.WriteInt16((IntPtr)(ptr.ToInt64() + bufferSize), 0);
                                        if (iwi.QueryInfo(option, ptr, ref bufferSize, ref stc, IntPtr.Zero) == 0)
                                        {
                                            result = new byte[bufferSize];
                                            Marshal.Copy(ptr, result, 0, (int)bufferSize);
                                        }
                                    }
                                }
                                finally
                                {
                                    if (ptr != IntPtr.Zero)
                                        Marshal.FreeCoTaskMem(ptr);
                                }
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
                finally
                {
                    if (pUnk != IntPtr.Zero)
                        Marshal.Release(pUnk);
                }
            }
            return result;
        }
}
}
