/*
 * Declares mouse event kinds, delegates that carry browser DOM event objects, and a listener
 * interface whose five methods each receive the HTML element an event concerns.
 */
using System.Windows.Forms;
using mshtml;


namespace ZendaRen.Web
{
    public enum EventType {MouseOver, MouseOut, MouseDown};

    public delegate void DocumentEventHandler(EventType eventType, mshtml.IHTMLEventObj eventObj);

    public delegate void DOMEvent(IHTMLEventObj e);

    public interface IMouseEventListener
    {
        void ClickEvent(IHTMLElement elm);
        void MouseDownEvent(IHTMLElement elm);
        void MouseOutEvent(IHTMLElement elm);
        void MouseOverEvent(IHTMLElement elm);
        void MouseUpEvent(IHTMLElement elm);
    }

}
