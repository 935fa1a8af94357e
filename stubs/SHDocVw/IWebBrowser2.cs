// Stands in for IWebBrowser2 of Internet Explorer's SHDocVw type library (Interop.SHDocVw), with
// only the members that this project calls.
using System;
using System.Reflection;
using System.Runtime.InteropServices;

namespace SHDocVw
{
    /// <summary>
    /// COM interface: the runtime matches it to the real type by the Guid, so the
    /// Guid must not change. Calls dispatch by DispId, so each DispId must match the browser's.
    /// </summary>
    [ComImport]
    [DefaultMember("Name")]
    [Guid("D30C1661-CDAF-11D0-8A3E-00C04FC9E26E")]
    public interface IWebBrowser2 : IWebBrowserApp, IWebBrowser
    {
        /// <summary>
        /// Optional arguments are passed by ref as variants; callers may leave them missing.
        /// </summary>
        [DispId(104)]
        void Navigate([In] [MarshalAs(UnmanagedType.BStr)] string URL, [Optional] [In] [MarshalAs(UnmanagedType.Struct)] ref object Flags, [Optional] [In] [MarshalAs(UnmanagedType.Struct)] ref object TargetFrameName, [Optional] [In] [MarshalAs(UnmanagedType.Struct)] ref object PostData, [Optional] [In] [MarshalAs(UnmanagedType.Struct)] ref object Headers);

        [DispId(211)]
        string LocationURL { [return: MarshalAs(UnmanagedType.BStr)] get; }
        /// <summary>
        /// Setting this replaces the browser's status bar text.
        /// </summary>
        [DispId(404)]
        string StatusText { [DispId(404)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(404)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        /// <summary>
        /// The document shown, an mshtml.HTMLDocument for a web page.
        /// </summary>
        object Document { get; }
        /// <summary>
        /// Like Navigate, with the URL passed as a variant too.
        /// </summary>
        void Navigate2(ref object URL, ref object Flags, ref object TargetFrameName, ref object PostData, ref object Headers);
        /// <summary>
        /// Shows or hides the Explorer bar whose class id (a "{...}" string) is pvaClsid.
        /// </summary>
        void ShowBrowserBar(ref object pvaClsid, ref object pvarShow, ref object pvarSize);
        void Stop();
        /// <summary>
        /// Goes to the previous page of the history; throws when there is none.
        /// </summary>
        void GoBack();
        /// <summary>
        /// True while the browser is still loading the page or something in it.
        /// </summary>
        bool Busy { get; }
    }
}
