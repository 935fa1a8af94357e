// Stands in for IndocEventManager and IncomingMessage of the inWebo in-document library: the
// object a page's scripts post their messages to, which raises them as events.
using System.Runtime.InteropServices;
using mshtml;
using Newtonsoft.Json.Linq;

namespace inWebo
{
    public delegate void IndocEventHandler(object sender, IncomingMessage message);

    /// <summary>
    /// A page's message: its JSON's "storage" object, and the document that sent it.
    /// </summary>
    public class IncomingMessage
    {
        public JObject storage;
        public HTMLDocument HTMLDocument;
    }

    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    public class IndocEventManager
    {
        private readonly HTMLDocument document;

        public event IndocEventHandler HeliumUpdated;
        public event IndocEventHandler HasHelium;

        public IndocEventManager(HTMLDocument document)
        {
            this.document = document;
        }

        /// <summary>
        /// Called by the page: the event's name and its message as JSON. Unknown names are ignored.
        /// </summary>
        public void post(string eventName, string json)
        {
            JObject data = JObject.Parse(json);
            IncomingMessage message = new IncomingMessage { storage = data["storage"] as JObject, HTMLDocument = document };
            IndocEventHandler handler = eventName == "HeliumUpdated" ? HeliumUpdated : eventName == "HasHelium" ? HasHelium : null;
            if (handler != null)
                handler(this, message);
        }
    }
}
