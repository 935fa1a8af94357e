using System;
using System.Runtime.InteropServices;

namespace mshtml
{
    /// <summary>
    /// Null from parentElement marks the top of the element tree, so upward walks must stop there.
    /// </summary>
    [ComImport]
    [TypeIdentifier]
    [Guid("3050F1FF-98B5-11CF-BB82-00AA00BDCE0B")]
    public interface IHTMLElement
    {
        [DispId(-2147418104)]
        IHTMLElement parentElement { [DispId(-2147418104)] [return: MarshalAs(UnmanagedType.Interface)] get; }
    }
}
