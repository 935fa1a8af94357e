using System.Runtime.InteropServices;
using mshtml;

namespace ZendaRen.Web
{
    /// <summary>
    /// This class represents the object that will be attached to host window,
    /// and be available to javascript as external object.
    /// </summary>
    [ComVisible(true)]
    public class DOMEventHandler
    {
        public DOMEvent Handler;
        public DispHTMLDocument Document;

        public DOMEventHandler(DispHTMLDocument doc)
        {
            Document = doc;
        }
        /// <summary>
        /// DispId 0 is the default member, so script calling this object as a function reaches
        /// Call.
        /// </summary>
        [DispId(0)]
        public void Call()
        {
            if (Handler != null)
            {
                // The current event of the document's window is passed on; the handler is
                // optional.
                Handler(Document.parentWindow.@event);
            }
        }
    }
}
