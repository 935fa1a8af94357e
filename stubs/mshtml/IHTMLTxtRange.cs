// Stands in for IHTMLTxtRange of Internet Explorer's mshtml type library (Microsoft.mshtml), with
// only the members that this project calls.
namespace mshtml
{
    public interface IHTMLTxtRange
    {
        string text { get; }
        string htmlText { get; }
    }
}
