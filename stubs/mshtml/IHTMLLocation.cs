// Stands in for IHTMLLocation of Internet Explorer's mshtml type library (Microsoft.mshtml), with
// only the members that this project calls.
namespace mshtml
{
    public interface IHTMLLocation
    {
        void reload(bool flag);
    }
}
