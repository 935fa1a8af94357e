using System;
using mshtml;

namespace ZendaRen.Web
{
    /// <summary>
    /// Holds what is needed to replace a DOM event handler and later put the previous one back.
    /// </summary>
    public class DomEventSubscription
    {
        /// <summary>
        /// Subscriber will be notified about DOM events occured 
        /// </summary>
        public DOMEvent Subscriber { get; set; }
        public DOMEventHandler EventHandler { get; set; }
        /// <summary>
        /// Old handler, to be replaced by the <see cref="EventHandler"/>, restored when DOM document is destroyed
        /// </summary>
        public object oldHandler { get; set; }

        public EventType EventType { get; set; }
    }
}
