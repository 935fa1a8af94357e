using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using ObroVik.IE;
using SHDocVw;
using mshtml;
using System.Threading;
using System.Net;
using System.Xml;

namespace Click2Pop8x8IE {
    /// <summary>
    ///   ADD-IN EXPRESS IE MODULE for Click2Pop8x8IE
    /// </summary>
    [Guid("E59D6F25-C0D1-4F10-91EA-67BD91F9AFF7")]
    [ComVisible(true)]
    public class IEModule : ADXIEModule {
        #region Add-in Express automatic code
        // Required by Add-in Express - do not modify
        // the methods within this region

        private System.ComponentModel.IContainer components;

        private bool isFirstTimeDocumentComplete = true;
        public IEModule() {
            InitializeComponent();
        }
        public IEModule(System.ComponentModel.IContainer container) {
            ///
            /// Required for Windows.Forms Class Composition Designer support
            ///
            container.Add(this);
            InitializeComponent();
        }

        //OBDELIX automatic full debugging code start
        private void InitializeComponent() {
            this.LoadInMainProcess = false;
            this.ModuleName = "zaltatro Click2Pop";
            this.DocumentComplete += new ADXIEDocumentComplete_EventHandler(this.IEModule_DocumentComplete);
            this.OnConnect += new ObroVik.IE.ADXIEConnect_EventHandler(this.IEModule_OnConnect);
            this.OnDisconnect += new EventHandler(this.IEModule_OnDisconnect);
        }
        //OBDELIX automatic full debugging code end

        public override System.ComponentModel.IContainer GetContainer() {
            // The container is created on first request.
            if (components == null)
                components = new System.ComponentModel.Container();
            return components;
        }
        [ComRegisterFunction()]
        public static void RegisterIEModule(Type t) {
            ADXIEModule.RegisterIEModuleInternal(t);
        }
        [ComUnregisterFunction()]
        public static void UnregisterIEModule(Type t) {
            ADXIEModule.UnregisterIEModuleInternal(t);
        }
        public new SHDocVw.WebBrowser IEApp {
            get { return base.IEObj as SHDocVw.WebBrowser; }
        }
        public mshtml.HTMLDocument HTMLDocument {
            get { return base.HTMLDocumentObj as mshtml.HTMLDocument; }
        }

        #endregion

        // members
        private Thread pollingThread;
        private WebClient wc;
        private volatile bool shouldPoll;
        private string javascript;
        private List<CustomDoc> docs = new List<CustomDoc>();
        private Object docsLock = new Object();
        private List<InboundMessage> inboundMessageQueue = new List<InboundMessage>();

        // when a new document is available
        private void IEModule_DocumentComplete(object pDisp, string url) {
            try {
                // Pages served by the local desktop helper are skipped, so the vendor script is
                // never injected into them.
                if (url != null && url.StartsWith("http://localhost:13001")) {
                    return;
                }
                // The script is downloaded only on the first DocumentComplete. If that download
                // returns empty or throws, the flag is already false, so every later document
                // returns here without a new attempt.
                if (string.IsNullOrEmpty(javascript)) {
                    // download the JavaScript embed code when you first get fully loaded
                    if (isFirstTimeDocumentComplete) {
                        isFirstTimeDocumentComplete = false;
                        // This runs on the browser's event thread, so page handling waits until
                        // the download finishes.
                        // The environment variable CLICK2POP_SCRIPT_URL points the download at
                        // another address (the tests' own server).
                        javascript = wc.DownloadString(Environment.GetEnvironmentVariable("CLICK2POP_SCRIPT_URL") ?? "https://click2pop.zaltatro.example/restvocti/plugin/c2pp.jsp?v=1.6");
                        if (string.IsNullOrEmpty(javascript)) {
                            return;
                        }
                    }
                    else {
                        return;
                    }
                }


                // only do this for available documents
                var ieApp = pDisp as SHDocVw.WebBrowser;
                if (ieApp == null) {
                    return;
                }
                var doc = ieApp.Document as HTMLDocument;
                if (doc == null) {
                    return;
                }
                var heads = doc.getElementsByTagName("head");
                if (heads == null || heads.length == 0) {
                    return;
                }

                // add a script element
                var script = doc.createElement("script") as HTMLScriptElement;
                if (script == null) {
                    return;
                }
                script.id = "8x8Click2PopScan";
                script.type = "text/javascript";
                script.text = javascript;

                // and append it to each head element
                foreach (HTMLHeadElement head in heads) {
                    var headDoc = head.document as HTMLDocument;
                    // This skips a frame document that already holds the script id. Repeated
                    // DocumentComplete events for the same page therefore don't add a second copy.
                    if (headDoc == null || headDoc.getElementById(script.id) != null) {
                        continue;
                    }
                    // The same element instance is appended to each head that passes the check
                    // above.
                    var scriptNode = script as IHTMLDOMNode;
                    if (scriptNode == null) {
                        continue;
                    }
                    head.appendChild(scriptNode);

                    // Stale entries are pruned before the new one is added, so the list doesn't
                    // keep growing with closed pages. Remove relies on CustomDoc equality, which
                    // compares the random id, so each call drops exactly that entry.
                    lock (docsLock) {
                        try {
                            var toRemove = new List<CustomDoc>();
                            foreach (var d in docs) {
                                if (!d.isValid()) {
                                    toRemove.Add(d);
                                }
                            }
                            foreach (var d in toRemove) {
                                docs.Remove(d);
                            }
                        }
                        catch {
                        }

                        // This adds one entry for every head the script was appended to, so the
                        // same document can appear several times. DisplayIncomingCall dedupes by
                        // url for that reason.
                        docs.Add(new CustomDoc(doc));
                    }
                }
            }
            catch {
            }
        }

        // this gets called for each found phone, but there may be multiple docs (eg. `IFRAME`)
        private void DisplayIncomingCall(string phone) {

            // A page is called back only once per phone, even if several entries share its url.
            var alreadyDone = new List<string>();
            var safePhone = EscapeJsStringContent(phone);

            lock (docsLock) {
                foreach (var d in docs) {
                    try {
                        var doc = d.Doc;
                        if (alreadyDone.Contains(doc.url)) {
                            continue;
                        }
                        alreadyDone.Add(doc.url);
                        // get existing callback
                        var globalCallback = doc.getElementById("c2pcb-reg");
                        if (globalCallback == null) {
                            continue;
                        }
                        // add a script element
                        var script = doc.createElement("script") as HTMLScriptElement;
                        script.id = "c2pcb";
                        script.type = "text/javascript";
                        script.text = "" + globalCallback.innerHTML + "('" + safePhone + "');c2pCallbackCleanup();";
                        var scriptNode = script as IHTMLDOMNode;
                        // and run it
                        var bodies = doc.getElementsByTagName("body");
                        foreach (HTMLBody body in bodies) {
                            body.appendChild(scriptNode);
                        }
                    }
                    catch {
                    }
                }
            }
        }

        // encodes a value for use inside a single-quoted JavaScript string literal
        private static string EscapeJsStringContent(string value) {
            var sb = new System.Text.StringBuilder();
            foreach (char c in value ?? "") {
                if ((c >= '0' && c <= '9') || (c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || c == ' ' || c == '+' || c == '-') {
                    sb.Append(c);
                }
                else {
                    sb.Append("\\u").Append(((int)c).ToString("x4"));
                }
            }
            return sb.ToString();
        }

        /// <returns>phone numbers</returns>
        private List<string> getPhoneNumbers() {
            var pollString = wc.DownloadString("http://localhost:13001/poll");
            // only do a message if you've seen it for 3 seconds
            // this handles older versions that event fire if you just request the number
            var cutoff = DateTime.Now.AddSeconds(-3);
            var toRemove = new List<InboundMessage>();
            foreach (var msg in inboundMessageQueue) {
                if (msg.createTime <= cutoff) {
                    toRemove.Add(msg);
                }
            }
            foreach (var msg in toRemove) {
                inboundMessageQueue.Remove(msg);
            }
            var ret = new List<string>();
            var doc = new XmlDocument();
            // With no resolver, no external entities or DTDs are fetched while the poll reply is
            // parsed.
            doc.XmlResolver = null;
            doc.LoadXml(pollString);
            var nodes = doc.SelectNodes("/messages/*");
            foreach (XmlNode node in nodes) {
                // A child element without an id attribute throws here. pollDaemon catches the
                // exception, and every number in that reply is skipped.
                var id = node.Attributes["id"].Value;
                var entry_found = false;
                foreach (var msg in inboundMessageQueue) {
                    if (msg.id == id) {
                        entry_found = true;
                        break;
                    }
                }
                if (!entry_found) {
                    // add to list
                    var msg = new InboundMessage();
                    msg.id = id;
                    msg.phone = node.InnerText;
                    inboundMessageQueue.Add(msg);
                    ret.Add(msg.phone);
                }
            }
            return ret;
        }

        // run on a separate thread
        private void pollDaemon() {
            // The volatile flag is read fresh on each pass. Each loop first waits one second, so
            // the first poll happens about a second after connect.
            while (shouldPoll) {
                try {
                    // wait a bit
                    Thread.Sleep(1000);
                    var numbers = this.getPhoneNumbers();
                    foreach (var phone in numbers) {
                        this.DisplayIncomingCall(phone);
                    }
                }
                catch {
                }
            }
        }


        private void IEModule_OnConnect(object sender, Int32 threadId) {
            try {
                // The same WebClient is used by the polling thread and by DocumentComplete on the
                // browser thread.
                this.wc = new WebClient();
                shouldPoll = true;
                pollingThread = new Thread(new ThreadStart(this.pollDaemon));
                pollingThread.Start();
            }
            catch {
            }
        }

        private void IEModule_OnDisconnect(object sender, EventArgs e) {
            if (pollingThread != null) {
                try {
                    pollingThread.Abort();
                }
                catch {
                }
                // The flag is cleared as well, so the loop ends even if Abort did not stop the
                // thread.
                shouldPoll = false;
                pollingThread = null;
            }
        }

        [ComVisible(true)]
        public class IECustomContextMenuCommands : ADXIEModule.ADXIEContextMenuCommandDispatcher {
        }

        [ComVisible(true)]
        public class IECustomCommands : ADXIEModule.ADXIECommandDispatcher {
        }
    }

    class InboundMessage {
        public string phone;
        public string id;
        /// <summary>
        /// The timestamp is fixed at construction in local time and is compared with DateTime.Now
        /// in getPhoneNumbers.
        /// </summary>
        public readonly DateTime createTime = DateTime.Now;
    }

    class CustomDoc {
        public CustomDoc(HTMLDocument doc) {
            // Two wrappers of the same document are never equal unless their random ids collide.
            // GetHashCode returns that same id, which keeps it consistent with Equals.
            this.id = random.Next();
            this.doc = doc;
        }

        public HTMLDocument Doc {
            get { return doc; }
        }

        /// <summary>
        /// A document whose COM object no longer answers throws or returns null here, and it counts
        /// as invalid.
        /// </summary>
        public bool isValid() {
            object test = null;
            try {
                test = doc.getElementsByTagName("body");
            }
            catch {
            }
            return (test != null);
        }

        public override bool Equals(object obj) {
            var asCustomDoc = obj as CustomDoc;
            if (asCustomDoc == null) {
                return false;
            }
            return asCustomDoc.id == this.id;
        }

        public override int GetHashCode() {
            return id;
        }

        private HTMLDocument doc;
        private int id;
        private static readonly Random random = new Random();
    }
}
