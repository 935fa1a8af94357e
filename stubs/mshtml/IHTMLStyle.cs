// Stands in for IHTMLStyle of Internet Explorer's mshtml type library (Microsoft.mshtml), with only
// the members that this project calls.
namespace mshtml
{
    public interface IHTMLStyle
    {
        string display { get; set; }
        object backgroundColor { get; set; }
    }
}
