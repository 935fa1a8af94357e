// Stands in for IOmNavigator of Internet Explorer's mshtml type library (Microsoft.mshtml), with
// only the members that this project calls.
namespace mshtml
{
    public interface IOmNavigator
    {
        string userAgent { get; }
    }
}
