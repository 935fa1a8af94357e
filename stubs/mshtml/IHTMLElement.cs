// Stands in for IHTMLElement of Internet Explorer's mshtml type library (Microsoft.mshtml), with
// only the members that this project calls.
using System;
using System.Runtime.InteropServices;

namespace mshtml
{
    /// <summary>
    /// Null from parentElement marks the top of the element tree, so upward walks must stop there.
    /// </summary>
    [ComImport]
    [Guid("3050F1FF-98B5-11CF-BB82-00AA00BDCE0B")]
    public interface IHTMLElement
    {
        [DispId(-2147418104)]
        IHTMLElement parentElement { [DispId(-2147418104)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        string tagName { get; }
        string id { get; set; }
        string className { get; }
        string innerHTML { get; }
        IHTMLStyle style { get; }
        /// <summary>
        /// The document that holds the element.
        /// </summary>
        object document { get; }
        /// <summary>
        /// The element's direct children, as an IHTMLElementCollection.
        /// </summary>
        object children { get; }
        object getAttribute(string strAttributeName, int lFlags);
        /// <summary>
        /// Clicks the element as the user would: its handlers run and a link is followed.
        /// </summary>
        void click();
    }
}
