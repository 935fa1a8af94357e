// Stands in for IHTMLAnchorElement of Internet Explorer's mshtml type library (Microsoft.mshtml),
// with only the members that this project calls.
using System;
using System.Reflection;
using System.Runtime.InteropServices;

namespace mshtml
{
    /// <summary>
    /// Guid and DispId 0 must match the browser's anchor interface for the cast from a page element
    /// to succeed.
    /// </summary>
    [DefaultMember("href")]
    [Guid("3050F1DA-98B5-11CF-BB82-00AA00BDCE0B")]
    [ComImport()]
    public interface IHTMLAnchorElement
    {
        [DispId(0)]
        string href { [DispId(0)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(0)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
    }
}
