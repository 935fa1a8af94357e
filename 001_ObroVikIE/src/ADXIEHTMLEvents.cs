/*
 * Subscribes a managed object to events from the Internet Explorer HTML object model. It keeps one
 * EventsData record per connected browser in eventsDataList. Each record holds window and document
 * sink helpers plus one sink helper per element kind, and every helper is handed this instance so
 * the On... handlers below receive the events. ConnectTo starts over from a document, and
 * ConnectUrl adds or replaces records keyed by the browser's IUnknown address. RefreshUrls rewires
 * every record, while DisconnectUrl and Disconnect release records. Property reads go late bound
 * through reflection with exceptions swallowed, and helpers are held by GCHandles that
 * ReleaseConnection frees before disposing them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Runtime.InteropServices;
using System.Runtime.Remoting;
using SHDocVw;
using mshtml;
using System.Reflection;

namespace ObroVik.IE
{
    #region ADXIEHTMLEvents
    /// <summary>
    /// Abstract base class. A derived class must implement every abstract handler and may override
    /// the empty virtual ones. Construction needs a non-null module, and records with their
    /// GCHandles stay allocated until Disconnect, DisconnectUrl, ConnectUrl or Dispose releases
    /// them.
    /// </summary>
    [ComVisibleAttribute(false)]
    public abstract class ADXIEHTMLEvents : IDisposable
    {
        /// <summary>
        /// Connection record for one browser. Because it is a struct, every read from
        /// eventsDataList yields a copy, so a method that changes a record must store the changed
        /// copy back, as ConnectToBrowser's callers and DisconnectUrl do. The helpers and handles
        /// lists are reference types and are shared by every copy of a record.
        /// </summary>
        private struct EventsData
        {
            /// <summary>
            /// Browser object the record was made for. ConnectToBrowser reads its Document property
            /// and DisconnectUrl reads its LocationURL.
            /// </summary>
            public object pdisp;

            /// <summary>
            /// Address of pdisp's IUnknown, from GetBrowserId. ConnectUrl compares it to find an
            /// existing record for the same browser, and DisconnectUrl may overwrite it.
            /// </summary>
            public long browserId;
            /// <summary>
            /// True for the record created by ConnectTo, by ConnectUrl with owner set, or rebuilt
            /// by ConnectUrl. ConnectUrl looks for the first record with this flag after wiring a
            /// non-owner.
            /// </summary>
            public bool mainBrowser;
            /// <summary>
            /// Lower-cased URL, or a backslash path for file URLs, as computed by the caller.
            /// ConnectUrl copies it into the rebuilt main record.
            /// </summary>
            public string locationUrl;

            /// <summary>
            /// Window and document sinks, created for every record even when targets later selects
            /// neither of them.
            /// </summary>
            public HTMLWindowEvents_SinkHelper window;
            public HTMLDocumentEvents_SinkHelper document;
            /// <summary>
            /// Normal GCHandles that keep the two sinks from being collected until
            /// ReleaseConnection frees them. RefreshUrls keeps them allocated.
            /// </summary>
            public GCHandle windowHandle;
            public GCHandle documentHandle;
            
            /// <summary>
            /// Element sink helpers keyed by a kind name such as "Span" or "Anchor". One helper
            /// serves every element of that kind in this browser and in the frames that
            /// ConnectToAll walks.
            /// </summary>
            public SortedList<string, ADXIEHTMLEvents_BaseLogic> helpers;
            /// <summary>
            /// GCHandles under the same keys as helpers. ConnectToAll adds to both sorted lists
            /// together, so index j in one matches index j in the other, and the release loops rely
            /// on that pairing.
            /// </summary>
            public SortedList<string, GCHandle> handles;

            /// <summary>
            /// Result of the document sink's ConnectTo. It stays false when the seDocument bit is
            /// clear or the document is not an IHTMLDocument2.
            /// </summary>
            public bool isDocConnected;
            /// <summary>
            /// Document read from pdisp by ConnectToBrowser, or a frame's document in a copy used
            /// during ConnectToAll's recursion. It is null for unwired records.
            /// </summary>
            public object htmlDocument;
        }

        /// <summary>
        /// Set once by Free, so a later Dispose or the finalizer does not run Disconnect again
        /// through that path.
        /// </summary>
        private bool disposed;
        /// <summary>
        /// Never null after construction. Every sink helper gets it, and IsShellEmbedding and
        /// ConnectToBrowser ask it for the IE server window handle and the IE version.
        /// </summary>
        private IRemoteModule module = null;
        /// <summary>
        /// Passed unchanged to every sink helper constructor; this class does not read it
        /// otherwise.
        /// </summary>
        private bool ie8support;

        /// <summary>
        /// One record per connected browser. RefreshUrls and DisconnectUrl replace the whole list
        /// object rather than editing it in place.
        /// </summary>
        private List<EventsData> eventsDataList = null;

        /// <summary>
        /// Every derived class must implement all of these abstract handlers, including those for
        /// element kinds it never asks to connect. The overloads with an OBDELIXCancelEventArgs
        /// take an argument object besides the event object.
        /// </summary>
        public abstract void OnLoad(object pEvtObj);
        public abstract void OnUnload(object pEvtObj);
        public abstract void OnHelp(object pEvtObj, OBDELIXCancelEventArgs e);
        public abstract void OnFocus(object pEvtObj);
        public abstract void OnBlur(object pEvtObj);
        public abstract void OnError(string description, string url, int line);
        public abstract void OnResize(object pEvtObj);
        public abstract void OnScroll(object pEvtObj);
        public abstract void OnBeforeUnload(object pEvtObj);
        public abstract void OnBeforePrint(object pEvtObj);
        public abstract void OnAfterPrint(object pEvtObj);
        public abstract void OnClick(object pEvtObj, OBDELIXCancelEventArgs e);
        public abstract void OnDblClick(object pEvtObj, OBDELIXCancelEventArgs e);
        public abstract void OnKeyDown(object pEvtObj);
        public abstract void OnKeyUp(object pEvtObj);
        public abstract void OnKeyPress(object pEvtObj, OBDELIXCancelEventArgs e);
        public abstract void OnMouseDown(object pEvtObj);
        public abstract void OnMouseMove(object pEvtObj);
        public abstract void OnMouseUp(object pEvtObj);
        public abstract void OnMouseOut(object pEvtObj);
        public abstract void OnMouseOver(object pEvtObj);
        public abstract void OnReadyStateChange(object pEvtObj);

        /// <summary>
        /// More abstract handlers of the same two shapes: event object only, or event object with
        /// an OBDELIXCancelEventArgs.
        /// </summary>
        public abstract void OnBeforeUpdate(object pEvtObj, OBDELIXCancelEventArgs e);
        public abstract void OnAfterUpdate(object pEvtObj);
        public abstract void OnRowExit(object pEvtObj, OBDELIXCancelEventArgs e);
        public abstract void OnRowEnter(object pEvtObj);
        public abstract void OnDragStart(object pEvtObj, OBDELIXCancelEventArgs e);
        public abstract void OnSelectStart(object pEvtObj, OBDELIXCancelEventArgs e);
        public abstract void OnErrorUpdate(object pEvtObj, OBDELIXCancelEventArgs e);
        public abstract void OnContextMenu(object pEvtObj, OBDELIXCancelEventArgs e);
        public abstract void OnStop(object pEvtObj, OBDELIXCancelEventArgs e);
        public abstract void OnRowsDelete(object pEvtObj);
        public abstract void OnRowsInserted(object pEvtObj);
        public abstract void OnCellChange(object pEvtObj);
        public abstract void OnPropertyChange(object pEvtObj);
        public abstract void OnDatasetChanged(object pEvtObj);
        public abstract void OnDataAvailable(object pEvtObj);
        public abstract void OnDatasetComplete(object pEvtObj);
        public abstract void OnBeforeEditFocus(object pEvtObj);

        /// <summary>
        /// Further abstract handlers; each sink helper receives this instance in its constructor,
        /// so all of them share one handler object.
        /// </summary>
        public abstract void OnSelectionChange(object pEvtObj);
        public abstract void OnControlSelect(object pEvtObj, OBDELIXCancelEventArgs e);
        public abstract void OnMouseWheel(object pEvtObj, OBDELIXCancelEventArgs e);
        public abstract void OnFocusIn(object pEvtObj);
        public abstract void OnFocusOut(object pEvtObj);
        public abstract void OnActivate(object pEvtObj);
        public abstract void OnDeactivate(object pEvtObj);
        public abstract void OnBeforeActivate(object pEvtObj, OBDELIXCancelEventArgs e);
        public abstract void OnBeforeDeactivate(object pEvtObj, OBDELIXCancelEventArgs e);
        public abstract void OnFilterChange(object pEvtObj);
        public abstract void OnLoseCapture(object pEvtObj);
        public abstract void OnDrag(object pEvtObj, OBDELIXCancelEventArgs e);
        public abstract void OnDragEnd(object pEvtObj);
        public abstract void OnDragEnter(object pEvtObj, OBDELIXCancelEventArgs e);
        public abstract void OnDragOver(object pEvtObj, OBDELIXCancelEventArgs e);
        public abstract void OnDragLeave(object pEvtObj);
        public abstract void OnDrop(object pEvtObj, OBDELIXCancelEventArgs e);
        public abstract void OnBeforeCut(object pEvtObj, OBDELIXCancelEventArgs e);
        public abstract void OnCut(object pEvtObj, OBDELIXCancelEventArgs e);
        public abstract void OnBeforeCopy(object pEvtObj, OBDELIXCancelEventArgs e);
        public abstract void OnCopy(object pEvtObj, OBDELIXCancelEventArgs e);
        public abstract void OnBeforePaste(object pEvtObj, OBDELIXCancelEventArgs e);
        public abstract void OnPaste(object pEvtObj, OBDELIXCancelEventArgs e);
        public abstract void OnLayoutComplete(object pEvtObj);
        public abstract void OnPage(object pEvtObj);

        /// <summary>
        /// Last group of abstract handlers; the ones taking an OBDELIXCancelEventArgs follow the
        /// same shape as above.
        /// </summary>
        public abstract void OnMouseEnter(object pEvtObj);
        public abstract void OnMouseLeave(object pEvtObj);
        public abstract void OnMove(object pEvtObj);
        public abstract void OnMoveStart(object pEvtObj, OBDELIXCancelEventArgs e);
        public abstract void OnMoveEnd(object pEvtObj);
        public abstract void OnResizeStart(object pEvtObj, OBDELIXCancelEventArgs e);
        public abstract void OnResizeEnd(object pEvtObj);

        /// <summary>
        /// Same as the two-argument constructor with ie8support false.
        /// </summary>
        public ADXIEHTMLEvents(IRemoteModule module)
            : this(module, false)
        {
        }

        /// <summary>
        /// Throws ApplicationException when module is null, so later code uses module without
        /// checking it. The record list starts empty, and nothing is connected until ConnectTo or
        /// ConnectUrl runs.
        /// </summary>
        public ADXIEHTMLEvents(IRemoteModule module, bool ie8support)
        {
            if (module == null)
                throw new ApplicationException("The reference is not set.");
            this.module = module;
            this.ie8support = ie8support;

            eventsDataList = new List<EventsData>();
        }

        /// <summary>
        /// The finalizer runs Dispose. That reaches Disconnect only when module is not a remoting
        /// transparent proxy and disposed is still false.
        /// </summary>
        ~ADXIEHTMLEvents()
        {
            this.Dispose();
        }

        /// <summary>
        /// When module is a remoting transparent proxy, Free is not called at all: the records,
        /// sinks and GCHandles stay as they are, yet finalization is still suppressed.
        /// </summary>
        public void Dispose()
        {
            if (!RemotingServices.IsTransparentProxy(this.module))
                this.Free();
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Guarded by disposed, so this path runs Disconnect at most once per instance. Disconnect
        /// itself can still be called directly any number of times.
        /// </summary>
        private void Free()
        {
            if (!this.disposed)
            {
                this.disposed = true;

                this.Disconnect();
            }
        }

        /// <summary>
        /// Module given to the constructor; it is never null.
        /// </summary>
        public IRemoteModule Module
        {
            get { return this.module; }
        }

        /// <summary>
        /// Drops every existing record first, then finds the browser from a document object. The
        /// parentWindow of pDisp gives the HTML window, and HtmlWindowToHtmlWebBrowser asks that
        /// window's service provider for the browser. Any failure leaves webBrowser null, and the
        /// method returns with an empty list. On success the browser becomes the single main
        /// record, keyed by its IUnknown address and wired to targets.
        /// </summary>
        public void ConnectTo(object pDisp, ADXIEHTMLSupportedEvents targets)
        {
            // Runs before any lookup, so a failed lookup below still leaves the instance with no
            // connections at all.
            this.Disconnect();

            object spWindow = null;
            object webBrowser = null;
            try
            {
                // Late-bound property read through IDispatch. It throws when pDisp has no
                // parentWindow, and a null pDisp throws on GetType; the empty catch turns both
                // into "no connection".
                spWindow = pDisp.GetType().InvokeMember("parentWindow", System.Reflection.BindingFlags.GetProperty, null, pDisp, null);
                webBrowser = HtmlWindowToHtmlWebBrowser(spWindow);
            }
            catch { }
            if (webBrowser != null)
            {
                string locationUrl = string.Empty;
                try
                {
                    locationUrl = (string)webBrowser.GetType().InvokeMember("LocationURL", System.Reflection.BindingFlags.GetProperty, null, webBrowser, null);
                    if (Globals.IndexOfOBDELIXString(locationUrl, "file://") > -1)
                    {
                        locationUrl = locationUrl.Replace("file:///", string.Empty);
                        locationUrl = locationUrl.Replace("file://", string.Empty);
                        locationUrl = locationUrl.Replace("/", "\\");
                    }
                }
                catch { }

                // An empty URL, or a failed LocationURL read, creates no record even though a
                // browser was found.
                if (!string.IsNullOrEmpty(locationUrl))
                {
                    // Lower-cased so it has the same form as the live URLs DisconnectUrl
                    // normalizes before comparing.
                    locationUrl = locationUrl.ToLowerInvariant();

                    // CreateDataInstance only builds the sinks. ConnectToBrowser does the wiring
                    // and returns the updated copy, which is what gets stored.
                    EventsData data = CreateDataInstance(webBrowser, locationUrl, true, GetBrowserId(webBrowser));
                    this.eventsDataList.Add(ConnectToBrowser(data, targets));
                }
            }
        }

        /// <summary>
        /// Builds an unwired record with window and document sinks, a new GCHandle for each, and
        /// empty helper and handle lists. Each call allocates two GCHandles that stay allocated
        /// until ReleaseConnection frees them. The owner argument becomes mainBrowser.
        /// </summary>
        private EventsData CreateDataInstance(object pDisp, string url, bool owner, long browserId)
        {
            EventsData data = new EventsData();
            data.window = new HTMLWindowEvents_SinkHelper(this.module, this, ie8support);
            data.windowHandle = GCHandle.Alloc(data.window);
            data.document = new HTMLDocumentEvents_SinkHelper(this.module, this, ie8support);
            data.documentHandle = GCHandle.Alloc(data.document);
            data.helpers = new SortedList<string, ADXIEHTMLEvents_BaseLogic>();
            data.handles = new SortedList<string, GCHandle>();
            data.mainBrowser = owner;
            data.pdisp = pDisp;
            data.locationUrl = url;
            data.browserId = browserId;
            return data;
        }

        /// <summary>
        /// Stores a record for pDisp at url, replacing any record with the same IUnknown address.
        /// With owner set and connectEvents clear, all records are dropped first and an unwired
        /// main record is stored. With connectEvents set, the new record is wired to targets. If it
        /// is not the owner, the first main record is then released and rebuilt wired, ending up
        /// last in the list.
        /// </summary>
        public void ConnectUrl(object pDisp, string url, ADXIEHTMLSupportedEvents targets, bool owner, bool connectEvents)
        {
            EventsData data;
            bool found = false;
            int index = -1;
            // Computed before anything is released, so it identifies pDisp itself and is reused
            // for the new record.
            long browserId = GetBrowserId(pDisp);
            // This branch leaves found false, so the removal below is skipped; Disconnect has
            // already emptied the list.
            if (owner && !connectEvents)
            {
                this.Disconnect();
            }
            else
            {
                // Linear search by numeric id. A second call for the same browser replaces its
                // record instead of adding a duplicate, and only the first match is removed.
                for (int i = 0; i < this.eventsDataList.Count; i++)
                {
                    data = this.eventsDataList[i];
                    if (data.browserId == browserId)
                    {
                        found = true;
                        index = i;
                        break;
                    }
                }
            }
            if (found)
            {
                // Frees the old record's GCHandles and disposes its sinks before the list entry is
                // dropped.
                ReleaseConnection(this.eventsDataList[index]);
                this.eventsDataList.RemoveAt(index);
            }
            
            data = CreateDataInstance(pDisp, url, owner, browserId);
            // With connectEvents clear, the record is stored with htmlDocument null and
            // isDocConnected false. A later RefreshUrls wires it like any other record.
            if (connectEvents)
                this.eventsDataList.Add(ConnectToBrowser(data, targets));
            else
                this.eventsDataList.Add(data);

            // Worked example: the list is [main A] and ConnectUrl(B, url, targets, false, true)
            // runs. No B is found, so a wired B is added. Then A is found at index 0, released,
            // removed, and a rebuilt wired A is appended, leaving [B, A].
            if (!owner)
            {
                if (connectEvents)
                {
                    int index2 = -1;
                    for (int i = 0; i < this.eventsDataList.Count; i++)
                    {
                        data = this.eventsDataList[i];
                        if (data.mainBrowser)
                        {
                            index2 = i;
                            break;
                        }
                    }
                    if (index2 != -1)
                    {
                        data = this.eventsDataList[index2];
                        // The browser, URL and id are copied out before ReleaseConnection, because
                        // the rebuilt record needs the same three values.
                        pDisp = data.pdisp;
                        url = data.locationUrl;
                        browserId = data.browserId;
                        
                        ReleaseConnection(this.eventsDataList[index2]);
                        this.eventsDataList.RemoveAt(index2);

                        // owner is passed as true, so the rebuilt record is still found as the
                        // main record on the next non-owner call.
                        data = CreateDataInstance(pDisp, url, true, browserId);
                        this.eventsDataList.Add(ConnectToBrowser(data, targets));
                    }
                }
            }
        }

        /// <summary>
        /// Walks the child windows of the module's IE server window and reports whether any of them
        /// has the window class "Shell Embedding". The callback returns false on the first match,
        /// which stops EnumChildWindows early, and true to continue.
        /// </summary>
        private bool IsShellEmbedding()
        {
            bool found = false;
            Win32.EnumWindowsCallback feedback = delegate(IntPtr hWndEnum, IntPtr param)
            {
                // A 256-character buffer; GetClassName truncates longer class names to fit, which
                // cannot affect a match with the short name compared here.
                StringBuilder className = new StringBuilder(256);
                Win32.GetClassName(hWndEnum, className, className.Capacity);
                if (Globals.CompareOBDELIXStrings(className.ToString(), "Shell Embedding"))
                {
                    // The anonymous delegate writes the captured local found, which is read after
                    // EnumChildWindows returns, since the enumeration is synchronous.
                    found = true;
                    return false;
                }
                return true;
            };
            Win32.EnumChildWindows(this.module.IEServerHandle, feedback, IntPtr.Zero);
            return found;
        }

        /// <summary>
        /// Wires one record to targets and returns the updated copy, which callers must store. It
        /// reads pdisp's Document late bound. If that is an IHTMLDocument2, it connects the
        /// document sink when seDocument is set and the window sink when seWindow is set. It walks
        /// all elements when any higher target bit is set. If nothing can be read, the record comes
        /// back with htmlDocument null and no sinks connected.
        /// </summary>
        private EventsData ConnectToBrowser(EventsData data, ADXIEHTMLSupportedEvents targets)
        {
            // Cleared first, so a record reused by RefreshUrls does not keep an earlier document
            // when the reads below fail or return early.
            data.htmlDocument = null;
            try
            {
                // For IE version 8 or lower, when a Shell Embedding child window exists, the
                // record is returned unwired with htmlDocument null.
                if (this.module.GetIEVersion() <= 8)
                {
                    if (this.IsShellEmbedding())
                        return data;
                }
                data.htmlDocument = data.pdisp.GetType().InvokeMember("Document", System.Reflection.BindingFlags.GetProperty, null, data.pdisp, null);
            }
            catch { }
            // A document that is not an IHTMLDocument2 stays in htmlDocument, but nothing is
            // connected to it.
            if (data.htmlDocument != null && data.htmlDocument is IHTMLDocument2)
            {
                if ((targets & ADXIEHTMLSupportedEvents.seDocument) == ADXIEHTMLSupportedEvents.seDocument)
                    data.isDocConnected = data.document.ConnectTo(data.htmlDocument);
                if ((targets & ADXIEHTMLSupportedEvents.seWindow) == ADXIEHTMLSupportedEvents.seWindow)
                {
                    object spWindow = null;
                    try
                    {
                        // The window sink connects to the document's parentWindow, not to pdisp. A
                        // failed read only skips the window sink; the document sink and element
                        // walk are unaffected.
                        spWindow = data.htmlDocument.GetType().InvokeMember("parentWindow", System.Reflection.BindingFlags.GetProperty, null, data.htmlDocument, null);
                    }
                    catch { }
                    if (spWindow != null)
                        data.window.ConnectTo(spWindow);
                }
                // Shifting out the two lowest bits tests whether any other target bit is set. A
                // targets value of 3 gives 0 and skips the element walk, while 4 gives 1 and 11
                // gives 2, both starting it.
                long longer = (long)targets >> 2;
                if (longer != 0)
                    data = ConnectToAll(data, targets);
            }
            return data;
        }

        /// <summary>
        /// Rewires every record, for example with new targets, while keeping the records. For each
        /// record, the window and document sinks are detached, the element helpers and their
        /// GCHandles are freed, and ConnectToBrowser runs again. Sinks, sink handles, browser ids,
        /// URLs and the main flag survive. A new list is built because the records are struct
        /// copies that must be stored again.
        /// </summary>
        public void RefreshUrls(ADXIEHTMLSupportedEvents targets)
        {
            EventsData data;
            List<EventsData> newList = new List<EventsData>();
            for (int i = 0; i < this.eventsDataList.Count; i++)
            {
                data = this.eventsDataList[i];
                // The sinks are only detached through RemoveConnection and kept, unlike in
                // ReleaseConnection, which disposes them. ConnectToBrowser then connects the same
                // sink objects again.
                if (data.window != null)
                    data.window.RemoveConnection();
                if (data.document != null)
                    data.document.RemoveConnection();
                data.htmlDocument = null;
                if (data.helpers != null && data.handles != null)
                {
                    // Indexes both sorted lists with the same j. This is valid because helpers and
                    // handles always receive the same keys together in ConnectToAll.
                    for (int j = 0; j < data.helpers.Count; j++)
                    {
                        GCHandle handle = data.handles.Values[j];
                        if (handle.IsAllocated)
                            data.handles.Values[j].Free();
                        // Each helper is disposed after its handle is freed. The lists are cleared
                        // afterwards, so ConnectToAll creates fresh helpers on the next walk.
                        data.helpers.Values[j].Dispose();
                    }
                    data.helpers.Clear();
                    data.handles.Clear();
                }

                // ConnectToBrowser reads Document again, so a browser that has loaded a new page
                // gets its current document wired.
                newList.Add(ConnectToBrowser(data, targets));
            }
            this.eventsDataList.Clear();
            this.eventsDataList = newList;
        }

        /// <summary>
        /// Gets a window's document. It first reads the window's own document property late bound.
        /// If that throws, it goes through the browser found via the window's service provider and
        /// reads its Document property. It returns null when both fail.
        /// </summary>
        private object HtmlWindowToHtmlDocument(object spWindow)
        {
            object spDocument;
            try
            {
                spDocument = spWindow.GetType().InvokeMember("document", BindingFlags.GetProperty, null, spWindow, null);
                return spDocument;
            }
            catch { }
            object spWebBrowser = this.HtmlWindowToHtmlWebBrowser(spWindow);
            if (spWebBrowser != null)
            {
                object spHtmlDocument;
                try
                {
                    spHtmlDocument = spWebBrowser.GetType().InvokeMember("Document", BindingFlags.GetProperty, null, spWebBrowser, null);
                    return spHtmlDocument;
                }
                catch { }
            }
            return null;
        }

        /// <summary>
        /// Asks the window's COM service provider for the IID_IWebBrowserApp service with
        /// IID_IUnknown as the interface, so the browser comes back untyped. Success is judged only
        /// by whether pWebBrowser is non-null. A window that does not expose IServiceProviderCOM
        /// yields null.
        /// </summary>
        private object HtmlWindowToHtmlWebBrowser(object spWindow)
        {
            IServiceProviderCOM spServiceProvider = spWindow as IServiceProviderCOM;
            if (spServiceProvider != null)
            {
                Guid iidWebBrowserApp = ExplorerGUIDs.IID_IWebBrowserApp;
                Guid iidWebBrowser2 = ExplorerGUIDs.IID_IUnknown;
                object pWebBrowser;
                spServiceProvider.QueryService(ref iidWebBrowserApp, ref iidWebBrowser2, out pWebBrowser);
                if (pWebBrowser != null)
                    return pWebBrowser;
            }
            return null;
        }

        /// <summary>
        /// Walks every element of data.htmlDocument through its all collection and connects a sink
        /// helper to each element whose kind has its bit set in targets. Helpers are created
        /// lazily, one per kind key, in the shared helpers and handles lists, and reused for later
        /// elements of that kind. Frames and iframes are walked recursively with a copy of the
        /// record. Unconnected elements are released at once, and the collection and its enumerator
        /// are released at the end.
        /// </summary>
        private EventsData ConnectToAll(EventsData data, ADXIEHTMLSupportedEvents targets)
        {
            IEnumerator enumObject = null;
            object allDocument = null;
            // The frame recursion can pass a copy whose frame document is null; ConnectToBrowser
            // only calls this with a document.
            if (data.htmlDocument == null)
                return data;
            try
            {
                try
                {
                    // The collection and its enumerator are obtained late bound. If either step
                    // fails, enumObject stays null and the walk is skipped, but allDocument is
                    // still released in the finally block.
                    allDocument = data.htmlDocument.GetType().InvokeMember("all", System.Reflection.BindingFlags.GetProperty, null, data.htmlDocument, null);
                    enumObject = allDocument.GetType().InvokeMember("GetEnumerator", System.Reflection.BindingFlags.InvokeMethod, null, allDocument, null) as IEnumerator;
                }
                catch { }
                if (enumObject != null)
                {
                    bool connected;
                    object element = null;
                    // An exception escaping one element's try ends the whole walk at the outer
                    // catch, after that element's finally has run. Elements connected earlier stay
                    // connected.
                    while (enumObject.MoveNext())
                    {
                        // Reset for each element; the finally block below keeps the COM reference
                        // only for elements a helper accepted.
                        connected = false;
                        element = enumObject.Current;
                        try
                        {
                            if (element != null)
                            {
                                // Kinds are tested in this fixed order, and only the first
                                // matching interface counts. An element answering to more than one
                                // of these interfaces is handled by the earliest branch. An
                                // element matching none is released.
                                if (element is IHTMLSpanElement)
                                {
                                    // Span elements use the generic HTMLElementEvents_SinkHelper
                                    // under the key "Span". With seSpan clear, connected stays
                                    // false and the element is released.
                                    if ((targets & ADXIEHTMLSupportedEvents.seSpan) == ADXIEHTMLSupportedEvents.seSpan)
                                    {
                                        ADXIEHTMLEvents_BaseLogic elementHolder = null;
                                        // Lazy creation: the first span makes the helper and its
                                        // GCHandle, and later spans in this document or its frames
                                        // reuse both.
                                        if (data.helpers.ContainsKey("Span"))
                                            elementHolder = data.helpers["Span"];
                                        else
                                        {
                                            elementHolder = new HTMLElementEvents_SinkHelper(this.module, this, ie8support);
                                            data.helpers.Add("Span", elementHolder);
                                            data.handles.Add("Span", GCHandle.Alloc(elementHolder));
                                        }
                                        // connected carries ConnectTo's answer to the finally
                                        // block; false means the element reference is released
                                        // there.
                                        connected = elementHolder.ConnectTo(element);
                                    }
                                }
                                else if (element is IHTMLAnchorElement)
                                {
                                    // Anchors get the dedicated HTMLAnchorEvents_SinkHelper under
                                    // the key "Anchor".
                                    if ((targets & ADXIEHTMLSupportedEvents.seAnchors) == ADXIEHTMLSupportedEvents.seAnchors)
                                    {
                                        ADXIEHTMLEvents_BaseLogic elementHolder = null;
                                        if (data.helpers.ContainsKey("Anchor"))
                                            elementHolder = data.helpers["Anchor"];
                                        else
                                        {
                                            elementHolder = new HTMLAnchorEvents_SinkHelper(this.module, this, ie8support);
                                            data.helpers.Add("Anchor", elementHolder);
                                            data.handles.Add("Anchor", GCHandle.Alloc(elementHolder));
                                        }
                                        connected = elementHolder.ConnectTo(element);
                                    }
                                }
                                else if (element is IHTMLAreaElement)
                                {
                                    // Area elements get HTMLAreaElementEvents_SinkHelper under the
                                    // key "Area".
                                    if ((targets & ADXIEHTMLSupportedEvents.seArea) == ADXIEHTMLSupportedEvents.seArea)
                                    {
                                        ADXIEHTMLEvents_BaseLogic elementHolder = null;
                                        if (data.helpers.ContainsKey("Area"))
                                            elementHolder = data.helpers["Area"];
                                        else
                                        {
                                            elementHolder = new HTMLAreaElementEvents_SinkHelper(this.module, this, ie8support);
                                            data.helpers.Add("Area", elementHolder);
                                            data.handles.Add("Area", GCHandle.Alloc(elementHolder));
                                        }
                                        connected = elementHolder.ConnectTo(element);
                                    }
                                }
                                else if (element is IHTMLButtonElement)
                                {
                                    // Button elements use HTMLButtonEvents_SinkHelper, the same
                                    // class as input buttons, but a separate instance under the
                                    // key "Button".
                                    if ((targets & ADXIEHTMLSupportedEvents.seButton) == ADXIEHTMLSupportedEvents.seButton)
                                    {
                                        ADXIEHTMLEvents_BaseLogic elementHolder = null;
                                        if (data.helpers.ContainsKey("Button"))
                                            elementHolder = data.helpers["Button"];
                                        else
                                        {
                                            elementHolder = new HTMLButtonEvents_SinkHelper(this.module, this, ie8support);
                                            data.helpers.Add("Button", elementHolder);
                                            data.handles.Add("Button", GCHandle.Alloc(elementHolder));
                                        }
                                        connected = elementHolder.ConnectTo(element);
                                    }
                                }
                                else if (element is IHTMLFrameElement)
                                {
                                    // Frames use HTMLControlElementEvents_SinkHelper under the key
                                    // "Frame". After a successful connect, the frame's own
                                    // document is walked as well.
                                    if ((targets & ADXIEHTMLSupportedEvents.seFrame) == ADXIEHTMLSupportedEvents.seFrame)
                                    {
                                        ADXIEHTMLEvents_BaseLogic elementHolder = null;
                                        if (data.helpers.ContainsKey("Frame"))
                                            elementHolder = data.helpers["Frame"];
                                        else
                                        {
                                            elementHolder = new HTMLControlElementEvents_SinkHelper(this.module, this, ie8support);
                                            data.helpers.Add("Frame", elementHolder);
                                            data.handles.Add("Frame", GCHandle.Alloc(elementHolder));
                                        }
                                        connected = elementHolder.ConnectTo(element);
                                        if (connected)
                                        {
                                            // Copy of the record whose htmlDocument is the frame's
                                            // document. Its helpers and handles are the same list
                                            // objects, so helpers found or created inside the
                                            // frame land in this record, and the returned copy is
                                            // not kept. The guard tests the copy's document sink,
                                            // inherited from the parent record. ConnectToAll
                                            // returns at once when the frame document is null.
                                            EventsData nextData = data;
                                            // If reading contentWindow throws inside
                                            // GetFrameDocument, the exception reaches the outer
                                            // catch and the walk of this document ends.
                                            nextData.htmlDocument = GetFrameDocument(element);
                                            if (nextData.document != null)
                                                ConnectToAll(nextData, targets);
                                        }
                                    }
                                }
                                else if (element is IHTMLFrameSetElement)
                                {
                                    // Framesets share HTMLControlElementEvents_SinkHelper with
                                    // frames but get their own instance under the key "FrameSet".
                                    // Unlike frames, nothing inside them is walked recursively.
                                    if ((targets & ADXIEHTMLSupportedEvents.seFrameSet) == ADXIEHTMLSupportedEvents.seFrameSet)
                                    {
                                        ADXIEHTMLEvents_BaseLogic elementHolder = null;
                                        if (data.helpers.ContainsKey("FrameSet"))
                                            elementHolder = data.helpers["FrameSet"];
                                        else
                                        {
                                            elementHolder = new HTMLControlElementEvents_SinkHelper(this.module, this, ie8support);
                                            data.helpers.Add("FrameSet", elementHolder);
                                            data.handles.Add("FrameSet", GCHandle.Alloc(elementHolder));
                                        }
                                        connected = elementHolder.ConnectTo(element);
                                    }
                                }
                                else if (element is IHTMLFormElement)
                                {
                                    // Forms get HTMLFormElementEvents_SinkHelper under the key
                                    // "Form".
                                    if ((targets & ADXIEHTMLSupportedEvents.seForm) == ADXIEHTMLSupportedEvents.seForm)
                                    {
                                        ADXIEHTMLEvents_BaseLogic elementHolder = null;
                                        if (data.helpers.ContainsKey("Form"))
                                            elementHolder = data.helpers["Form"];
                                        else
                                        {
                                            elementHolder = new HTMLFormElementEvents_SinkHelper(this.module, this, ie8support);
                                            data.helpers.Add("Form", elementHolder);
                                            data.handles.Add("Form", GCHandle.Alloc(elementHolder));
                                        }
                                        connected = elementHolder.ConnectTo(element);
                                    }
                                }
                                else if (element is IHTMLImgElement)
                                {
                                    // Images get HTMLImgElementEvents_SinkHelper under the key
                                    // "Img", a key that differs from the flag name seImage.
                                    if ((targets & ADXIEHTMLSupportedEvents.seImage) == ADXIEHTMLSupportedEvents.seImage)
                                    {
                                        ADXIEHTMLEvents_BaseLogic elementHolder = null;
                                        if (data.helpers.ContainsKey("Img"))
                                            elementHolder = data.helpers["Img"];
                                        else
                                        {
                                            elementHolder = new HTMLImgElementEvents_SinkHelper(this.module, this, ie8support);
                                            data.helpers.Add("Img", elementHolder);
                                            data.handles.Add("Img", GCHandle.Alloc(elementHolder));
                                        }
                                        connected = elementHolder.ConnectTo(element);
                                    }
                                }
                                else if (element is IHTMLInputButtonElement)
                                {
                                    // Tested before the input file, input image and input text
                                    // interfaces. An input element exposing
                                    // IHTMLInputButtonElement is handled here even if it also
                                    // exposes those, and it uses a second
                                    // HTMLButtonEvents_SinkHelper under the key "InputButton".
                                    if ((targets & ADXIEHTMLSupportedEvents.seInputButton) == ADXIEHTMLSupportedEvents.seInputButton)
                                    {
                                        ADXIEHTMLEvents_BaseLogic elementHolder = null;
                                        if (data.helpers.ContainsKey("InputButton"))
                                            elementHolder = data.helpers["InputButton"];
                                        else
                                        {
                                            elementHolder = new HTMLButtonEvents_SinkHelper(this.module, this, ie8support);
                                            data.helpers.Add("InputButton", elementHolder);
                                            data.handles.Add("InputButton", GCHandle.Alloc(elementHolder));
                                        }
                                        connected = elementHolder.ConnectTo(element);
                                    }
                                }
                                else if (element is IHTMLInputFileElement)
                                {
                                    // File inputs get HTMLInputFileElementEvents_SinkHelper under
                                    // the key "InputFile"; they are reached only when the input
                                    // button test failed.
                                    if ((targets & ADXIEHTMLSupportedEvents.seInputFile) == ADXIEHTMLSupportedEvents.seInputFile)
                                    {
                                        ADXIEHTMLEvents_BaseLogic elementHolder = null;
                                        if (data.helpers.ContainsKey("InputFile"))
                                            elementHolder = data.helpers["InputFile"];
                                        else
                                        {
                                            elementHolder = new HTMLInputFileElementEvents_SinkHelper(this.module, this, ie8support);
                                            data.helpers.Add("InputFile", elementHolder);
                                            data.handles.Add("InputFile", GCHandle.Alloc(elementHolder));
                                        }
                                        connected = elementHolder.ConnectTo(element);
                                    }
                                }
                                else if (element is IHTMLInputImage)
                                {
                                    // Image inputs get HTMLInputImageEvents_SinkHelper under the
                                    // key "InputImage".
                                    if ((targets & ADXIEHTMLSupportedEvents.seInputImage) == ADXIEHTMLSupportedEvents.seInputImage)
                                    {
                                        ADXIEHTMLEvents_BaseLogic elementHolder = null;
                                        if (data.helpers.ContainsKey("InputImage"))
                                            elementHolder = data.helpers["InputImage"];
                                        else
                                        {
                                            elementHolder = new HTMLInputImageEvents_SinkHelper(this.module, this, ie8support);
                                            data.helpers.Add("InputImage", elementHolder);
                                            data.handles.Add("InputImage", GCHandle.Alloc(elementHolder));
                                        }
                                        connected = elementHolder.ConnectTo(element);
                                    }
                                }
                                else if (element is IHTMLInputTextElement)
                                {
                                    // Text inputs use HTMLInputTextElementEvents_SinkHelper; text
                                    // areas use the same class under their own key further down.
                                    if ((targets & ADXIEHTMLSupportedEvents.seInputText) == ADXIEHTMLSupportedEvents.seInputText)
                                    {
                                        ADXIEHTMLEvents_BaseLogic elementHolder = null;
                                        if (data.helpers.ContainsKey("InputText"))
                                            elementHolder = data.helpers["InputText"];
                                        else
                                        {
                                            elementHolder = new HTMLInputTextElementEvents_SinkHelper(this.module, this, ie8support);
                                            data.helpers.Add("InputText", elementHolder);
                                            data.handles.Add("InputText", GCHandle.Alloc(elementHolder));
                                        }
                                        connected = elementHolder.ConnectTo(element);
                                    }
                                }
                                else if (element is IHTMLLabelElement)
                                {
                                    // Labels get HTMLLabelEvents_SinkHelper under the key "Label".
                                    if ((targets & ADXIEHTMLSupportedEvents.seLabel) == ADXIEHTMLSupportedEvents.seLabel)
                                    {
                                        ADXIEHTMLEvents_BaseLogic elementHolder = null;
                                        if (data.helpers.ContainsKey("Label"))
                                            elementHolder = data.helpers["Label"];
                                        else
                                        {
                                            elementHolder = new HTMLLabelEvents_SinkHelper(this.module, this, ie8support);
                                            data.helpers.Add("Label", elementHolder);
                                            data.handles.Add("Label", GCHandle.Alloc(elementHolder));
                                        }
                                        connected = elementHolder.ConnectTo(element);
                                    }
                                }
                                else if (element is IHTMLLinkElement)
                                {
                                    // Link elements get HTMLLinkElementEvents_SinkHelper under the
                                    // key "Link".
                                    if ((targets & ADXIEHTMLSupportedEvents.seLink) == ADXIEHTMLSupportedEvents.seLink)
                                    {
                                        ADXIEHTMLEvents_BaseLogic elementHolder = null;
                                        if (data.helpers.ContainsKey("Link"))
                                            elementHolder = data.helpers["Link"];
                                        else
                                        {
                                            elementHolder = new HTMLLinkElementEvents_SinkHelper(this.module, this, ie8support);
                                            data.helpers.Add("Link", elementHolder);
                                            data.handles.Add("Link", GCHandle.Alloc(elementHolder));
                                        }
                                        connected = elementHolder.ConnectTo(element);
                                    }
                                }
                                else if (element is IHTMLListElement)
                                {
                                    // Lists use the generic HTMLElementEvents_SinkHelper under the
                                    // key "List". This test precedes the LI and UList tests, so an
                                    // element exposing IHTMLListElement as well is handled here.
                                    if ((targets & ADXIEHTMLSupportedEvents.seList) == ADXIEHTMLSupportedEvents.seList)
                                    {
                                        ADXIEHTMLEvents_BaseLogic elementHolder = null;
                                        if (data.helpers.ContainsKey("List"))
                                            elementHolder = data.helpers["List"];
                                        else
                                        {
                                            elementHolder = new HTMLElementEvents_SinkHelper(this.module, this, ie8support);
                                            data.helpers.Add("List", elementHolder);
                                            data.handles.Add("List", GCHandle.Alloc(elementHolder));
                                        }
                                        connected = elementHolder.ConnectTo(element);
                                    }
                                }
                                else if (element is IHTMLMapElement)
                                {
                                    // Map elements get HTMLMapElementEvents_SinkHelper under the
                                    // key "Map".
                                    if ((targets & ADXIEHTMLSupportedEvents.seMap) == ADXIEHTMLSupportedEvents.seMap)
                                    {
                                        ADXIEHTMLEvents_BaseLogic elementHolder = null;
                                        if (data.helpers.ContainsKey("Map"))
                                            elementHolder = data.helpers["Map"];
                                        else
                                        {
                                            elementHolder = new HTMLMapElementEvents_SinkHelper(this.module, this, ie8support);
                                            data.helpers.Add("Map", elementHolder);
                                            data.handles.Add("Map", GCHandle.Alloc(elementHolder));
                                        }
                                        connected = elementHolder.ConnectTo(element);
                                    }
                                }
                                else if (element is IHTMLMarqueeElement)
                                {
                                    // Marquee elements get HTMLMarqueeElementEvents_SinkHelper
                                    // under the key "Marquee".
                                    if ((targets & ADXIEHTMLSupportedEvents.seMarquee) == ADXIEHTMLSupportedEvents.seMarquee)
                                    {
                                        ADXIEHTMLEvents_BaseLogic elementHolder = null;
                                        if (data.helpers.ContainsKey("Marquee"))
                                            elementHolder = data.helpers["Marquee"];
                                        else
                                        {
                                            elementHolder = new HTMLMarqueeElementEvents_SinkHelper(this.module, this, ie8support);
                                            data.helpers.Add("Marquee", elementHolder);
                                            data.handles.Add("Marquee", GCHandle.Alloc(elementHolder));
                                        }
                                        connected = elementHolder.ConnectTo(element);
                                    }
                                }
                                else if (element is IHTMLObjectElement)
                                {
                                    // Object elements get HTMLObjectElementEvents_SinkHelper under
                                    // the key "Object".
                                    if ((targets & ADXIEHTMLSupportedEvents.seObject) == ADXIEHTMLSupportedEvents.seObject)
                                    {
                                        ADXIEHTMLEvents_BaseLogic elementHolder = null;
                                        if (data.helpers.ContainsKey("Object"))
                                            elementHolder = data.helpers["Object"];
                                        else
                                        {
                                            elementHolder = new HTMLObjectElementEvents_SinkHelper(this.module, this, ie8support);
                                            data.helpers.Add("Object", elementHolder);
                                            data.handles.Add("Object", GCHandle.Alloc(elementHolder));
                                        }
                                        connected = elementHolder.ConnectTo(element);
                                    }
                                }
                                else if (element is IHTMLOptionButtonElement)
                                {
                                    // Option buttons are tested before IHTMLOptionElement and use
                                    // HTMLOptionButtonElementEvents_SinkHelper under the key
                                    // "OptionButton".
                                    if ((targets & ADXIEHTMLSupportedEvents.seOptionButton) == ADXIEHTMLSupportedEvents.seOptionButton)
                                    {
                                        ADXIEHTMLEvents_BaseLogic elementHolder = null;
                                        if (data.helpers.ContainsKey("OptionButton"))
                                            elementHolder = data.helpers["OptionButton"];
                                        else
                                        {
                                            elementHolder = new HTMLOptionButtonElementEvents_SinkHelper(this.module, this, ie8support);
                                            data.helpers.Add("OptionButton", elementHolder);
                                            data.handles.Add("OptionButton", GCHandle.Alloc(elementHolder));
                                        }
                                        connected = elementHolder.ConnectTo(element);
                                    }
                                }
                                else if (element is IHTMLOptionElement)
                                {
                                    // Options, paragraphs, params and phrase elements below all
                                    // use the generic HTMLElementEvents_SinkHelper, each with its
                                    // own instance under its own key.
                                    if ((targets & ADXIEHTMLSupportedEvents.seOption) == ADXIEHTMLSupportedEvents.seOption)
                                    {
                                        ADXIEHTMLEvents_BaseLogic elementHolder = null;
                                        if (data.helpers.ContainsKey("Option"))
                                            elementHolder = data.helpers["Option"];
                                        else
                                        {
                                            elementHolder = new HTMLElementEvents_SinkHelper(this.module, this, ie8support);
                                            data.helpers.Add("Option", elementHolder);
                                            data.handles.Add("Option", GCHandle.Alloc(elementHolder));
                                        }
                                        connected = elementHolder.ConnectTo(element);
                                    }
                                }
                                else if (element is IHTMLParaElement)
                                {
                                    // Paragraph elements are held under the key "Para".
                                    if ((targets & ADXIEHTMLSupportedEvents.sePara) == ADXIEHTMLSupportedEvents.sePara)
                                    {
                                        ADXIEHTMLEvents_BaseLogic elementHolder = null;
                                        if (data.helpers.ContainsKey("Para"))
                                            elementHolder = data.helpers["Para"];
                                        else
                                        {
                                            elementHolder = new HTMLElementEvents_SinkHelper(this.module, this, ie8support);
                                            data.helpers.Add("Para", elementHolder);
                                            data.handles.Add("Para", GCHandle.Alloc(elementHolder));
                                        }
                                        connected = elementHolder.ConnectTo(element);
                                    }
                                }
                                else if (element is IHTMLParamElement)
                                {
                                    // Param elements are held under the key "Param".
                                    if ((targets & ADXIEHTMLSupportedEvents.seParam) == ADXIEHTMLSupportedEvents.seParam)
                                    {
                                        ADXIEHTMLEvents_BaseLogic elementHolder = null;
                                        if (data.helpers.ContainsKey("Param"))
                                            elementHolder = data.helpers["Param"];
                                        else
                                        {
                                            elementHolder = new HTMLElementEvents_SinkHelper(this.module, this, ie8support);
                                            data.helpers.Add("Param", elementHolder);
                                            data.handles.Add("Param", GCHandle.Alloc(elementHolder));
                                        }
                                        connected = elementHolder.ConnectTo(element);
                                    }
                                }
                                else if (element is IHTMLPhraseElement)
                                {
                                    // Phrase elements are held under the key "Phrase".
                                    if ((targets & ADXIEHTMLSupportedEvents.sePhrase) == ADXIEHTMLSupportedEvents.sePhrase)
                                    {
                                        ADXIEHTMLEvents_BaseLogic elementHolder = null;
                                        if (data.helpers.ContainsKey("Phrase"))
                                            elementHolder = data.helpers["Phrase"];
                                        else
                                        {
                                            elementHolder = new HTMLElementEvents_SinkHelper(this.module, this, ie8support);
                                            data.helpers.Add("Phrase", elementHolder);
                                            data.handles.Add("Phrase", GCHandle.Alloc(elementHolder));
                                        }
                                        connected = elementHolder.ConnectTo(element);
                                    }
                                }
                                else if (element is IHTMLScriptElement)
                                {
                                    // Script elements get HTMLScriptElementEvents_SinkHelper under
                                    // the key "Script".
                                    if ((targets & ADXIEHTMLSupportedEvents.seScript) == ADXIEHTMLSupportedEvents.seScript)
                                    {
                                        ADXIEHTMLEvents_BaseLogic elementHolder = null;
                                        if (data.helpers.ContainsKey("Script"))
                                            elementHolder = data.helpers["Script"];
                                        else
                                        {
                                            elementHolder = new HTMLScriptElementEvents_SinkHelper(this.module, this, ie8support);
                                            data.helpers.Add("Script", elementHolder);
                                            data.handles.Add("Script", GCHandle.Alloc(elementHolder));
                                        }
                                        connected = elementHolder.ConnectTo(element);
                                    }
                                }
                                else if (element is IHTMLSelectElement)
                                {
                                    // Select elements get HTMLSelectElementEvents_SinkHelper under
                                    // the key "Select".
                                    if ((targets & ADXIEHTMLSupportedEvents.seSelect) == ADXIEHTMLSupportedEvents.seSelect)
                                    {
                                        ADXIEHTMLEvents_BaseLogic elementHolder = null;
                                        if (data.helpers.ContainsKey("Select"))
                                            elementHolder = data.helpers["Select"];
                                        else
                                        {
                                            elementHolder = new HTMLSelectElementEvents_SinkHelper(this.module, this, ie8support);
                                            data.helpers.Add("Select", elementHolder);
                                            data.handles.Add("Select", GCHandle.Alloc(elementHolder));
                                        }
                                        connected = elementHolder.ConnectTo(element);
                                    }
                                }
                                else if (element is IHTMLStyleElement)
                                {
                                    // Style elements get HTMLStyleElementEvents_SinkHelper under
                                    // the key "Style".
                                    if ((targets & ADXIEHTMLSupportedEvents.seStyle) == ADXIEHTMLSupportedEvents.seStyle)
                                    {
                                        ADXIEHTMLEvents_BaseLogic elementHolder = null;
                                        if (data.helpers.ContainsKey("Style"))
                                            elementHolder = data.helpers["Style"];
                                        else
                                        {
                                            elementHolder = new HTMLStyleElementEvents_SinkHelper(this.module, this, ie8support);
                                            data.helpers.Add("Style", elementHolder);
                                            data.handles.Add("Style", GCHandle.Alloc(elementHolder));
                                        }
                                        connected = elementHolder.ConnectTo(element);
                                    }
                                }
                                else if (element is IHTMLTable)
                                {
                                    // Tables get HTMLTableEvents_SinkHelper under the key "Table".
                                    // Their caption, cell, column, row and section elements are
                                    // tested separately, each under its own key.
                                    if ((targets & ADXIEHTMLSupportedEvents.seTable) == ADXIEHTMLSupportedEvents.seTable)
                                    {
                                        ADXIEHTMLEvents_BaseLogic elementHolder = null;
                                        if (data.helpers.ContainsKey("Table"))
                                            elementHolder = data.helpers["Table"];
                                        else
                                        {
                                            elementHolder = new HTMLTableEvents_SinkHelper(this.module, this, ie8support);
                                            data.helpers.Add("Table", elementHolder);
                                            data.handles.Add("Table", GCHandle.Alloc(elementHolder));
                                        }
                                        connected = elementHolder.ConnectTo(element);
                                    }
                                }
                                else if (element is IHTMLTableCaption)
                                {
                                    // Captions use HTMLTextContainerEvents_SinkHelper, as do table
                                    // cells, body and fieldset elements, each with its own
                                    // instance.
                                    if ((targets & ADXIEHTMLSupportedEvents.seTableCaption) == ADXIEHTMLSupportedEvents.seTableCaption)
                                    {
                                        ADXIEHTMLEvents_BaseLogic elementHolder = null;
                                        if (data.helpers.ContainsKey("TableCaption"))
                                            elementHolder = data.helpers["TableCaption"];
                                        else
                                        {
                                            elementHolder = new HTMLTextContainerEvents_SinkHelper(this.module, this, ie8support);
                                            data.helpers.Add("TableCaption", elementHolder);
                                            data.handles.Add("TableCaption", GCHandle.Alloc(elementHolder));
                                        }
                                        connected = elementHolder.ConnectTo(element);
                                    }
                                }
                                else if (element is IHTMLTableCell)
                                {
                                    // Table cells are held under the key "TableCell" with a text
                                    // container helper.
                                    if ((targets & ADXIEHTMLSupportedEvents.seTableCell) == ADXIEHTMLSupportedEvents.seTableCell)
                                    {
                                        ADXIEHTMLEvents_BaseLogic elementHolder = null;
                                        if (data.helpers.ContainsKey("TableCell"))
                                            elementHolder = data.helpers["TableCell"];
                                        else
                                        {
                                            elementHolder = new HTMLTextContainerEvents_SinkHelper(this.module, this, ie8support);
                                            data.helpers.Add("TableCell", elementHolder);
                                            data.handles.Add("TableCell", GCHandle.Alloc(elementHolder));
                                        }
                                        connected = elementHolder.ConnectTo(element);
                                    }
                                }
                                else if (element is IHTMLTableCol)
                                {
                                    // Table columns use the generic HTMLElementEvents_SinkHelper
                                    // under the key "TableCol".
                                    if ((targets & ADXIEHTMLSupportedEvents.seTableCol) == ADXIEHTMLSupportedEvents.seTableCol)
                                    {
                                        ADXIEHTMLEvents_BaseLogic elementHolder = null;
                                        if (data.helpers.ContainsKey("TableCol"))
                                            elementHolder = data.helpers["TableCol"];
                                        else
                                        {
                                            elementHolder = new HTMLElementEvents_SinkHelper(this.module, this, ie8support);
                                            data.helpers.Add("TableCol", elementHolder);
                                            data.handles.Add("TableCol", GCHandle.Alloc(elementHolder));
                                        }
                                        connected = elementHolder.ConnectTo(element);
                                    }
                                }
                                else if (element is IHTMLTextAreaElement)
                                {
                                    // Text areas reuse the HTMLInputTextElementEvents_SinkHelper
                                    // class, but with an instance of their own under the key
                                    // "TextArea".
                                    if ((targets & ADXIEHTMLSupportedEvents.seTextArea) == ADXIEHTMLSupportedEvents.seTextArea)
                                    {
                                        ADXIEHTMLEvents_BaseLogic elementHolder = null;
                                        if (data.helpers.ContainsKey("TextArea"))
                                            elementHolder = data.helpers["TextArea"];
                                        else
                                        {
                                            elementHolder = new HTMLInputTextElementEvents_SinkHelper(this.module, this, ie8support);
                                            data.helpers.Add("TextArea", elementHolder);
                                            data.handles.Add("TextArea", GCHandle.Alloc(elementHolder));
                                        }
                                        connected = elementHolder.ConnectTo(element);
                                    }
                                }
                                else if (element is IHTMLTitleElement)
                                {
                                    // Title elements use the generic helper under the key "Title".
                                    if ((targets & ADXIEHTMLSupportedEvents.seTitle) == ADXIEHTMLSupportedEvents.seTitle)
                                    {
                                        ADXIEHTMLEvents_BaseLogic elementHolder = null;
                                        if (data.helpers.ContainsKey("Title"))
                                            elementHolder = data.helpers["Title"];
                                        else
                                        {
                                            elementHolder = new HTMLElementEvents_SinkHelper(this.module, this, ie8support);
                                            data.helpers.Add("Title", elementHolder);
                                            data.handles.Add("Title", GCHandle.Alloc(elementHolder));
                                        }
                                        connected = elementHolder.ConnectTo(element);
                                    }
                                }
                                else if (element is IHTMLTableRow)
                                {
                                    // Table rows use HTMLControlElementEvents_SinkHelper under the
                                    // key "TableRow", the same class as frames and embeds.
                                    if ((targets & ADXIEHTMLSupportedEvents.seTableRow) == ADXIEHTMLSupportedEvents.seTableRow)
                                    {
                                        ADXIEHTMLEvents_BaseLogic elementHolder = null;
                                        if (data.helpers.ContainsKey("TableRow"))
                                            elementHolder = data.helpers["TableRow"];
                                        else
                                        {
                                            elementHolder = new HTMLControlElementEvents_SinkHelper(this.module, this, ie8support);
                                            data.helpers.Add("TableRow", elementHolder);
                                            data.handles.Add("TableRow", GCHandle.Alloc(elementHolder));
                                        }
                                        connected = elementHolder.ConnectTo(element);
                                    }
                                }
                                else if (element is IHTMLTableSection)
                                {
                                    // Table sections use the generic helper under the key
                                    // "TableSection".
                                    if ((targets & ADXIEHTMLSupportedEvents.seTableSection) == ADXIEHTMLSupportedEvents.seTableSection)
                                    {
                                        ADXIEHTMLEvents_BaseLogic elementHolder = null;
                                        if (data.helpers.ContainsKey("TableSection"))
                                            elementHolder = data.helpers["TableSection"];
                                        else
                                        {
                                            elementHolder = new HTMLElementEvents_SinkHelper(this.module, this, ie8support);
                                            data.helpers.Add("TableSection", elementHolder);
                                            data.handles.Add("TableSection", GCHandle.Alloc(elementHolder));
                                        }
                                        connected = elementHolder.ConnectTo(element);
                                    }
                                }
                                else if (element is IHTMLBodyElement)
                                {
                                    // The body element uses a text container helper under the key
                                    // "Body".
                                    if ((targets & ADXIEHTMLSupportedEvents.seBody) == ADXIEHTMLSupportedEvents.seBody)
                                    {
                                        ADXIEHTMLEvents_BaseLogic elementHolder = null;
                                        if (data.helpers.ContainsKey("Body"))
                                            elementHolder = data.helpers["Body"];
                                        else
                                        {
                                            elementHolder = new HTMLTextContainerEvents_SinkHelper(this.module, this, ie8support);
                                            data.helpers.Add("Body", elementHolder);
                                            data.handles.Add("Body", GCHandle.Alloc(elementHolder));
                                        }
                                        connected = elementHolder.ConnectTo(element);
                                    }
                                }
                                else if (element is IHTMLFieldSetElement)
                                {
                                    // Fieldsets use a text container helper under the key
                                    // "FieldSet".
                                    if ((targets & ADXIEHTMLSupportedEvents.seFieldSet) == ADXIEHTMLSupportedEvents.seFieldSet)
                                    {
                                        ADXIEHTMLEvents_BaseLogic elementHolder = null;
                                        if (data.helpers.ContainsKey("FieldSet"))
                                            elementHolder = data.helpers["FieldSet"];
                                        else
                                        {
                                            elementHolder = new HTMLTextContainerEvents_SinkHelper(this.module, this, ie8support);
                                            data.helpers.Add("FieldSet", elementHolder);
                                            data.handles.Add("FieldSet", GCHandle.Alloc(elementHolder));
                                        }
                                        connected = elementHolder.ConnectTo(element);
                                    }
                                }
                                else if (element is IHTMLFontElement)
                                {
                                    // Font elements use the generic helper under the key "Font".
                                    if ((targets & ADXIEHTMLSupportedEvents.seFont) == ADXIEHTMLSupportedEvents.seFont)
                                    {
                                        ADXIEHTMLEvents_BaseLogic elementHolder = null;
                                        if (data.helpers.ContainsKey("Font"))
                                            elementHolder = data.helpers["Font"];
                                        else
                                        {
                                            elementHolder = new HTMLElementEvents_SinkHelper(this.module, this, ie8support);
                                            data.helpers.Add("Font", elementHolder);
                                            data.handles.Add("Font", GCHandle.Alloc(elementHolder));
                                        }
                                        connected = elementHolder.ConnectTo(element);
                                    }
                                }
                                else if (element is IHTMLEmbedElement)
                                {
                                    // Embed elements use HTMLControlElementEvents_SinkHelper under
                                    // the key "Embed".
                                    if ((targets & ADXIEHTMLSupportedEvents.seEmbed) == ADXIEHTMLSupportedEvents.seEmbed)
                                    {
                                        ADXIEHTMLEvents_BaseLogic elementHolder = null;
                                        if (data.helpers.ContainsKey("Embed"))
                                            elementHolder = data.helpers["Embed"];
                                        else
                                        {
                                            elementHolder = new HTMLControlElementEvents_SinkHelper(this.module, this, ie8support);
                                            data.helpers.Add("Embed", elementHolder);
                                            data.handles.Add("Embed", GCHandle.Alloc(elementHolder));
                                        }
                                        connected = elementHolder.ConnectTo(element);
                                    }
                                }
                                else if (element is IHTMLDivElement)
                                {
                                    // Div elements use the generic helper under the key "Div".
                                    if ((targets & ADXIEHTMLSupportedEvents.seDiv) == ADXIEHTMLSupportedEvents.seDiv)
                                    {
                                        ADXIEHTMLEvents_BaseLogic elementHolder = null;
                                        if (data.helpers.ContainsKey("Div"))
                                            elementHolder = data.helpers["Div"];
                                        else
                                        {
                                            elementHolder = new HTMLElementEvents_SinkHelper(this.module, this, ie8support);
                                            data.helpers.Add("Div", elementHolder);
                                            data.handles.Add("Div", GCHandle.Alloc(elementHolder));
                                        }
                                        connected = elementHolder.ConnectTo(element);
                                    }
                                }
                                else if (element is IHTMLHtmlElement)
                                {
                                    // The html root element uses the generic helper under the key
                                    // "Html".
                                    if ((targets & ADXIEHTMLSupportedEvents.seHtml) == ADXIEHTMLSupportedEvents.seHtml)
                                    {
                                        ADXIEHTMLEvents_BaseLogic elementHolder = null;
                                        if (data.helpers.ContainsKey("Html"))
                                            elementHolder = data.helpers["Html"];
                                        else
                                        {
                                            elementHolder = new HTMLElementEvents_SinkHelper(this.module, this, ie8support);
                                            data.helpers.Add("Html", elementHolder);
                                            data.handles.Add("Html", GCHandle.Alloc(elementHolder));
                                        }
                                        connected = elementHolder.ConnectTo(element);
                                    }
                                }
                                else if (element is IHTMLHeaderElement)
                                {
                                    // Header elements use the generic helper under the key
                                    // "Header".
                                    if ((targets & ADXIEHTMLSupportedEvents.seHeader) == ADXIEHTMLSupportedEvents.seHeader)
                                    {
                                        ADXIEHTMLEvents_BaseLogic elementHolder = null;
                                        if (data.helpers.ContainsKey("Header"))
                                            elementHolder = data.helpers["Header"];
                                        else
                                        {
                                            elementHolder = new HTMLElementEvents_SinkHelper(this.module, this, ie8support);
                                            data.helpers.Add("Header", elementHolder);
                                            data.handles.Add("Header", GCHandle.Alloc(elementHolder));
                                        }
                                        connected = elementHolder.ConnectTo(element);
                                    }
                                }
                                else if (element is IHTMLLIElement)
                                {
                                    // List items use the generic helper under the key "LI"; they
                                    // are reached only when the earlier List test failed.
                                    if ((targets & ADXIEHTMLSupportedEvents.seLI) == ADXIEHTMLSupportedEvents.seLI)
                                    {
                                        ADXIEHTMLEvents_BaseLogic elementHolder = null;
                                        if (data.helpers.ContainsKey("LI"))
                                            elementHolder = data.helpers["LI"];
                                        else
                                        {
                                            elementHolder = new HTMLElementEvents_SinkHelper(this.module, this, ie8support);
                                            data.helpers.Add("LI", elementHolder);
                                            data.handles.Add("LI", GCHandle.Alloc(elementHolder));
                                        }
                                        connected = elementHolder.ConnectTo(element);
                                    }
                                }
                                else if (element is IHTMLUListElement)
                                {
                                    // Unordered lists use the generic helper under the key
                                    // "UList"; this branch is reached only when the element did
                                    // not answer to IHTMLListElement.
                                    if ((targets & ADXIEHTMLSupportedEvents.seUList) == ADXIEHTMLSupportedEvents.seUList)
                                    {
                                        ADXIEHTMLEvents_BaseLogic elementHolder = null;
                                        if (data.helpers.ContainsKey("UList"))
                                            elementHolder = data.helpers["UList"];
                                        else
                                        {
                                            elementHolder = new HTMLElementEvents_SinkHelper(this.module, this, ie8support);
                                            data.helpers.Add("UList", elementHolder);
                                            data.handles.Add("UList", GCHandle.Alloc(elementHolder));
                                        }
                                        connected = elementHolder.ConnectTo(element);
                                    }
                                }
                                else if (element is IHTMLIFrameElement)
                                {
                                    // Iframes are tested after frames and use
                                    // HTMLControlElementEvents_SinkHelper under the key "IFrame".
                                    // As with frames, a connected iframe's document is walked
                                    // recursively with a copy of the record.
                                    if ((targets & ADXIEHTMLSupportedEvents.seIFrame) == ADXIEHTMLSupportedEvents.seIFrame)
                                    {
                                        ADXIEHTMLEvents_BaseLogic elementHolder = null;
                                        if (data.helpers.ContainsKey("IFrame"))
                                            elementHolder = data.helpers["IFrame"];
                                        else
                                        {
                                            elementHolder = new HTMLControlElementEvents_SinkHelper(this.module, this, ie8support);
                                            data.helpers.Add("IFrame", elementHolder);
                                            data.handles.Add("IFrame", GCHandle.Alloc(elementHolder));
                                        }
                                        connected = elementHolder.ConnectTo(element);
                                        if (connected)
                                        {
                                            // Same recursion as for frames: the copy shares
                                            // helpers and handles, and its htmlDocument is the
                                            // iframe's document or null.
                                            EventsData nextData = data;
                                            nextData.htmlDocument = GetFrameDocument(element);
                                            if (nextData.document != null)
                                                ConnectToAll(nextData, targets);
                                        }
                                    }
                                }
                                else if (element is IHTMLBlockElement)
                                {
                                    // Block elements use the generic helper under the key "Block".
                                    if ((targets & ADXIEHTMLSupportedEvents.seBlock) == ADXIEHTMLSupportedEvents.seBlock)
                                    {
                                        ADXIEHTMLEvents_BaseLogic elementHolder = null;
                                        if (data.helpers.ContainsKey("Block"))
                                            elementHolder = data.helpers["Block"];
                                        else
                                        {
                                            elementHolder = new HTMLElementEvents_SinkHelper(this.module, this, ie8support);
                                            data.helpers.Add("Block", elementHolder);
                                            data.handles.Add("Block", GCHandle.Alloc(elementHolder));
                                        }
                                        connected = elementHolder.ConnectTo(element);
                                    }
                                }
                                else if (element is IHTMLBRElement)
                                {
                                    // BR elements, the last kind tested, use the generic helper
                                    // under the key "BR".
                                    if ((targets & ADXIEHTMLSupportedEvents.seBR) == ADXIEHTMLSupportedEvents.seBR)
                                    {
                                        ADXIEHTMLEvents_BaseLogic elementHolder = null;
                                        if (data.helpers.ContainsKey("BR"))
                                            elementHolder = data.helpers["BR"];
                                        else
                                        {
                                            elementHolder = new HTMLElementEvents_SinkHelper(this.module, this, ie8support);
                                            data.helpers.Add("BR", elementHolder);
                                            data.handles.Add("BR", GCHandle.Alloc(elementHolder));
                                        }
                                        connected = elementHolder.ConnectTo(element);
                                    }
                                }
                            }
                        }
                        finally
                        {
                            // Runs on success and on exception alike. An element no helper took is
                            // released right away, so the walk leaves no extra references behind;
                            // connected elements keep theirs.
                            if (element != null && !connected)
                                Marshal.ReleaseComObject(element);
                        }
                    }
                }
            }
            catch { }
            finally 
            {
                // The runtime wraps the COM enumerator in a managed IEnumerator. Whatever COM
                // object its private field m_pEnumVariantObj holds is read by reflection and
                // released. If the field does not exist on the runtime in use, f is null and this
                // step is skipped.
                if (enumObject != null)
                {
                    Type type = enumObject.GetType();
                    FieldInfo f = type.GetField("m_pEnumVariantObj", BindingFlags.NonPublic | BindingFlags.Instance);
                    if (f != null)
                    {
                        try
                        {
                            object variant = f.GetValue(enumObject);
                            Marshal.ReleaseComObject(variant);
                        }
                        catch { }
                    }
                }

                // Released last, after the enumerator obtained from it.
                if (allDocument != null)
                    Marshal.ReleaseComObject(allDocument);
            }
            return data;
        }

        /// <summary>
        /// Resolves a frame or iframe element to its document. A window is passed straight to the
        /// window overload; otherwise the element's contentWindow is read late bound. The
        /// argument's static type is IHTMLWindow2, so both calls bind to the other overload, not
        /// back to this one. An exception from contentWindow is not caught here.
        /// </summary>
        private IHTMLDocument2 GetFrameDocument(object frameElement)
        {
            if (frameElement != null)
            {
                if (frameElement is IHTMLWindow2)
                    return this.GetFrameDocument(frameElement as IHTMLWindow2);
                // A contentWindow that is not an IHTMLWindow2 becomes null, and the overload then
                // returns null.
                object frameWindow = frameElement.GetType().InvokeMember("contentWindow", System.Reflection.BindingFlags.GetProperty, null, frameElement, null) as IHTMLWindow2;
                return this.GetFrameDocument(frameWindow as IHTMLWindow2);
            }
            return null;
        }

        /// <summary>
        /// Reads the window's document late bound. When that throws, it falls back to the browser
        /// behind the window via HTMLWindowToWebBrowser and reads its Document. A result that is
        /// not an IHTMLDocument2 comes back as null, as does any failure of the fallback.
        /// </summary>
        private IHTMLDocument2 GetFrameDocument(IHTMLWindow2 frameWindow)
        {
            if (frameWindow != null)
            {
                bool failed = false;
                try
                {
                    return frameWindow.GetType().InvokeMember("document", System.Reflection.BindingFlags.GetProperty, null, frameWindow, null) as IHTMLDocument2;
                }
                catch
                {
                    failed = true;
                }
                if (failed)
                {
                    try
                    {
                        IWebBrowser2 webBrowser = this.HTMLWindowToWebBrowser(frameWindow);
                        if (webBrowser != null)
                            return webBrowser.GetType().InvokeMember("Document", System.Reflection.BindingFlags.GetProperty, null, webBrowser, null) as IHTMLDocument2;
                    }
                    catch
                    {
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Like HtmlWindowToHtmlWebBrowser, but asks for IID_IWebBrowser2 and treats any HRESULT
        /// other than 0 (S_OK) as no browser. A null window, or one without IServiceProviderCOM,
        /// also gives null.
        /// </summary>
        private IWebBrowser2 HTMLWindowToWebBrowser(IHTMLWindow2 spWindow)
        {
            if (spWindow == null)
                return null;

            IServiceProviderCOM serviceProv = spWindow as IServiceProviderCOM;
            if (serviceProv == null)
                return null;

            object browserObject;
            Guid serviceGuid = ExplorerGUIDs.IID_IWebBrowserApp;
            Guid iid = ExplorerGUIDs.IID_IWebBrowser2;
            int hr = serviceProv.QueryService(ref serviceGuid, ref iid, out browserObject);
            if (hr != 0)
                return null;
            return browserObject as IWebBrowser2;
        }

        /// <summary>
        /// Identifies a browser by the address of its IUnknown. COM requires the IUnknown pointer
        /// of one object to be the same on every query, so two references to the same browser give
        /// the same id. The reference added by GetIUnknownForObject is released straight away, and
        /// only the number is kept.
        /// </summary>
        private long GetBrowserId(object pdisp)
        {
            IntPtr punk = Marshal.GetIUnknownForObject(pdisp);
            long id = punk.ToInt64();
            Marshal.Release(punk);
            return id;
        }

        /// <summary>
        /// Keeps only records whose browser still answers a LocationURL read and releases the rest.
        /// The first live record whose normalized URL equals newUrl under
        /// Globals.CompareOBDELIXStrings is re-keyed to pDisp's IUnknown address. newUrl is
        /// compared as given, so it must be in the form ConnectTo stores: lower case, with file
        /// URLs as backslash paths. When no record answers, the list is left untouched.
        /// </summary>
        public void DisconnectUrl(object pDisp, string newUrl)
        {
            EventsData data;
            bool found = false;
            string url = string.Empty;
            // Indices of records whose LocationURL read succeeded. A read that throws, including
            // on a null pdisp, leaves the index out.
            ArrayList LiveIndex = new ArrayList();
            for (int i = 0; i < this.eventsDataList.Count; i++)
            {
                data = this.eventsDataList[i];
                try
                {
                    url = (string)data.pdisp.GetType().InvokeMember("LocationURL", 
                        System.Reflection.BindingFlags.GetProperty, null, data.pdisp, null);
                    // Added before the URL match, so every live record survives whether or not its
                    // URL matches.
                    LiveIndex.Add(i);
                    // Only the first matching record is re-keyed; later records with the same URL
                    // keep their ids.
                    if (!found)
                    {
                        if (Globals.IndexOfOBDELIXString(url, "file://") > -1)
                        {
                            url = url.Replace("file:///", string.Empty);
                            url = url.Replace("file://", string.Empty);
                            url = url.Replace("/", "\\");
                        }
                        url = url.ToLowerInvariant();
                        if (Globals.CompareOBDELIXStrings(newUrl, url))
                        {
                            found = true;
                            // Written back because data is a copy of the list element. The
                            // record's locationUrl field is not changed here.
                            data.browserId = this.GetBrowserId(pDisp);
                            this.eventsDataList[i] = data;
                        }
                    }
                }
                catch (Exception) 
                { }
            }
            // Example: with three records where only the middle read throws, LiveIndex is [0, 2].
            // Records 0 and 2 move to the new list in order, and record 1 is released.
            if (LiveIndex.Count > 0)
            {
                List<EventsData> newList = new List<EventsData>();
                for (int i = 0; i < this.eventsDataList.Count; i++)
                {
                    // ArrayList.Contains boxes i and compares by value, so the stored int indices
                    // match.
                    if (LiveIndex.Contains(i))
                        newList.Add(this.eventsDataList[i]);
                    else
                        ReleaseConnection(this.eventsDataList[i]);
                }
                this.eventsDataList.Clear();
                this.eventsDataList = newList;
            }
        }

        /// <summary>
        /// Releases every record and empties the list; a second call finds an empty list and does
        /// nothing. ConnectTo and ConnectUrl call it before building a new main record.
        /// </summary>
        public void Disconnect()
        {
            for (int i = 0; i < this.eventsDataList.Count; i++)
            {
                ReleaseConnection(this.eventsDataList[i]);
            }
            this.eventsDataList.Clear();
        }

        /// <summary>
        /// Tears down one record. Each sink's GCHandle is freed when still allocated and the sink
        /// is disposed, window and document first. Then every element helper is disposed together
        /// with its handle, paired by index. The caller removes or replaces the list entry itself.
        /// The helpers and handles lists, shared with the stored entry, end up empty.
        /// </summary>
        private void ReleaseConnection(EventsData data)
        {
            data.pdisp = null;
            data.htmlDocument = null;
            if (data.window != null)
            {
                if (data.windowHandle.IsAllocated)
                    data.windowHandle.Free();
                data.window.Dispose();
            }
            if (data.document != null)
            {
                if (data.documentHandle.IsAllocated)
                    data.documentHandle.Free();
                data.document.Dispose();
            }
            // helpers and handles share keys and therefore sort order, so the Values[j] of each
            // belong to the same element kind.
            if (data.helpers != null && data.handles != null)
            {
                for (int j = 0; j < data.helpers.Count; j++)
                {
                    GCHandle handle = data.handles.Values[j];
                    if (handle.IsAllocated)
                        data.handles.Values[j].Free();
                    data.helpers.Values[j].Dispose();
                }
                data.helpers.Clear();
                data.handles.Clear();
            }
        }

        #region onElementevents
        /// <summary>
        /// Empty default handlers. Unlike the abstract ones above, a derived class overrides only
        /// those it needs.
        /// </summary>
        public virtual void OnElementError(object pEvtObj)
        {
        }
        #endregion

        #region onObjectevents
        public virtual void OnObjectError(object pEvtObj, OBDELIXCancelEventArgs e)
        {
        }
        #endregion

        #region onformevents
        /// <summary>
        /// Form-related defaults; both do nothing and leave the OBDELIXCancelEventArgs argument as
        /// received.
        /// </summary>
        public virtual void OnSubmit(object pEvtObj, OBDELIXCancelEventArgs e)
        {
        }

        public virtual void OnReset(object pEvtObj, OBDELIXCancelEventArgs e)
        {
        }
        #endregion

        #region onInputevents
        public virtual void OnAbort(object pEvtObj)
        {
        }
        #endregion

        #region onSelectevents
        /// <summary>
        /// Select-related defaults; OnChange takes an OBDELIXCancelEventArgs, while OnSelect takes
        /// only the event object.
        /// </summary>
        public virtual void OnChange(object pEvtObj, OBDELIXCancelEventArgs e)
        {
        }

        public virtual void OnSelect(object pEvtObj)
        {
        }
        #endregion

        #region ValueRangeElementControlevents
        /// <summary>
        /// Four more empty defaults, each taking only the event object.
        /// </summary>
        public virtual void OnChanged(object pEvtObj)
        {
        }

        public virtual void OnBounce(object pEvtObj)
        {
        }

        public virtual void OnStart(object pEvtObj)
        {
        }

        public virtual void OnFinish(object pEvtObj)
        {
        }
        #endregion
    }
    #endregion
}
