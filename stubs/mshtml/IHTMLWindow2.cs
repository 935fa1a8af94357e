// Stands in for IHTMLWindow2 of Internet Explorer's mshtml type library (Microsoft.mshtml), with
// only the members that this project calls.
namespace mshtml
{
    public interface IHTMLWindow2
    {
        /// <summary>
        /// The event being handled.
        /// </summary>
        IHTMLEventObj @event { get; }
        IOmNavigator navigator { get; }
        IHTMLLocation location { get; }
        object execScript(string code, string language);
    }
}
