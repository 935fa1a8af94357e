using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Web.Script.Serialization;
using mshtml;
using ZendaRen.DataModel;

namespace ZendaRen.Web
{
    /// <summary>
    /// Runs the page script (the MelvoVia.js resource) in a document and calls its functions: the
    /// document tree, paths to and from elements, and the decoration of text nodes. Mouse events
    /// are taken over through the document's own handlers. Each document gets the script the
    /// first time it is needed.
    /// </summary>
    public static class ScriptEngine
    {
        private static string script;
        private static readonly Dictionary<object, List<DomEventSubscription>> subscriptions = new Dictionary<object, List<DomEventSubscription>>();

        private static string Script
        {
            get
            {
                if (script == null)
                {
                    using (Stream stream = typeof(ScriptEngine).Assembly.GetManifestResourceStream("ZendaRen.Web.MelvoVia.js"))
                    using (StreamReader reader = new StreamReader(stream))
                    {
                        script = reader.ReadToEnd();
                    }
                }
                return script;
            }
        }

        /// <summary>
        /// Runs the script in the document unless it is already there. True when the document
        /// holds it afterwards.
        /// </summary>
        public static bool InjectMelvoViaScript(HTMLDocument doc)
        {
            if (IsInjected(doc))
            {
                return true;
            }
            doc.parentWindow.execScript(Script, "JavaScript");
            return IsInjected(doc);
        }

        private static bool IsInjected(HTMLDocument doc)
        {
            try
            {
                object documentScript = doc.Script;
                return documentScript.GetType().InvokeMember("MelvoViaVersion", BindingFlags.GetProperty, null, documentScript, null) != null;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private static object Call(HTMLDocument doc, string function, params object[] args)
        {
            InjectMelvoViaScript(doc);
            object documentScript = doc.Script;
            return documentScript.GetType().InvokeMember(function, BindingFlags.InvokeMethod, null, documentScript, args);
        }

        private static T FromJson<T>(object json)
        {
            JavaScriptSerializer serializer = new JavaScriptSerializer() { MaxJsonLength = Int32.MaxValue, RecursionLimit = 1000 };
            return serializer.Deserialize<T>((string)json);
        }

        /// <summary>
        /// The tree of the whole document, initialized (parents, siblings, inherited links and
        /// joined text).
        /// </summary>
        public static TreeNode GetDocumentTree(HTMLDocument doc)
        {
            TreeNode tree = FromJson<TreeNode>(Call(doc, "MelvoViaGetDocumentTree"));
            tree.Init();
            return tree;
        }

        /// <summary>
        /// The element's own subtree, initialized as a tree of its own: its link is only its own
        /// or a child's, not an ancestor's.
        /// </summary>
        public static TreeNode GetTreeNode(HTMLDocument doc, IHTMLElement elm)
        {
            TreeNode node = FromJson<TreeNode>(Call(doc, "MelvoViaGetTreeNode", elm));
            node.Init();
            return node;
        }

        public static List<PathElement> GetPath(HTMLDocument doc, IHTMLElement elm)
        {
            return FromJson<List<PathElement>>(Call(doc, "MelvoViaGetPath", elm));
        }

        /// <summary>
        /// The path from anchor to element, as DocumentTreeController builds and follows it.
        /// </summary>
        public static List<PathElement> GetRelativePath(HTMLDocument doc, IHTMLElement anchor, IHTMLElement element)
        {
            DocumentTreeController controller = new DocumentTreeController(GetDocumentTree(doc), 0);
            return controller.GetRelativePath(GetPath(doc, anchor), GetPath(doc, element));
        }

        /// <summary>
        /// The element at the path in this document, or null when there is none or the document's
        /// script cannot be reached (a frame from another site).
        /// </summary>
        public static IHTMLElement GetElement(HTMLDocument doc, List<PathElement> path)
        {
            try
            {
                string steps = string.Join(" ", path.Select(pe => pe.TagName + ":" + pe.Index));
                return Call(doc, "MelvoViaGetElement", steps) as IHTMLElement;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Wraps each text node of the body in a marked span, so that the mouse can point at text.
        /// </summary>
        public static void DecorateDocumentText(HTMLDocument doc)
        {
            Call(doc, "MelvoViaDecorateText");
        }

        public static void UnDecorateDocumentText(HTMLDocument doc)
        {
            Call(doc, "MelvoViaUndecorateText");
        }

        /// <summary>
        /// Replaces the document's mouse-over, mouse-out and mouse-down handlers by ones that hand
        /// the element to the listener and cancel the event, so the page itself does not act on
        /// it. RestoreMouseEvents puts the page's handlers back.
        /// </summary>
        public static void SupressMouseEvents(HTMLDocument doc, IMouseEventListener listener)
        {
            RestoreMouseEvents(doc);
            List<DomEventSubscription> documentSubscriptions = new List<DomEventSubscription>();
            foreach (EventType eventType in Enum.GetValues(typeof(EventType)))
            {
                DomEventSubscription subscription = new DomEventSubscription()
                {
                    EventType = eventType,
                    EventHandler = new DOMEventHandler(doc),
                    oldHandler = GetHandler(doc, eventType)
                };
                subscription.Subscriber = e => Notify(listener, eventType, e);
                subscription.EventHandler.Handler = subscription.Subscriber;
                SetHandler(doc, eventType, subscription.EventHandler);
                documentSubscriptions.Add(subscription);
            }
            subscriptions[doc] = documentSubscriptions;
        }

        public static void RestoreMouseEvents(HTMLDocument doc)
        {
            List<DomEventSubscription> documentSubscriptions;
            if (subscriptions.TryGetValue(doc, out documentSubscriptions))
            {
                foreach (DomEventSubscription subscription in documentSubscriptions)
                {
                    SetHandler(doc, subscription.EventType, subscription.oldHandler);
                    subscription.EventHandler.Handler = null;
                }
                subscriptions.Remove(doc);
            }
        }

        private static void Notify(IMouseEventListener listener, EventType eventType, IHTMLEventObj e)
        {
            switch (eventType)
            {
                case EventType.MouseOver:
                    listener.MouseOverEvent(e.srcElement);
                    break;
                case EventType.MouseOut:
                    listener.MouseOutEvent(e.srcElement);
                    break;
                case EventType.MouseDown:
                    listener.MouseDownEvent(e.srcElement);
                    break;
            }
            e.cancelBubble = true;
            e.returnValue = false;
        }

        private static object GetHandler(HTMLDocument doc, EventType eventType)
        {
            switch (eventType)
            {
                case EventType.MouseOver:
                    return doc.onmouseover;
                case EventType.MouseOut:
                    return doc.onmouseout;
                default:
                    return doc.onmousedown;
            }
        }

        private static void SetHandler(HTMLDocument doc, EventType eventType, object handler)
        {
            switch (eventType)
            {
                case EventType.MouseOver:
                    doc.onmouseover = handler;
                    break;
                case EventType.MouseOut:
                    doc.onmouseout = handler;
                    break;
                default:
                    doc.onmousedown = handler;
                    break;
            }
        }
    }
}
