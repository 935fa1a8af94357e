// Stands in for IHTMLFramesCollection2 of Internet Explorer's mshtml type library
// (Microsoft.mshtml), with only the members that this project calls.
namespace mshtml
{
    public interface IHTMLFramesCollection2
    {
        int length { get; }
        /// <summary>
        /// The index is the frame's position; the result is the frame's window.
        /// </summary>
        object item(ref object pvarIndex);
    }
}
