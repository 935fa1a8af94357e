/*
 * Connects a managed sink to the COM connection points of HTML elements and forwards scroll events
 * to a wrapper. Window3OnScriol_EventListener receives an event object through its default
 * dispatch member, passes it to wrapper.OnScroll, reports any exception through the module and
 * then releases the object. ADXIEHTMLEvents_BaseLogic advises itself on the connection point whose
 * IID a subclass supplies, and it records each successful connection in three parallel lists.
 * RemoveConnection walks those lists to unadvise and release each connection, and Dispose triggers
 * that once unless the module is a transparent remoting proxy.
 */
using System;
using System.Security;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Runtime.Remoting;

using HMODULE = System.IntPtr;
using HWND = System.IntPtr;

namespace ObroVik.IE
{
    /// <summary>
    /// AutoDispatch exposes the class only through IDispatch, and DispId(0) makes HandleEvent the
    /// default member that a COM caller invokes.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    public class Window3OnScriol_EventListener
    {
        private IRemoteModule module;
        private ADXIEHTMLEvents wrapper;

        internal Window3OnScriol_EventListener(IRemoteModule module, ADXIEHTMLEvents wrapper)
        {
            this.module = module;
            this.wrapper = wrapper;
        }

        [DispId(0)]
        public void HandleEvent(object pEvtObj)
        {
            // Locking on the listener serializes overlapping invocations of the same handler.
            lock (this)
            {
            	try
                {
                    this.wrapper.OnScroll(pEvtObj);
                }
                catch (Exception ex)
                {
                    // The exception is not rethrown to the COM caller; it is wrapped and handed to
                    // the module, with this listener as the sender.
                    this.module.DoError(this, ADXIEExternalException.Wrap(ex));
                }
                finally
                {
                    // This is in finally, so the event object is released whether OnScroll
                    // returned normally or threw.
                    if (pEvtObj != null)
                    {
                        // We are responsible for freeing the interface
                        Marshal.ReleaseComObject(pEvtObj);
                    }
                }
            }
        }
    }

    [ClassInterface(ClassInterfaceType.None)]
    public abstract class ADXIEHTMLEvents_BaseLogic : IDisposable
    {
        /// <summary>
        /// The base constructor calls this before the subclass constructor body runs, so an
        /// override must not depend on subclass fields; a malformed string makes new Guid throw
        /// during construction.
        /// </summary>
        internal abstract string GetGuid();

        internal ADXIEHTMLEvents_BaseLogic(IRemoteModule module, ADXIEHTMLEvents wrapper, bool ie8support)
        {
            this.module = module;
            this.wrapper = wrapper;

            // Entry i in each of the three lists describes the same connection: cookie, connection
            // point and element are added together and cleared together.
            this.m_Cookies = new System.Collections.ArrayList();
            this.m_HtmlElements = new System.Collections.ArrayList();
            this.m_oConnectionPoints = new System.Collections.ArrayList();

            this.guid = new Guid(this.GetGuid());
            this.ie8support = ie8support;
        }

        public void Dispose()
        {
            // When the module is a transparent proxy, no connections are removed here;
            // finalization is suppressed in both cases.
            if (!RemotingServices.IsTransparentProxy(module))
            {
                this.Free();
            }
            GC.SuppressFinalize(this);
        }

        private void Free()
        {
            // The disposed flag makes RemoveConnection run through Dispose at most once.
            if (!this.disposed)
            {
                disposed = true;
                this.RemoveConnection();
            }
        }

        internal virtual void OnAfterConnect(object htmlElement) { }
        internal virtual void OnBeforeDisconnect(object htmlElement) { }
        private bool disposed;
        protected object htmlElemObj;
        protected ADXIEHTMLEvents wrapper;
        protected IRemoteModule module;

        private System.Collections.ArrayList m_Cookies;
        private System.Collections.ArrayList m_HtmlElements;
        private System.Collections.ArrayList m_oConnectionPoints;
        private Guid guid;
        protected bool ie8support;

        // Note: the arg here should be HTMLDocument, or Some other
        // container with the necessary eventhandler interface...

        internal bool ConnectTo(object htmlElement)
        {
            // The same lock is taken in RemoveConnection, so the lists are never modified by both
            // at once.
            lock (this)
            {
                IConnectionPoint icp = null;


                try
                {
                    // If the element is not a connection point container, the cast throws; the
                    // empty catch then makes the method return false.
                    IConnectionPointContainer cpc = (IConnectionPointContainer)htmlElement;
                    cpc.FindConnectionPoint(ref this.guid, out icp);

                    if (icp != null)
                    {
                        int cookie = 0;
                        // Advise registers this object as the event sink, and a positive cookie
                        // counts as success; otherwise the connection point is released and
                        // nothing is recorded.
                        icp.Advise(this, out cookie);
                        if (cookie > 0)
                        {
                            this.m_Cookies.Add(cookie);
                            this.m_oConnectionPoints.Add(icp);
                            this.m_HtmlElements.Add(htmlElement);
                            // The hook runs only after the connection is recorded, so a later
                            // RemoveConnection will undo it.
                            this.OnAfterConnect(htmlElement);
                            return true;
                        }
                        else
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(icp);
                    }
                }
                catch
                {
                }

                return false;
            }
        }

        internal void RemoveConnection()
        {
            lock (this)
            {
                if (this.m_Cookies.Count > 0)
                {
                    try
                    {
                        // Each connection has its own try, so a failing Unadvise or release skips
                        // only that entry. The order per entry is OnBeforeDisconnect, then
                        // Unadvise, then release of the point and the element.
                        for (int i = 0; i < this.m_Cookies.Count; i++)
                            try
                            {
                                IConnectionPoint icp = (IConnectionPoint)this.m_oConnectionPoints[i];
                                this.OnBeforeDisconnect(this.m_HtmlElements[i]);
                                icp.Unadvise((int)this.m_Cookies[i]);
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(icp);
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_HtmlElements[i]);
                            }
                            catch
                            {
                            }
                    }
                    catch
                    {
                    }
                    finally
                    {
                        // The lists are cleared in finally even if entries failed, so a repeated
                        // call does nothing and ConnectTo can record fresh connections.
                        this.m_Cookies.Clear();
                        this.m_HtmlElements.Clear();
                        this.m_oConnectionPoints.Clear();
                    }
                }
            }
        }
    }
}
