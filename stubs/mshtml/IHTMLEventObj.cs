// Stands in for IHTMLEventObj of Internet Explorer's mshtml type library (Microsoft.mshtml), with
// only the members that this project calls.
namespace mshtml
{
    public interface IHTMLEventObj
    {
        /// <summary>
        /// The element the event happened on.
        /// </summary>
        IHTMLElement srcElement { get; }
        /// <summary>
        /// True stops the event from reaching the handlers of the elements above.
        /// </summary>
        bool cancelBubble { get; set; }
        /// <summary>
        /// False cancels the browser's own action for the event.
        /// </summary>
        object returnValue { get; set; }
    }
}
