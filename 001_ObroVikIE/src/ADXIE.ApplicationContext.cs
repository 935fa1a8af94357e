/*
 * Relays browser COM events to the module's subscribers. InitEvents gets the host's connection
 * point for one events interface and advises sink helpers on it; each helper keeps the cookie it
 * was given so it can later be unadvised. Each Do* method passes one event to its subscriber
 * delegate if one is set, copies any changed cancel or dispatch values back through ref
 * parameters, and sends any exception, wrapped, to DoError. The explicit event accessors add or
 * remove one sink helper per subscription, and DoOnQuit tears the connection down through
 * RemoveEvents.
 */
using System;
using System.Runtime.InteropServices;
namespace ObroVik.IE {
   /// <summary>
   /// For internal use only
   /// </summary>
   public partial class ADXIEModule : ObroVik.Projects.Common.IApplicationContext {

      #region event handlers

      /// <summary>
      /// The COM arguments are wrapped in event args so the subscriber can replace the dispatch
      /// pointer or set cancel. The values are written back to the ref parameters only after the
      /// subscriber returns normally, so if it throws, the caller keeps the ppDisp and cancel it
      /// passed in.
      /// </summary>
      internal void DoNewWindow2(ref object ppDisp, ref bool cancel) {
         // With no subscriber the ref parameters are left exactly as the caller passed them.
         if (newWindow2 == null)
            return;
         try {
            ADXIENewWindow2EventArgs e = new ADXIENewWindow2EventArgs(ppDisp, cancel);
            newWindow2(e);
            ppDisp = e.PDisp;
            cancel = e.Cancel;
         } catch (Exception ex) {
            // A subscriber's exception is not rethrown to the COM caller; it is wrapped and
            // reported through DoError instead.
            this.DoError(this, ADXIEExternalException.Wrap(ex));
         }
      }

      /// <summary>
      /// Follows the same write-back rule as DoNewWindow2. dwFlags is cast to ADXIENWMF without any
      /// validation, so flag bits the enum does not define still reach the subscriber.
      /// </summary>
      internal void DoNewWindow3(ref object ppDisp, ref bool cancel, uint dwFlags, string bstrUrlContext, string bstrUrl) {
         if (newWindow3 == null)
            return;
         try {
            ADXIENewWindow3EventArgs e = new ADXIENewWindow3EventArgs(ppDisp, cancel, (ADXIENWMF)dwFlags, bstrUrlContext, bstrUrl);
            newWindow3(e);
            ppDisp = e.PDisp;
            cancel = e.Cancel;
         } catch (Exception ex) {
            this.DoError(this, ADXIEExternalException.Wrap(ex));
         }
      }

      /// <summary>
      /// Like the other single-value relays below, this does nothing without a subscriber and sends
      /// a subscriber's exception to DoError instead of letting it reach the caller.
      /// </summary>
      internal void DoOnFullScreen(bool fullScreen) {
         if (onFullScreen == null)
            return;
         try {
            onFullScreen(fullScreen);
         } catch (Exception ex) {
            this.DoError(this, ADXIEExternalException.Wrap(ex));
         }
      }

      internal void DoOnMenuBar(bool menuBar) {
         if (onMenuBar == null)
            return;
         try {
            onMenuBar(menuBar);
         } catch (Exception ex) {
            this.DoError(this, ADXIEExternalException.Wrap(ex));
         }
      }

      /// <summary>
      /// Notifies the subscriber, then disconnects every advised sink helper. RemoveEvents still
      /// runs when the subscriber throws, because the exception is caught before it.
      /// </summary>
      internal void DoOnQuit() {
         // This if covers only the try statement, so RemoveEvents below still runs when onQuit is
         // null.
         if (onQuit != null)
         try {
            onQuit();
         } catch (Exception ex) {
            this.DoError(this, ADXIEExternalException.Wrap(ex));
         }
         // After this call m_ConnectionPoint is null, so later subscriptions through AddSinkHelper
         // are only stored in the list and are not advised.
         this.RemoveEvents();
      }

      internal void DoOnStatusBar(bool statusBar) {
         if (onStatusBar == null)
            return;
         try {
            onStatusBar(statusBar);
         } catch (Exception ex) {
            this.DoError(this, ADXIEExternalException.Wrap(ex));
         }
      }

      internal void DoOnTheaterMode(bool theaterMode) {
         if (onTheaterMode == null)
            return;
         try {
            onTheaterMode(theaterMode);
         } catch (Exception ex) {
            this.DoError(this, ADXIEExternalException.Wrap(ex));
         }
      }

      internal void DoOnToolBar(bool toolBar) {
         if (onToolBar == null)
            return;
         try {
            onToolBar(toolBar);
         } catch (Exception ex) {
            this.DoError(this, ADXIEExternalException.Wrap(ex));
         }
      }

      internal void DoOnVisible(bool visible) {
         if (onVisible == null)
            return;
         try {
            onVisible(visible);
         } catch (Exception ex) {
            this.DoError(this, ADXIEExternalException.Wrap(ex));
         }
      }

      internal void DoPrintTemplateInstantiation(object pDisp) {
         if (printTemplateInstantiation == null)
            return;
         try {
            printTemplateInstantiation(pDisp);
         } catch (Exception ex) {
            this.DoError(this, ADXIEExternalException.Wrap(ex));
         }
      }

      internal void DoPrintTemplateTeardown(object pDisp) {
         if (printTemplateTeardown == null)
            return;
         try {
            printTemplateTeardown(pDisp);
         } catch (Exception ex) {
            this.DoError(this, ADXIEExternalException.Wrap(ex));
         }
      }

      internal void DoPrivacyImpactedStateChange(bool bImpacted) {
         if (privacyImpactedStateChange == null)
            return;
         try {
            privacyImpactedStateChange(bImpacted);
         } catch (Exception ex) {
            this.DoError(this, ADXIEExternalException.Wrap(ex));
         }
      }

      internal void DoProgressChange(int progress, int progressMax) {
         if (progressChange == null)
            return;
         try {
            progressChange(progress, progressMax);
         } catch (Exception ex) {
            this.DoError(this, ADXIEExternalException.Wrap(ex));
         }
      }

      internal void DoPropertyChange(string szProperty) {
         if (propertyChange == null)
            return;
         try {
            propertyChange(szProperty);
         } catch (Exception ex) {
            this.DoError(this, ADXIEExternalException.Wrap(ex));
         }
      }

      internal void DoSetSecureLockIcon(int secureLockIcon) {
         if (setSecureLockIcon == null)
            return;
         try {
            // The int from COM is cast straight to ADXIESecureLockIconConstants, so a value that
            // matches none of the enum's members is still passed on.
            setSecureLockIcon((ADXIESecureLockIconConstants)secureLockIcon);
         } catch (Exception ex) {
            this.DoError(this, ADXIEExternalException.Wrap(ex));
         }
      }

      internal void DoStatusTextChange(string text) {
         if (statusTextChange == null)
            return;
         try {
            statusTextChange(text);
         } catch (Exception ex) {
            this.DoError(this, ADXIEExternalException.Wrap(ex));
         }
      }

      internal void DoTitleChange(string text) {
         if (titleChange == null)
            return;
         try {
            titleChange(text);
         } catch (Exception ex) {
            this.DoError(this, ADXIEExternalException.Wrap(ex));
         }
      }

      internal void DoUpdatePageStatus(object pDisp, ref object nPage, ref object fDone) {
      }

      /// <summary>
      /// Only cancel is written back; isChildWindow reaches the subscriber as read-only data. If
      /// the subscriber throws, cancel keeps its incoming value.
      /// </summary>
      internal void DoWindowClosing(bool isChildWindow, ref bool cancel) {
         if (windowClosing == null)
            return;
         try {
            ADXIEWindowClosingEventArgs e = new ADXIEWindowClosingEventArgs(isChildWindow, cancel);
            windowClosing(e);
            cancel = e.Cancel;
         } catch (Exception ex) {
            this.DoError(this, ADXIEExternalException.Wrap(ex));
         }
      }

      internal void DoWindowSetHeight(int height) {
         if (windowSetHeight == null)
            return;
         try {
            windowSetHeight(height);
         } catch (Exception ex) {
            this.DoError(this, ADXIEExternalException.Wrap(ex));
         }
      }

      internal void DoWindowSetLeft(int left) {
         if (windowSetLeft == null)
            return;
         try {
            windowSetLeft(left);
         } catch (Exception ex) {
            this.DoError(this, ADXIEExternalException.Wrap(ex));
         }
      }

      internal void DoWindowSetResizable(bool resizable) {
         if (windowSetResizable == null)
            return;
         try {
            windowSetResizable(resizable);
         } catch (Exception ex) {
            this.DoError(this, ADXIEExternalException.Wrap(ex));
         }
      }

      internal void DoWindowSetTop(int top) {
         if (windowSetTop == null)
            return;
         try {
            windowSetTop(top);
         } catch (Exception ex) {
            this.DoError(this, ADXIEExternalException.Wrap(ex));
         }
      }

      internal void DoWindowSetWidth(int width) {
         if (windowSetWidth == null)
            return;
         try {
            windowSetWidth(width);
         } catch (Exception ex) {
            this.DoError(this, ADXIEExternalException.Wrap(ex));
         }
      }

      /// <summary>
      /// Unlike the neighbouring relays, the status is passed on as the raw int, with no enum
      /// conversion.
      /// </summary>
      internal void DoSetPhishingFilterStatus(int phishingFilterStatus) {
         if (setPhishingFilterStatus == null) 
            return;
         try {
            setPhishingFilterStatus(phishingFilterStatus);
         } catch (Exception ex) {
            this.DoError(this, ADXIEExternalException.Wrap(ex));
         }
      }

      /// <summary>
      /// Both values are cast to ADXIEWindowState. The mask is passed alongside the flags and is
      /// not applied to them here.
      /// </summary>
      internal void DoWindowStateChanged(uint dwWindowStateFlags, uint dwValidFlagsMask) {
         if (windowStateChanged == null)
            return;
         try {
            windowStateChanged((ADXIEWindowState)dwWindowStateFlags, (ADXIEWindowState)dwValidFlagsMask);
         } catch (Exception ex) {
            this.DoError(this, ADXIEExternalException.Wrap(ex));
         }
      }
      #endregion

      #region connection points

      /// <summary>
      /// hostObj must implement IConnectionPointContainer, or the cast throws. m_aEventSinkHelpers
      /// must also be non-null here. The module's own helper is appended, and then every helper in
      /// the list is advised, including any added earlier through the event accessors, which
      /// AddSinkHelper only stored because no connection point existed yet.
      /// </summary>
      internal void InitEvents(object hostObj) {
         // GUID of the events interface whose connection point is requested from the host.
         Guid eventsIid = new Guid("34A715A0-6587-11D0-924A-0020AFC7AC4D");
         System.Runtime.InteropServices.ComTypes.IConnectionPoint connectionPoint;
         m_ConnectionPointContainer = (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)hostObj;
         m_ConnectionPointContainer.FindConnectionPoint(ref eventsIid, out connectionPoint);
         m_ConnectionPoint = connectionPoint;
         // If the host reports no connection point for that interface, no helper is created or
         // advised and the list is left unchanged.
         if (m_ConnectionPoint == null)
            return;
         ADXIEWebBrowserEvents2_SinkHelper sinkHelper = new ADXIEWebBrowserEvents2_SinkHelper();
         // Only the quit event is routed to a Do* method here. The other delegates point to
         // ADXIEModule_* members of this class.
         sinkHelper.m_OnQuitDelegate = new ADXIEOnQuitEventHandler_Internal(DoOnQuit);
         sinkHelper.m_DocumentCompleteDelegate = new ADXIEDocumentCompleteEventHandler_Internal(ADXIEModule_DocumentComplete);
         sinkHelper.m_DownloadCompleteDelegate = new ADXIEDownloadCompleteEventHandler_Internal(ADXIEModule_DownloadComplete);
         sinkHelper.m_DownloadBeginDelegate = new ADXIEDownloadBeginEventHandler_Internal(ADXIEModule_DownloadBegin);
         sinkHelper.m_ProgressChangeDelegate = new ADXIEProgressChangeEventHandler_Internal(ADXIEModule_ProgressChange);
         sinkHelper.m_NavigateComplete2Delegate = new ADXIENavigateComplete2EventHandler_Internal(ADXIEModule_NavigateComplete2);
         sinkHelper.m_BeforeNavigate2Delegate = new ADXIEBeforeNavigate2EventHandler_Internal(ADXIEModule_BeforeNavigate2);
         m_aEventSinkHelpers.Add(sinkHelper);
         // Each Advise returns a cookie, which is stored on its helper because Unadvise needs that
         // cookie later.
         foreach (ADXIEWebBrowserEvents2_SinkHelper helper in m_aEventSinkHelpers) {
            int cookie;
            m_ConnectionPoint.Advise(helper, out cookie);
            helper.m_dwCookie = cookie;
         }
      }

      /// <summary>
      /// Unadvises every helper and ignores a failure on any one of them, so the rest are still
      /// tried. The finally block releases the connection point and clears the field even if the
      /// loop itself throws. The helper list is not cleared.
      /// </summary>
      private void RemoveEvents() {
         if (m_ConnectionPoint == null)
            return;
         try {
            foreach (ADXIEWebBrowserEvents2_SinkHelper helper in m_aEventSinkHelpers) {
               try {
                  m_ConnectionPoint.Unadvise(helper.m_dwCookie);
               } catch {
               }
            }
         } finally {
            Marshal.ReleaseComObject(m_ConnectionPoint);
            m_ConnectionPoint = null;
         }
      }

      /// <summary>
      /// Does nothing once RemoveSinkHelper has set the list to null. Without a connection point
      /// the helper is only stored, to be advised later by InitEvents. With one, it is advised at
      /// once and its cookie is stored.
      /// </summary>
      private void AddSinkHelper(ADXIEWebBrowserEvents2_SinkHelper helper) {
         if (m_aEventSinkHelpers == null)
            return;
         m_aEventSinkHelpers.Add(helper);
         if (m_ConnectionPoint != null) {
            int cookie;
            m_ConnectionPoint.Advise(helper, out cookie);
            helper.m_dwCookie = cookie;
         }
      }

      /// <summary>
      /// Removes and unadvises only the first helper for which matches returns true, then returns;
      /// with no match nothing changes. For example, with three helpers where the second matches,
      /// index 1 is removed and its cookie unadvised, and the connection point is kept because
      /// count was 3.
      /// </summary>
      private void RemoveSinkHelper(Func<ADXIEWebBrowserEvents2_SinkHelper, bool> matches) {
         if (m_aEventSinkHelpers == null)
            return;
         int count = m_aEventSinkHelpers.Count;
         for (int i = 0; i < count; i++) {
            ADXIEWebBrowserEvents2_SinkHelper helper = (ADXIEWebBrowserEvents2_SinkHelper)m_aEventSinkHelpers[i];
            if (!matches(helper))
               continue;
            m_aEventSinkHelpers.RemoveAt(i);
            if (m_ConnectionPoint != null)
               m_ConnectionPoint.Unadvise(helper.m_dwCookie);
            // count was read before the removal, so a value of 1 means the list has just become
            // empty. If a connection point exists, it is then released and the list is set to null,
            // and later AddSinkHelper calls do nothing.
            if (count <= 1 && m_ConnectionPoint != null) {
               Marshal.ReleaseComObject(m_ConnectionPoint);
               m_ConnectionPoint = null;
               m_aEventSinkHelpers = null;
            }
            return;
         }
      }

      /// <summary>
      /// Each subscription gets its own sink helper holding just that one delegate, so each is a
      /// separate advise with its own cookie. Remove matches by delegate Equals, which compares
      /// target and method, and removes one helper per call even if the same delegate was added
      /// twice.
      /// </summary>
      event ADXIEBeforeNavigate2EventHandler_Internal ADXIEWebBrowserEvents_Event.BeforeNavigate2 {
         add { AddSinkHelper(new ADXIEWebBrowserEvents2_SinkHelper { m_BeforeNavigate2Delegate = value }); }
         remove { RemoveSinkHelper(h => h.m_BeforeNavigate2Delegate != null && h.m_BeforeNavigate2Delegate.Equals(value)); }
      }

      /// <summary>
      /// Uses the same add and remove pattern as the other accessors. The helper's other delegate
      /// fields stay null, which is why each remove predicate checks for null before calling
      /// Equals.
      /// </summary>
      event ADXIEClientToHostWindowEventHandler_Internal ADXIEWebBrowserEvents_Event.ClientToHostWindow {
         add { AddSinkHelper(new ADXIEWebBrowserEvents2_SinkHelper { m_ClientToHostWindowDelegate = value }); }
         remove { RemoveSinkHelper(h => h.m_ClientToHostWindowDelegate != null && h.m_ClientToHostWindowDelegate.Equals(value)); }
      }

      event ADXIECommandStateChangeEventHandler_Internal ADXIEWebBrowserEvents_Event.CommandStateChange {
         add { AddSinkHelper(new ADXIEWebBrowserEvents2_SinkHelper { m_CommandStateChangeDelegate = value }); }
         remove { RemoveSinkHelper(h => h.m_CommandStateChangeDelegate != null && h.m_CommandStateChangeDelegate.Equals(value)); }
      }

      event ADXIEDocumentCompleteEventHandler_Internal ADXIEWebBrowserEvents_Event.DocumentComplete {
         add { AddSinkHelper(new ADXIEWebBrowserEvents2_SinkHelper { m_DocumentCompleteDelegate = value }); }
         remove { RemoveSinkHelper(h => h.m_DocumentCompleteDelegate != null && h.m_DocumentCompleteDelegate.Equals(value)); }
      }

      event ADXIEDownloadBeginEventHandler_Internal ADXIEWebBrowserEvents_Event.DownloadBegin {
         add { AddSinkHelper(new ADXIEWebBrowserEvents2_SinkHelper { m_DownloadBeginDelegate = value }); }
         remove { RemoveSinkHelper(h => h.m_DownloadBeginDelegate != null && h.m_DownloadBeginDelegate.Equals(value)); }
      }

      event ADXIEDownloadCompleteEventHandler_Internal ADXIEWebBrowserEvents_Event.DownloadComplete {
         add { AddSinkHelper(new ADXIEWebBrowserEvents2_SinkHelper { m_DownloadCompleteDelegate = value }); }
         remove { RemoveSinkHelper(h => h.m_DownloadCompleteDelegate != null && h.m_DownloadCompleteDelegate.Equals(value)); }
      }

      event ADXIEFileDownloadEventHandler_Internal ADXIEWebBrowserEvents_Event.FileDownload {
         add { AddSinkHelper(new ADXIEWebBrowserEvents2_SinkHelper { m_FileDownloadDelegate = value }); }
         remove { RemoveSinkHelper(h => h.m_FileDownloadDelegate != null && h.m_FileDownloadDelegate.Equals(value)); }
      }

      event ADXIENavigateComplete2EventHandler_Internal ADXIEWebBrowserEvents_Event.NavigateComplete2 {
         add { AddSinkHelper(new ADXIEWebBrowserEvents2_SinkHelper { m_NavigateComplete2Delegate = value }); }
         remove { RemoveSinkHelper(h => h.m_NavigateComplete2Delegate != null && h.m_NavigateComplete2Delegate.Equals(value)); }
      }

      event ADXIENavigateErrorEventHandler_Internal ADXIEWebBrowserEvents_Event.NavigateError {
         add { AddSinkHelper(new ADXIEWebBrowserEvents2_SinkHelper { m_NavigateErrorDelegate = value }); }
         remove { RemoveSinkHelper(h => h.m_NavigateErrorDelegate != null && h.m_NavigateErrorDelegate.Equals(value)); }
      }

      event ADXIENewWindow2EventHandler_Internal ADXIEWebBrowserEvents_Event.NewWindow2 {
         add { AddSinkHelper(new ADXIEWebBrowserEvents2_SinkHelper { m_NewWindow2Delegate = value }); }
         remove { RemoveSinkHelper(h => h.m_NewWindow2Delegate != null && h.m_NewWindow2Delegate.Equals(value)); }
      }

      event ADXIENewWindow3EventHandler_Internal ADXIEWebBrowserEvents_Event.NewWindow3 {
         add { AddSinkHelper(new ADXIEWebBrowserEvents2_SinkHelper { m_NewWindow3Delegate = value }); }
         remove { RemoveSinkHelper(h => h.m_NewWindow3Delegate != null && h.m_NewWindow3Delegate.Equals(value)); }
      }
      #endregion
   }
}
