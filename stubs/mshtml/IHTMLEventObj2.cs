// Stands in for IHTMLEventObj2 of Internet Explorer's mshtml type library (Microsoft.mshtml), with
// only the members that this project calls.
using System;
using System.Runtime.InteropServices;

namespace mshtml
{
    /// <summary>
    /// The runtime matches this by Guid, so it must not change. clientX and clientY are pixel
    /// offsets from the window's client area, not the page, so scrolling does not change them.
    /// </summary>
    [ComImport]
    [Guid("3050F48B-98B5-11CF-BB82-00AA00BDCE0B")]
    public interface IHTMLEventObj2
    {
        [DispId(1002)]
        bool altKey { [DispId(1002)] get; [DispId(1002)] [param: In] set; }
        [DispId(1020)]
        int clientX {[DispId(1020)] get; [DispId(1020)] [param: In] set; }
        [DispId(1021)]
        int clientY {[DispId(1021)] get;[DispId(1021)] [param: In] set; }
    }
}
