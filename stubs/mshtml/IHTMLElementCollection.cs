// Stands in for IHTMLElementCollection of Internet Explorer's mshtml type library
// (Microsoft.mshtml), with only the members that this project calls.
using System.Collections;

namespace mshtml
{
    /// <summary>
    /// Enumerates the elements it holds.
    /// </summary>
    public interface IHTMLElementCollection : IEnumerable
    {
        int length { get; }
        /// <summary>
        /// The elements of the collection with the given tag name, as another collection.
        /// </summary>
        object tags(object tagName);
    }
}
