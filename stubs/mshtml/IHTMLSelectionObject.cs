// Stands in for IHTMLSelectionObject of Internet Explorer's mshtml type library (Microsoft.mshtml),
// with only the members that this project calls.
namespace mshtml
{
    public interface IHTMLSelectionObject
    {
        string type { get; }
        /// <summary>
        /// A text range (IHTMLTxtRange) for a text selection, a control range otherwise.
        /// </summary>
        object createRange();
        void empty();
    }
}
