// Stands in for IMarkupContainer2 of Internet Explorer's mshtml type library (Microsoft.mshtml),
// with only the members that this project calls.
namespace mshtml
{
    public interface IMarkupContainer2
    {
    }
}
