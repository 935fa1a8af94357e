// Stands in for IHTMLScriptElement of Internet Explorer's mshtml type library (Microsoft.mshtml),
// with only the members that this project calls.
namespace mshtml
{
    public interface IHTMLScriptElement
    {
        string type { get; set; }
        string text { get; set; }
    }
}
