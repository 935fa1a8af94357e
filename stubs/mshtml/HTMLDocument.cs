// Stands in for HTMLDocument of Internet Explorer's mshtml type library (Microsoft.mshtml), with
// only the members that this project calls.
namespace mshtml
{
    /// <summary>
    /// The document object that the browser hands out; callers cast its Document to this.
    /// </summary>
    public interface HTMLDocument : DispHTMLDocument
    {
    }
}
