using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;
using ObroVik.Projects.Common;

namespace ObroVik.IE
{
	public delegate void ADXIETabAdded_EventHandler(ADXIEModule module);
	public delegate void ADXIENavigateCallback_EventHandler(ADXIEModule module, string url);

	/// <summary>
	/// The module's state, its public surface (properties, collections and events), the browser
	/// event handlers, the message handlers its window calls, registration, and detaching.
	/// </summary>
	public partial class ADXIEModule
	{
		#region fields
		internal IServiceProviderCOM BandObjectSite;
		private object ieObj;
		private bool connected;
		internal IntPtr hwndTabWindow = IntPtr.Zero;
		internal IntPtr hwndParent = IntPtr.Zero;
		private IntPtr hwndRebar = IntPtr.Zero;
		private IntPtr hwndDirectUI = IntPtr.Zero;
		private IntPtr hwndDocObjectView = IntPtr.Zero;
		private IntPtr hwndStatusBar = IntPtr.Zero;
		private IntPtr lpSubClassID = IntPtr.Zero;
		private int ieVersion;
		private int mainProcessId;
		private int tabProcessId;
		internal int atomId;
		private int sid;
		private readonly int currentThread;
		private InternalMessaging nativeWindow;
		private MenuDrawHelper menuHelper;
		private MainMenuSubClass mainMenuSubClass;
		private ADXIEMainMenu ieMainMenu;
		private ADXIECommands ieCommands;
		private ADXIEAdvancedBarsManager abManager;
		private IContainer ieComponents;
		private readonly ADXIEHookProviderService hookProviderService;
		private MyTimer tmPrev, tmNext, tmActivate, tmClose;
		private int ISO_MSG_WM_MSG;
		private int ISO_MSG_WM_MSG_HUNG_CHECK;
		private Win32.CallWndHookProc ieServerHookProc;
		private GCHandle ieServerProcHandle;
		private IntPtr oldIEServerHookProc = IntPtr.Zero;
		private Win32.KeyboardHookProc keyboardProc1;
		private GCHandle keyboardProcHandle1;
		private Win32.SendAsyncProc sendAsyncProc;
		private GCHandle sendAsyncProcHandle;
		private IntPtr currentWndHook = IntPtr.Zero;
		private int tabIndex = -1;
		private int tabID;
		private bool tabActive;
		private string brokerGuid = string.Empty;
		private BackgroundWorker brokerWorker;
		private bool brokerAppConnected;
		private object loaderDisp;
		private bool loaderInjected;
		private readonly bool x86Process = IntPtr.Size == 4;
		private readonly Hashtable cmbByTag = new Hashtable();
		private readonly SortedList crlByShortcut = new SortedList();
		private readonly SortedList activeContextMenuItems = new SortedList();
		private IntPtr contextMenuHandle = IntPtr.Zero;
		private bool contextMenuActive;
		private object contextEventObject;
		private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
		private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;
		private ArrayList m_aEventSinkHelpers = new ArrayList();
		private readonly Hashtable waitingForNewTabList = new Hashtable();
		private readonly Dictionary<uint, NewWindowCallbackData> waitingForNewWindowList = new Dictionary<uint, NewWindowCallbackData>();
		private static uint lastNavigateRequestId;

		// options
		private string moduleName = string.Empty;
		private bool handleShortcuts;
		private bool handleDocUICommands;
		private bool loadInMainProcess = true;
		private bool alwaysEnabled;
		private bool displayAlerts = true;

		// collections
		private readonly ADXIECommandItemCollection commands;
		private readonly ADXIEContextMenuItemCollection contextMenu;
		private readonly ADXIEToolBarItemCollection toolBars;
		private readonly ADXIEBarCollection bars;

		// web traffic
		private bool mimeFilterSupport;
		internal IntPtr CurrentProtocol = IntPtr.Zero;
		internal IntPtr CurrentProtocolSink = IntPtr.Zero;
		internal string CurrentReportDataUrl = string.Empty;
		internal bool ProtocolAborted;
		internal IntPtr pInternetProtocolInfo = IntPtr.Zero;
		internal IntPtr pInternetProtocolSinkInfo = IntPtr.Zero;
		#endregion

		#region event fields
		private ADXIEQuit_EventHandler onQuit;
		private ADXIEConnect_EventHandler onConnect;
		private EventHandler onDisconnect;
		private ADXIEBeforeDisplay_EventHandler onBeforeDisplayAlert;
		private EventHandler onUnregister;
		private ADXIERequest_EventHandler onRequest;
		private ADXIEResponse_EventHandler onResponse;
		private ADXIEGetRootSecurityId_EventHandler onGetRootSecurityId;
		private ADXIEGetSerializedClientCertContext_EventHandler onGetSerializedClientCertContext;
		private ADXIEAuthenticate_EventHandler onAuthenticate;
		private ADXIEProtocolReportProgress_EventHandler onReportProgress;
		private ADXIEDataAvailable_EventHandler onDataAvailable;
		private EventHandler onBrokerStarted;

		private ADXIENewWindow2_EventHandler newWindow2;
		private ADXIENewWindow3_EventHandler newWindow3;
		private ADXIEBooleanValue_EventHandler onFullScreen;
		private ADXIEBooleanValue_EventHandler onMenuBar;
		private ADXIEBooleanValue_EventHandler onStatusBar;
		private ADXIEBooleanValue_EventHandler onTheaterMode;
		private ADXIEBooleanValue_EventHandler onToolBar;
		private ADXIEBooleanValue_EventHandler onVisible;
		private ADXIEDispatch_EventHandler printTemplateInstantiation;
		private ADXIEDispatch_EventHandler printTemplateTeardown;
		private ADXIEBooleanValue_EventHandler privacyImpactedStateChange;
		private ADXIEProgressChange_EventHandler progressChange;
		private ADXIEText_EventHandler propertyChange;
		private ADXIESetSecureLockIcon_EventHandler setSecureLockIcon;
		private ADXIEText_EventHandler statusTextChange;
		private ADXIEText_EventHandler titleChange;
		private ADXIEWindowClosing_EventHandler windowClosing;
		private ADXIEIntegerValue_EventHandler windowSetHeight;
		private ADXIEIntegerValue_EventHandler windowSetLeft;
		private ADXIEBooleanValue_EventHandler windowSetResizable;
		private ADXIEIntegerValue_EventHandler windowSetTop;
		private ADXIEIntegerValue_EventHandler windowSetWidth;
		private ADXIEIntegerValue_EventHandler setPhishingFilterStatus;
		private ADXIEWindowStateChanged_EventHandler windowStateChanged;
		#endregion

		#region constructor and Dispose
		public ADXIEModule()
		{
#pragma warning disable 618
			// The browser's native thread id: the hooks and the per-thread module list use it.
			this.currentThread = AppDomain.GetCurrentThreadId();
#pragma warning restore 618
			// The session of the browser's process, which the broker is registered for.
			using (System.Diagnostics.Process current = System.Diagnostics.Process.GetCurrentProcess())
				this.sid = current.SessionId;
			this.commands = new ADXIECommandItemCollection(this);
			this.contextMenu = new ADXIEContextMenuItemCollection(this);
			this.toolBars = new ADXIEToolBarItemCollection(this);
			this.bars = new ADXIEBarCollection(this);
			this.hookProviderService = new ADXIEHookProviderService(this);
		}

		public ADXIEModule(IContainer container) : this()
		{
			container.Add(this);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				DisconnectSite(true);
			base.Dispose(disposing);
		}
		#endregion

		#region public properties
		/// <summary>
		/// The container of the module's components; the add-on's module overrides it.
		/// </summary>
		public virtual IContainer GetContainer()
		{
			return null;
		}

		[DefaultValue("")]
		public string ModuleName
		{
			get { return this.moduleName; }
			set { this.moduleName = value == null ? string.Empty : value; }
		}

		[DefaultValue(false)]
		public bool HandleShortcuts
		{
			get { return this.handleShortcuts; }
			set { this.handleShortcuts = value; }
		}

		/// <summary>
		/// Loads the module in the browser's frame process rather than in each tab's (browser 9 and
		/// older, outside enhanced protected mode).
		/// </summary>
		[DefaultValue(true)]
		public bool LoadInMainProcess
		{
			get { return this.loadInMainProcess; }
			set { this.loadInMainProcess = value; }
		}

		/// <summary>
		/// Registers the module, its bars and toolbars as enabled by policy, so that the user
		/// cannot turn them off (machine-wide registration only).
		/// </summary>
		[DefaultValue(false)]
		public bool AlwaysEnabled
		{
			get { return this.alwaysEnabled; }
			set { this.alwaysEnabled = value; }
		}

		/// <summary>
		/// Shows the message that asks to close the browser before the module is unregistered, and
		/// the message box of an error that no OnError handler marks as handled.
		/// </summary>
		[DefaultValue(true)]
		public bool DisplayAlerts
		{
			get { return this.displayAlerts; }
			set { this.displayAlerts = value; }
		}

		/// <summary>
		/// The class id of the add-on's broker application, "{…}", or empty for none.
		/// </summary>
		[DefaultValue("")]
		public string BrokerGuid
		{
			get { return this.brokerGuid; }
			set { this.brokerGuid = value == null ? string.Empty : value; }
		}

		/// <summary>
		/// Routes the downloads through the module's MIME filter rather than its protocol handler.
		/// </summary>
		[DefaultValue(false)]
		public bool MimeFilterSupport
		{
			get { return this.mimeFilterSupport; }
			set { this.mimeFilterSupport = value; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ADXIECommandItemCollection Commands
		{
			get { return this.commands; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ADXIEContextMenuItemCollection ContextMenu
		{
			get { return this.contextMenu; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ADXIEToolBarItemCollection ToolBars
		{
			get { return this.toolBars; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ADXIEBarCollection Bars
		{
			get { return this.bars; }
		}

		/// <summary>
		/// The browser object (IWebBrowser2) of the tab the module is attached to.
		/// </summary>
		[Browsable(false)]
		public object IEObj
		{
			get { return this.ieObj; }
		}

		/// <summary>
		/// The document the browser shows, read from its Document property.
		/// </summary>
		[Browsable(false)]
		public object HTMLDocumentObj
		{
			get
			{
				if (this.ieObj == null)
					return null;
				try
				{
					return this.ieObj.GetType().InvokeMember("Document", BindingFlags.GetProperty, null, this.ieObj, null);
				}
				catch
				{
					return null;
				}
			}
		}

		[Browsable(false)]
		public int IEVersion
		{
			get { return this.ieVersion; }
		}

		[Browsable(false)]
		public int ThreadID
		{
			get { return this.currentThread; }
		}

		[Browsable(false)]
		public int ProcessID
		{
			get { return this.tabProcessId; }
		}

		[Browsable(false)]
		public IntPtr ParentHandle
		{
			get { return this.hwndTabWindow; }
		}

		[Browsable(false)]
		public IntPtr MainWindowHandle
		{
			get { return this.hwndParent; }
		}

		/// <summary>
		/// The handle of the module's message window, which SendMessage and SendMessageToAll reach.
		/// </summary>
		[Browsable(false)]
		public IntPtr NativeWindowHandle
		{
			get { return this.nativeWindow != null ? this.nativeWindow.Handle : IntPtr.Zero; }
		}

		[Browsable(false)]
		public bool Is32BitsProcess
		{
			get { return this.x86Process; }
		}
		#endregion

		#region public events
		public event ADXIEConnect_EventHandler OnConnect { add { onConnect += value; } remove { onConnect -= value; } }
		public event EventHandler OnDisconnect { add { onDisconnect += value; } remove { onDisconnect -= value; } }
		public event ADXIEQuit_EventHandler OnQuit { add { onQuit += value; } remove { onQuit -= value; } }
		public event ADXIEBeforeDisplay_EventHandler OnBeforeDisplayAlert { add { onBeforeDisplayAlert += value; } remove { onBeforeDisplayAlert -= value; } }
		public event EventHandler OnUnregister { add { onUnregister += value; } remove { onUnregister -= value; } }
		public event EventHandler OnBrokerStarted { add { onBrokerStarted += value; } remove { onBrokerStarted -= value; } }
		public event ADXIERequest_EventHandler OnRequest { add { onRequest += value; } remove { onRequest -= value; } }
		public event ADXIEResponse_EventHandler OnResponse { add { onResponse += value; } remove { onResponse -= value; } }
		public event ADXIEGetRootSecurityId_EventHandler OnGetRootSecurityId { add { onGetRootSecurityId += value; } remove { onGetRootSecurityId -= value; } }
		public event ADXIEGetSerializedClientCertContext_EventHandler OnGetSerializedClientCertContext { add { onGetSerializedClientCertContext += value; } remove { onGetSerializedClientCertContext -= value; } }
		public event ADXIEAuthenticate_EventHandler OnAuthenticate { add { onAuthenticate += value; } remove { onAuthenticate -= value; } }
		public event ADXIEProtocolReportProgress_EventHandler OnReportProgress { add { onReportProgress += value; } remove { onReportProgress -= value; } }
		public event ADXIEDataAvailable_EventHandler OnDataAvailable { add { onDataAvailable += value; } remove { onDataAvailable -= value; } }

		public event ADXIESendMessage_EventHandler OnSendMessage;
		public event ADXIEError_EventHandler OnError;
		public event ADXIEBeforeNavigate2_EventHandler BeforeNavigate2;
		public event ADXIENavigateComplete2_EventHandler NavigateComplete2;
		public event ADXIEDocumentComplete_EventHandler DocumentComplete;
		public event ADXIEDocumentComplete2_EventHandler DocumentComplete2;
		public event ADXIEDownloadBegin_EventHandler DownloadBegin;
		public event ADXIEDownloadComplete_EventHandler DownloadComplete;

		public event ADXIEProgressChange_EventHandler ProgressChange { add { progressChange += value; } remove { progressChange -= value; } }
		#endregion

		#region browser event handlers
		/// <summary>
		/// BeforeNavigate2 of the browser or a frame: the add-on may cancel the navigation.
		/// </summary>
		private void ADXIEModule_BeforeNavigate2(object pDisp, ref object url, ref object flags, ref object targetFrameName, ref object postData, ref object headers, ref bool cancel)
		{
			if (this.BeforeNavigate2 == null)
				return;
			try
			{
				ADXIEBeforeNavigate2EventArgs e = new ADXIEBeforeNavigate2EventArgs(pDisp, Convert.ToString(url), flags == null ? 0 : Convert.ToInt32(flags),
					Convert.ToString(targetFrameName), postData, Convert.ToString(headers), cancel);
				this.BeforeNavigate2(e);
				cancel = e.Cancel;
			}
			catch (Exception ex)
			{
				this.DoError(this, ADXIEExternalException.Wrap(ex));
			}
		}

		private void ADXIEModule_NavigateComplete2(object pDisp, ref object url)
		{
			if (this.NavigateComplete2 == null)
				return;
			try
			{
				this.NavigateComplete2(new ADXIENavigateComplete2EventArgs(pDisp, Convert.ToString(url)));
			}
			catch (Exception ex)
			{
				this.DoError(this, ADXIEExternalException.Wrap(ex));
			}
		}

		/// <summary>
		/// DocumentComplete of the page or one of its frames. The page itself is loaded when the
		/// browser that reports it is the tab's own browser.
		/// </summary>
		private void ADXIEModule_DocumentComplete(object pDisp, ref object url)
		{
			string address = Convert.ToString(url);
			try
			{
				bool rootDocLoaded = pDisp != null && this.ieObj != null && pDisp == this.ieObj;
				if (rootDocLoaded)
					ConnectHTMLDocEvents(false);
				if (this.DocumentComplete != null)
					this.DocumentComplete(pDisp, address);
				if (this.DocumentComplete2 != null)
					this.DocumentComplete2(pDisp, address, rootDocLoaded);
			}
			catch (Exception ex)
			{
				this.DoError(this, ADXIEExternalException.Wrap(ex));
			}
		}

		/// <summary>
		/// Connects the module's HTML event components to the document its browser shows, or, with
		/// disconnect, lets them go.
		/// </summary>
		internal void ConnectHTMLDocEvents(bool disconnect)
		{
			IContainer container = GetContainer();
			if (container == null)
				return;
			object htmlDocument = disconnect ? null : this.HTMLDocumentObj;
			foreach (IComponent component in container.Components)
			{
				ADXIEHTMLDocEvents docEvents = component as ADXIEHTMLDocEvents;
				if (docEvents == null)
					continue;
				try
				{
					if (disconnect)
						docEvents.Disconnect();
					else
						docEvents.ConnectTo(this, htmlDocument);
				}
				catch (Exception ex)
				{
					DoError(this, ex);
				}
			}
		}

		private void ADXIEModule_DownloadBegin()
		{
			if (this.DownloadBegin == null)
				return;
			try
			{
				this.DownloadBegin();
			}
			catch (Exception ex)
			{
				this.DoError(this, ADXIEExternalException.Wrap(ex));
			}
		}

		private void ADXIEModule_DownloadComplete()
		{
			if (this.DownloadComplete == null)
				return;
			try
			{
				this.DownloadComplete();
			}
			catch (Exception ex)
			{
				this.DoError(this, ADXIEExternalException.Wrap(ex));
			}
		}

		private void ADXIEModule_ProgressChange(int progress, int progressMax)
		{
			this.DoProgressChange(progress, progressMax);
		}
		#endregion

		#region errors
		/// <summary>
		/// Raises OnError; an error that no handler marks as handled is shown in a message box.
		/// </summary>
		public void DoError(object sender, Exception e)
		{
			ADXIEErrorEventArgs args = new ADXIEErrorEventArgs(sender, e);
			if (this.OnError != null)
			{
				try
				{
					this.OnError(args);
				}
				catch
				{
				}
			}
			if (!args.Handled && this.displayAlerts)
			{
				string caption = string.IsNullOrEmpty(this.moduleName) ? this.GetType().FullName : this.moduleName;
				MessageBox.Show(e.Message, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		#endregion

		#region messaging
		/// <summary>
		/// Sends a message to this module's message window and waits for it to be handled.
		/// </summary>
		public int SendMessage(int message, IntPtr wParam, IntPtr lParam)
		{
			IntPtr hwnd = this.NativeWindowHandle;
			if (hwnd == IntPtr.Zero)
				return 0;
			return Win32.SendMessage(hwnd, message, wParam, lParam);
		}

		/// <summary>
		/// Posts a message to the message window of every module of this type in this process,
		/// this one included.
		/// </summary>
		public void SendMessageToAll(int message, IntPtr wParam, IntPtr lParam)
		{
			foreach (ADXIEModule module in GetModulesByTypeName(this.GetType().FullName))
			{
				IntPtr hwnd = module.NativeWindowHandle;
				if (hwnd != IntPtr.Zero)
					Win32.PostMessage(hwnd, message, wParam, lParam);
			}
		}

		/// <summary>
		/// The number of modules of this type attached to browser tabs in this process.
		/// </summary>
		public int GetModuleCount()
		{
			return GetModulesByTypeName(this.GetType().FullName).Count;
		}

		public ADXIEModule GetModuleByIndex(int index)
		{
			ArrayList list = GetModulesByTypeName(this.GetType().FullName);
			if (index < 0 || index >= list.Count)
				return null;
			return (ADXIEModule)list[index];
		}

		internal ADXIEModule GetModuleByThread(int threadID)
		{
			lock (CurrentInstance)
			{
				return CurrentInstance[threadID] as ADXIEModule;
			}
		}

		internal ArrayList GetModulesByTypeName(string typeName)
		{
			ArrayList list = new ArrayList();
			lock (CurrentInstance)
			{
				foreach (object value in CurrentInstance.Values)
				{
					ADXIEModule module = value as ADXIEModule;
					if (module != null && Globals.CompareOBDELIXStrings(module.GetType().FullName, typeName))
						list.Add(module);
				}
			}
			return list;
		}

		/// <summary>
		/// A message above WM_USER that the framework does not handle itself: raised to the add-on.
		/// </summary>
		internal void DoOnSendMessage(Message m)
		{
			if (this.OnSendMessage == null)
				return;
			try
			{
				this.OnSendMessage(new ADXIESendMessageEventArgs(m.Msg, m.WParam, m.LParam));
			}
			catch (Exception ex)
			{
				this.DoError(this, ADXIEExternalException.Wrap(ex));
			}
		}

		/// <summary>
		/// A click on a command button: the command's index comes as wParam.
		/// </summary>
		internal void DoCommand(int index)
		{
			if (index >= 0 && index < this.commands.Count)
				this.commands[index].DoOnClick(this.HTMLDocumentObj);
		}

		/// <summary>
		/// A click on a button of the Commands toolbar (or its menu item): the button's command id.
		/// </summary>
		internal void DoModuleCommand(int commandId, int fromMenu)
		{
			if (this.ieCommands != null)
				this.ieCommands.DoOnClick((uint)commandId);
		}

		/// <summary>
		/// The drop-down arrow of a Commands toolbar button: its popup opens.
		/// </summary>
		internal void DoDropMenu(int commandId, int reserved)
		{
			if (this.ieCommands == null)
				return;
			for (int i = 0; i < this.ieCommands.Controls.Count; i++)
			{
				ADXIECommandDropDown dropDown = this.ieCommands.Controls[i] as ADXIECommandDropDown;
				if (dropDown != null && dropDown.CommandId == commandId)
				{
					dropDown.ShowPopup();
					break;
				}
			}
		}

		/// <summary>
		/// A click on a menu item that the Commands component put in a menu.
		/// </summary>
		internal void DoCommandMenuItemClick(int itemId, int reserved)
		{
			if (this.ieCommands != null)
				this.ieCommands.DoOnClick((uint)itemId);
		}

		/// <summary>
		/// A click on one of the module's context-menu items, or on an item of one of its popups:
		/// the item's menu id.
		/// </summary>
		internal void DoContextMenuItemClick(int itemId, int reserved)
		{
			ADXIEContextMenuCommandItem item = this.activeContextMenuItems[(uint)itemId] as ADXIEContextMenuCommandItem;
			ADXIECustomMenuItem popupItem = this.activeContextMenuItems[(uint)itemId] as ADXIECustomMenuItem;
			if (item == null && popupItem == null)
			{
				for (int i = 0; i < this.contextMenu.Count; i++)
				{
					ADXIEContextMenuCommandItem candidate = this.contextMenu[i] as ADXIEContextMenuCommandItem;
					if (candidate != null && candidate.GetItemId() == itemId)
					{
						item = candidate;
						break;
					}
				}
			}
			if (item == null && popupItem == null)
				return;
			object selection = null;
			try
			{
				mshtml.IHTMLDocument2 doc = this.HTMLDocumentObj as mshtml.IHTMLDocument2;
				if (doc != null)
					selection = doc.selection;
			}
			catch
			{
			}
			if (item != null)
				item.DoOnClick(this.contextEventObject, selection);
			else
				popupItem.DoOnClick(this.contextEventObject, selection);
		}

		/// <summary>
		/// A keyboard shortcut of the module: the index of its entry in the shortcut table.
		/// </summary>
		internal void DoShortcutAction(int index)
		{
			if (index >= 0 && index < this.crlByShortcut.Count)
				Globals.ExecuteShortcutAction(this.crlByShortcut, this, this.hwndTabWindow, this.IEServerHandle, index);
		}

		internal bool IsMainMenuActive()
		{
			return this.mainMenuSubClass != null && this.mainMenuSubClass.MenuVisible;
		}

		internal bool IsContextMenuActive()
		{
			return this.contextMenuActive;
		}
		#endregion

		#region tabs
		internal void DoTabCreated()
		{
			this.tabIndex = GetTabIndexInternal();
		}

		internal void DoTabActivated()
		{
			this.tabActive = true;
		}

		internal void DoTabClosed()
		{
			this.tabActive = false;
		}

		internal void DoTabChange(uint newTabIndex)
		{
			this.tabActive = (int)newTabIndex == this.tabIndex;
		}

		internal void DoTabFirst()
		{
			this.tabIndex = 0;
		}

		internal void DoTabLast()
		{
			this.tabIndex = GetTabIndexInternal();
		}

		internal void DoTabMoved(IntPtr wParam, IntPtr lParam)
		{
			this.tabIndex = GetTabIndexInternal();
			this.tabID = GetTabIDInternal(this.tabIndex);
		}

		internal void DoMouseActivate(int wParam, int lParam)
		{
			Win32.CWPSTRUCT data = new Win32.CWPSTRUCT();
			data.hwnd = this.hwndTabWindow;
			data.message = 0x21; // WM_MOUSEACTIVATE
			data.wParam = (IntPtr)wParam;
			data.lParam = (IntPtr)lParam;
			this.hookProviderService.DoMouseActivate(data);
		}

		internal void DoWindowActivated()
		{
			DoTabActivated();
		}

		internal void DoWindowDeactivated()
		{
			this.tabActive = false;
		}

		internal void DoOnTabDockChanged(IntPtr wParam)
		{
		}

		internal void DoReconnectHTMLEvents()
		{
			InitializeHTMLEvents();
		}

		/// <summary>
		/// Browser 7 and older: the answer to a tab change request; -1 when it was given up. A
		/// granted activation request (11783) makes the module's tab the active one.
		/// </summary>
		internal void DoResetTabChangeRequest(uint message, IntPtr data, int result)
		{
			try
			{
				if (message == 11783 && result == 1)
					DoTabActivated();
			}
			finally
			{
				if (data != IntPtr.Zero)
					Marshal.FreeHGlobal(data);
			}
		}

		/// <summary>
		/// Makes the module's tab the browser's active tab.
		/// </summary>
		public void TabActivate()
		{
			if (this.hwndTabWindow != IntPtr.Zero)
				Win32.PostMessage(this.hwndParent, 18212, this.hwndTabWindow, IntPtr.Zero);
		}

		/// <summary>
		/// The position of the module's tab among the frame's tab windows, or -1.
		/// </summary>
		internal int GetTabIndexInternal()
		{
			if (this.hwndParent == IntPtr.Zero || this.hwndTabWindow == IntPtr.Zero)
				return -1;
			IntPtr parent = Win32.GetParent(this.hwndTabWindow);
			int index = 0;
			IntPtr child = IntPtr.Zero;
			while ((child = Win32.FindWindowEx(parent, child, "TabWindowClass", null)) != IntPtr.Zero)
			{
				if (child == this.hwndTabWindow)
					return index;
				index++;
			}
			return -1;
		}

		/// <summary>
		/// The tab's id: the low 31 bits of its window handle, so that it stays positive.
		/// </summary>
		internal int GetTabIDInternal(int index)
		{
			if (index < 0)
				return 0;
			return (int)(this.hwndTabWindow.ToInt64() & 0x7FFFFFFF);
		}
		#endregion

		#region navigation
		/// <summary>
		/// Navigates the browser; with newWindow, in a new window whose module then gets callback.
		/// </summary>
		public void Navigate(string url, bool newWindow, string targetFrameName, byte[] postData, string headers, ADXIENavigateCallback_EventHandler callback)
		{
			if (newWindow && callback != null)
			{
				NewWindowCallbackData data = new NewWindowCallbackData();
				data.RequestID = ++lastNavigateRequestId;
				data.URL = url;
				data.RequestURL = url;
				data.NewWindow = true;
				data.TargetFrameName = targetFrameName;
				data.PostData = postData;
				data.Headers = headers;
				data.ThreadID = (uint)this.currentThread;
				data.ProcessID = (uint)this.tabProcessId;
				data.CallbackFn = callback;
				this.waitingForNewWindowList[data.RequestID] = data;
			}
			PerformNavigateHelper(url, newWindow, targetFrameName, postData, headers);
		}

		internal void PerformNavigateHelper(string url, bool newWindow, string targetFrameName, byte[] postData, string headers)
		{
			if (this.ieObj == null)
				return;
			object flags = newWindow ? 1 : 0; // navOpenInNewWindow
			object frame = string.IsNullOrEmpty(targetFrameName) ? null : targetFrameName;
			object data = postData;
			object head = string.IsNullOrEmpty(headers) ? null : headers;
			this.ieObj.GetType().InvokeMember("Navigate", BindingFlags.InvokeMethod, null, this.ieObj,
				new object[] { url, flags, frame, data, head });
		}
		#endregion

		#region attach helpers
		/// <summary>
		/// Enhanced protected mode: the tab runs in an app container, where no IPC and no loader
		/// injection are possible.
		/// </summary>
		internal bool IsEPMEnabled()
		{
			if (this.ieVersion < 10)
				return false;
			using (RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Internet Explorer\Main", false))
			{
				if (key == null)
					return false;
				return Globals.CompareOBDELIXStrings(Convert.ToString(key.GetValue("Isolation", string.Empty)), "PMEM");
			}
		}

		/// <summary>
		/// Starts the loader that loads the module in the frame process; true once it is running.
		/// </summary>
		internal bool InjectLoader()
		{
			try
			{
				string folder = Path.GetDirectoryName(new Uri(this.GetType().Assembly.CodeBase).LocalPath);
				using (System.Diagnostics.Process p = new System.Diagnostics.Process())
				{
					p.StartInfo.FileName = Path.Combine(folder, this.x86Process ? "adxloader.exe" : "adxloader64.exe");
					p.StartInfo.Arguments = string.Format("\"{0}\" \"{1}\" \"{2}\"", this.mainProcessId, this.GetType().FullName, this.hwndParent.ToInt64());
					p.StartInfo.UseShellExecute = false;
					p.StartInfo.CreateNoWindow = true;
					p.Start();
					this.loaderDisp = p.Id;
				}
				this.loaderInjected = true;
			}
			catch (Exception)
			{
				this.loaderInjected = false;
			}
			return this.loaderInjected;
		}

		/// <summary>
		/// Publishes the module on its IPC channel, so that the modules of other browser processes
		/// reach it as an IRemoteModule.
		/// </summary>
		internal void RegisterRemoteObject()
		{
			System.Runtime.Remoting.RemotingServices.Marshal(this, this.GetType().FullName + "." + this.tabProcessId.ToString());
		}

		/// <summary>
		/// Gives the module's context-menu items their module and collects the keyboard shortcuts of
		/// the module's components.
		/// </summary>
		internal void InitializeContextMenu()
		{
			for (int i = 0; i < this.contextMenu.Count; i++)
				this.contextMenu[i].IEModule = this;
			this.crlByShortcut.Clear();
			IContainer container = GetContainer();
			if (container != null)
				Globals.CollectShortcuts(this.crlByShortcut, container);
		}

		/// <summary>
		/// Reads the browser's ready state and hands it to the hook provider service's BrowserInProgress.
		/// </summary>
		internal void InitializeHTMLEvents()
		{
			if (this.ieObj == null)
				return;
			try
			{
				tagREADYSTATE state = (tagREADYSTATE)this.ieObj.GetType().InvokeMember("ReadyState", BindingFlags.GetProperty, null, this.ieObj, null);
				this.hookProviderService.DoBrowserInProgress(state);
			}
			catch
			{
			}
		}

		/// <summary>
		/// WH_CALLWNDPROC hook on the browser's thread: follows the context menu of the page, whose
		/// items the module adds when it opens and removes when it closes.
		/// </summary>
		private IntPtr IEServerHookProc(int nCode, IntPtr wParam, IntPtr lParam)
		{
			if (nCode == 0)
			{
				try
				{
					Win32.CWPSTRUCT msg = (Win32.CWPSTRUCT)Marshal.PtrToStructure(lParam, typeof(Win32.CWPSTRUCT));
					if (msg.message == Win32.WM_INITMENUPOPUP && !IsMainMenuActive() && !this.contextMenuActive && (long)msg.lParam >> 16 == 0)
						CreateContextMenuItems(msg.wParam);
					else if (msg.message == Win32.WM_UNINITMENUPOPUP && msg.wParam == this.contextMenuHandle)
						ReleaseContextMenuItems();
					else if (msg.message == Win32.WM_COMMAND && this.activeContextMenuItems.ContainsKey((uint)((long)msg.wParam & 0xFFFF)))
						Win32.PostMessage(this.NativeWindowHandle, 11820, (IntPtr)((long)msg.wParam & 0xFFFF), IntPtr.Zero);
					IntPtr msgWParam = msg.wParam;
					IntPtr msgLParam = msg.lParam;
					bool applyChanges = false;
					this.hookProviderService.DoIEServerWndProc(msg.message, msg.hwnd, ref msgWParam, ref msgLParam, ref applyChanges);
					if (applyChanges)
					{
						msg.wParam = msgWParam;
						msg.lParam = msgLParam;
						Marshal.StructureToPtr(msg, lParam, false);
					}
				}
				catch (Exception ex)
				{
					DoError(this, ex);
				}
			}
			return Win32.CallNextHookEx(this.oldIEServerHookProc, nCode, wParam, lParam);
		}

		private void CreateContextMenuItems(IntPtr hMenu)
		{
			this.contextMenuHandle = hMenu;
			this.contextMenuActive = true;
			this.activeContextMenuItems.Clear();
			System.Drawing.Point location = Cursor.Position;
			uint nextId = 0x7000;
			int position = Win32.GetMenuItemCount(hMenu);
			for (int i = 0; i < this.contextMenu.Count; i++)
			{
				ADXIECustomContextMenuCommandItem item = this.contextMenu[i];
				object eventObject = null;
				object selectionObject = null;
				if (!Globals.CheckContext(this.IEObj, this.hwndTabWindow, this.IEServerHandle, item, ref eventObject, ref selectionObject))
					continue;
				this.contextEventObject = eventObject;
				if (item.DoCreateMenuItem(hMenu, position, item.Contexts, item.ExtendedContexts, location, this.activeContextMenuItems, item.OwnerDraw, false, ref nextId))
					position++;
			}
		}

		private void ReleaseContextMenuItems()
		{
			for (int i = 0; i < this.contextMenu.Count; i++)
				this.contextMenu[i].DoReleaseMenuItem(this.contextMenuHandle, ADXIEMenuContexts.mcAll, ADXIEExtendedMenuContexts.ecNone);
			this.contextMenuHandle = IntPtr.Zero;
			this.contextMenuActive = false;
		}

		/// <summary>
		/// WH_KEYBOARD hook on the browser's thread: the module's shortcuts.
		/// </summary>
		private IntPtr GetMsgProc1(int nCode, IntPtr wParam, IntPtr lParam)
		{
			bool standardIEShortcut = false;
			bool handled = false;
			if (!IsMainMenuActive() && !IsContextMenuActive())
				handled = Globals.ProcessKeys(this, this.NativeWindowHandle, this.crlByShortcut, GetContainer(), this.sendAsyncProc, nCode, wParam, lParam,
					this.handleShortcuts, ref standardIEShortcut);
			if (handled)
				return (IntPtr)1;
			return Win32.CallNextHookEx(this.currentWndHook, nCode, wParam, lParam);
		}

		private void SendAsyncProcHandler(IntPtr hwnd, uint uMsg, IntPtr dwData, IntPtr lResult)
		{
		}

		private void OnTimedEventPrev(object source, System.Timers.ElapsedEventArgs e)
		{
			this.tmPrev.Enabled = false;
			Win32.PostMessage(this.NativeWindowHandle, 11790, IntPtr.Zero, (IntPtr)1);
		}

		private void OnTimedEventNext(object source, System.Timers.ElapsedEventArgs e)
		{
			this.tmNext.Enabled = false;
			Win32.PostMessage(this.NativeWindowHandle, 11789, IntPtr.Zero, (IntPtr)1);
		}

		private void OnTimedEventActivate(object source, System.Timers.ElapsedEventArgs e)
		{
			this.tmActivate.Enabled = false;
			Win32.PostMessage(this.NativeWindowHandle, 11783, IntPtr.Zero, (IntPtr)1);
		}

		private void OnTimedEventClose(object source, System.Timers.ElapsedEventArgs e)
		{
			this.tmClose.Enabled = false;
			Win32.PostMessage(this.NativeWindowHandle, 11827, IntPtr.Zero, (IntPtr)1);
		}
		#endregion

		#region bars and toolbars
		/// <summary>
		/// Creates the bar and toolbar objects of the module's items from their type names (in the
		/// module's assembly) and connects them to the module; an item that already has its object
		/// (handed over from a module this one replaced) keeps it.
		/// </summary>
		internal void DoLoadBars()
		{
			Assembly asm = this.GetType().Assembly;
			for (int i = 0; i < this.toolBars.Count; i++)
			{
				ADXIEToolBarItem item = this.toolBars[i];
				try
				{
					ADXIEToolbar toolBar = item.ToolBarObj;
					if (toolBar == null && item.LoadAtStartup && !string.IsNullOrEmpty(item.ToolBarType))
					{
						Type type = asm.GetType(item.ToolBarType, true);
						toolBar = (ADXIEToolbar)Activator.CreateInstance(type);
						item.SetToolBarObj(toolBar);
					}
					if (toolBar != null && toolBar.Module != this)
						toolBar.ConnectTo(this);
				}
				catch (Exception ex)
				{
					DoError(this, ex);
				}
			}
			for (int i = 0; i < this.bars.Count; i++)
			{
				ADXIEBarItem item = this.bars[i];
				try
				{
					ADXIEBar bar = item.BarObj;
					if (bar == null && item.LoadAtStartup && !string.IsNullOrEmpty(item.BarType))
					{
						Type type = asm.GetType(item.BarType, true);
						bar = (ADXIEBar)Activator.CreateInstance(type);
						item.SetBarObj(bar);
					}
					if (bar != null && bar.Module != this)
						bar.ConnectTo(this);
				}
				catch (Exception ex)
				{
					DoError(this, ex);
				}
			}
		}
		#endregion

		#region detach
		/// <summary>
		/// Detaches the module from the browser: unhooks, stops listening to the browser's events,
		/// disconnects the toolbars, raises OnDisconnect and releases the site and browser.
		/// </summary>
		internal void DisconnectSite(bool disposing)
		{
			if (!this.connected)
				return;
			this.connected = false;
			try
			{
				if (this.onDisconnect != null)
				{
					try
					{
						this.onDisconnect(this, EventArgs.Empty);
					}
					catch (Exception ex)
					{
						DoError(this, ADXIEExternalException.Wrap(ex));
					}
				}
				for (int i = 0; i < this.toolBars.Count; i++)
				{
					if (this.toolBars[i].ToolBarObj != null)
						this.toolBars[i].ToolBarObj.Disconnect();
				}
				ConnectHTMLDocEvents(true);
				this.hookProviderService.DoDisconnect();
				try
				{
					RemoveEvents();
				}
				catch
				{
				}
				this.m_ConnectionPoint = null;
				this.m_ConnectionPointContainer = null;
				this.m_aEventSinkHelpers = new ArrayList();
				if (this.currentWndHook != IntPtr.Zero)
				{
					Win32.UnhookWindowsHookEx(this.currentWndHook);
					this.currentWndHook = IntPtr.Zero;
				}
				if (this.oldIEServerHookProc != IntPtr.Zero)
				{
					Win32.UnhookWindowsHookEx(this.oldIEServerHookProc);
					this.oldIEServerHookProc = IntPtr.Zero;
				}
			}
			finally
			{
				if (this.ieServerProcHandle.IsAllocated)
					this.ieServerProcHandle.Free();
				if (this.keyboardProcHandle1.IsAllocated)
					this.keyboardProcHandle1.Free();
				if (this.sendAsyncProcHandle.IsAllocated)
					this.sendAsyncProcHandle.Free();
				lock (CurrentInstance)
				{
					if (CurrentInstance[this.currentThread] == this)
						CurrentInstance.Remove(this.currentThread);
				}
				if (this.nativeWindow != null)
				{
					this.nativeWindow.Dispose();
					this.nativeWindow = null;
				}
				if (this.ieObj != null && Marshal.IsComObject(this.ieObj))
					Marshal.ReleaseComObject(this.ieObj);
				this.ieObj = null;
				if (this.BandObjectSite != null && Marshal.IsComObject(this.BandObjectSite))
					Marshal.ReleaseComObject(this.BandObjectSite);
				this.BandObjectSite = null;
			}
		}
		#endregion

		#region interfaces
		IntPtr IWin32Window.Handle
		{
			get { return this.NativeWindowHandle; }
		}

		void IObjectWithSite.GetSite(ref Guid riid, out object ppvSite)
		{
			ppvSite = this.BandObjectSite;
		}

		string IApplicationContext.ProductName
		{
			get
			{
				object[] attributes = this.GetType().Assembly.GetCustomAttributes(typeof(AssemblyProductAttribute), false);
				return attributes.Length > 0 ? ((AssemblyProductAttribute)attributes[0]).Product : string.Empty;
			}
		}

		string IApplicationContext.ModuleName
		{
			get { return this.moduleName; }
		}

		string IApplicationContext.TypeName
		{
			get { return this.GetType().FullName; }
		}

		IWin32Window IApplicationContext.ParentWindowHandle
		{
			get { return new MainWindow((int)this.hwndParent); }
		}

		int IRemoteModule.GetTabID()
		{
			return this.tabID;
		}

		int IRemoteModule.GetIEVersion()
		{
			return this.ieVersion;
		}

		IntPtr IRemoteModule.GetMainWindowHandle()
		{
			return this.hwndParent;
		}

		object IRemoteModule.GetMenuHelper()
		{
			return this.menuHelper;
		}

		void IRemoteModule.SetStatusText(string text)
		{
			Globals.ChangeStatusText(Globals.GetStatusBarHandle(this.hwndTabWindow), text);
		}

		/// <summary>
		/// The browser's "Internet Explorer_Server" window of this tab.
		/// </summary>
		public IntPtr IEServerHandle
		{
			get { return Globals.GetIEServerHandle(this.hwndTabWindow); }
		}

		bool IRemoteModule.IsActive
		{
			get { return this.tabActive; }
		}

		int IRemoteModule.ListOrder
		{
			get { return this.tabIndex; }
		}

		void IRemoteModule.RegisterModule(IRemoteModule module, int listOrder)
		{
		}

		void IRemoteModule.UnregisterModule(int listOrder)
		{
		}

		object IRemoteModule2.GetService(int serviceId)
		{
			if (serviceId == (int)tagADXIEServices.adxiesService_AdvancedBarsManager)
				return this.abManager;
			return null;
		}

		/// <summary>
		/// The browser asks for the state of the module's buttons: all are enabled.
		/// </summary>
		int IOleCommandTarget.QueryStatus(ref Guid pguidCmdGroup, uint cCmds, OLECMD[] prgCmds, IntPtr pCmdText)
		{
			for (int i = 0; i < cCmds && prgCmds != null && i < prgCmds.Length; i++)
				prgCmds[i].cmdf = 3; // OLECMDF_SUPPORTED | OLECMDF_ENABLED
			return HRESULT.S_OK;
		}

		/// <summary>
		/// The browser runs one of the module's commands: the command whose CommandGuid is the
		/// command group, else the command at nCmdID.
		/// </summary>
		int IOleCommandTarget.Exec(ref Guid pguidCmdGroup, uint nCmdID, uint nCmdexecopt, ref object pvaIn, ref object pvaOut)
		{
			int index = this.commands.IndexOf(pguidCmdGroup.ToString("B"));
			if (index < 0)
				index = (int)nCmdID;
			if (index < 0 || index >= this.commands.Count)
				return HRESULT.E_FAIL;
			DoCommand(index);
			return HRESULT.S_OK;
		}

		// The browser asks the module about the page's user interface only when the module is the
		// page's UI handler; its answers leave every decision to the browser.
		int IDocHostUIHandler.ShowContextMenu(uint dwID, ref POINT ppt, object pcmdtReserved, object pdispReserved) { return HRESULT.S_FALSE; }
		int IDocHostUIHandler.GetHostInfo(IntPtr pInfo) { return HRESULT.E_NOTIMPL; }
		int IDocHostUIHandler.ShowUI(uint dwID, object pActiveObject, object pCommandTarget, object pFrame, object pDoc) { return HRESULT.S_FALSE; }
		int IDocHostUIHandler.HideUI() { return HRESULT.S_OK; }
		int IDocHostUIHandler.UpdateUI() { return HRESULT.S_OK; }
		int IDocHostUIHandler.EnableModeless(bool fEnable) { return HRESULT.S_OK; }
		int IDocHostUIHandler.OnDocWindowActivate(bool fActivate) { return HRESULT.S_OK; }
		int IDocHostUIHandler.OnFrameWindowActivate(bool fActivate) { return HRESULT.S_OK; }
		int IDocHostUIHandler.ResizeBorder(ref Win32.RECT prcBorder, object pUIWindow, bool fFrameWindow) { return HRESULT.S_OK; }
		int IDocHostUIHandler.TranslateAccelerator(IntPtr lpMsg, ref Guid pguidCmdGroup, uint nCmdID) { return HRESULT.S_FALSE; }
		int IDocHostUIHandler.GetOptionKeyPath(out string pchKey, uint dw) { pchKey = null; return HRESULT.S_FALSE; }
		int IDocHostUIHandler.GetDropTarget(object pDropTarget, out object ppDropTarget) { ppDropTarget = null; return HRESULT.E_NOTIMPL; }
		int IDocHostUIHandler.GetExternal(out object ppDispatch) { ppDispatch = null; return HRESULT.S_FALSE; }
		int IDocHostUIHandler.TranslateUrl(uint dwTranslate, string pchURLIn, IntPtr ppchURLOut) { return HRESULT.S_FALSE; }
		int IDocHostUIHandler.FilterDataObject(object pDO, out object ppDORet) { ppDORet = null; return HRESULT.S_FALSE; }

		// A download the module binds to itself reports to the module's progress event.
		int IBindStatusCallback.OnStartBinding(uint dwReserved, IntPtr pib) { return HRESULT.S_OK; }
		int IBindStatusCallback.GetPriority(out int pnPriority) { pnPriority = 0; return HRESULT.S_OK; }
		int IBindStatusCallback.OnLowResource(uint reserved) { return HRESULT.S_OK; }
		int IBindStatusCallback.OnProgress(uint ulProgress, uint ulProgressMax, uint ulStatusCode, string szStatusText)
		{
			DoProgressChange((int)ulProgress, (int)ulProgressMax);
			return this.ProtocolAborted ? HRESULT.E_ABORT : HRESULT.S_OK;
		}
		int IBindStatusCallback.OnStopBinding(int hresult, string szError) { return HRESULT.S_OK; }
		int IBindStatusCallback.GetBindInfo(out uint grfBINDF, IntPtr pbindinfo) { grfBINDF = 0; return HRESULT.S_OK; }
		int IBindStatusCallback.OnDataAvailable(uint grfBSCF, uint dwSize, IntPtr pformatetc, IntPtr pstgmed) { return HRESULT.S_OK; }
		int IBindStatusCallback.OnObjectAvailable(ref Guid riid, object punk) { return HRESULT.S_OK; }

		int IInternetProtocolSink.ReportData(uint grfBSCF, uint ulProgress, uint ulProgressMax)
		{
			return HRESULT.INET_E_DEFAULT_ACTION;
		}

		int IInternetProtocolSink.ReportResult(int hrResult, uint dwError, IntPtr szResult)
		{
			return HRESULT.INET_E_DEFAULT_ACTION;
		}
		#endregion

		#region registration
		/// <summary>
		/// Records the modules unregistered in this process, so that a second pass (the other
		/// registry view) does not raise OnUnregister again.
		/// </summary>
		internal static class UnregistrationChecker
		{
			private static readonly Hashtable unregistered = Hashtable.Synchronized(new Hashtable());

			public static bool IsUnregistered(string typeName)
			{
				lock (unregistered.SyncRoot)
				{
					if (unregistered.ContainsKey(typeName))
						return true;
					unregistered[typeName] = true;
					return false;
				}
			}
		}

		/// <summary>
		/// What the add-on's [ComRegisterFunction] calls once its class is registered: writes the
		/// browser helper object, the commands under the browser's Extensions, the Explorer bars and
		/// toolbars, and (machine-wide) the elevation policy and the always-enabled policy. The
		/// counterpart of UnregisterIEModuleInternal; machine-wide when the class is not registered
		/// for the current user only.
		/// </summary>
		public static void RegisterIEModuleInternal(Type t)
		{
			string strType = t.GUID.ToString("B").ToUpper();
			ADXIEModule module = InternalInstance;
			bool dispose = false;
			if (module == null || module.GetType() != t)
			{
				module = Activator.CreateInstance(t) as ADXIEModule;
				dispose = true;
			}
			bool toInitRegClasses = true;
			bool need64 = Utilities.CheckSystemWow64Support(ref toInitRegClasses);
			OBDELIXRegistryKey hkcu = toInitRegClasses ? OBDELIXRegistry.CurrentUser32 : OBDELIXRegistry.CurrentUser64;
			OBDELIXRegistryKey hklm = toInitRegClasses ? OBDELIXRegistry.LocalMachine32 : OBDELIXRegistry.LocalMachine64;
			OBDELIXRegistryKey hkcr = null;
			try
			{
				bool admin;
				using (OBDELIXRegistryKey userClass = hkcu.OpenSubKey("Software\\Classes\\CLSID\\" + strType, false))
					admin = userClass == null;
				hkcr = admin ? (toInitRegClasses ? OBDELIXRegistry.ClassesRoot32 : OBDELIXRegistry.ClassesRoot64) : hkcu.OpenSubKey("Software\\Classes", true);
				OBDELIXRegistryKey root = admin ? hklm : hkcu;
				string localPath = Path.GetDirectoryName(new Uri(t.Assembly.CodeBase).LocalPath);
				bool swapped = false;
				do
				{
					using (OBDELIXRegistryKey key = hkcr.CreateSubKey("CLSID\\" + strType))
					{
						key.SetValue("ObjectType", "IEModule");
						if ((Environment.OSVersion.Version.Major > 6) ||
							(Environment.OSVersion.Version.Major == 6 && Environment.OSVersion.Version.Minor >= 1))
							key.CreateSubKey("Implemented Categories\\{59fb2056-d625-48d0-a944-1a85b5ab2640}").Dispose();
					}
					using (OBDELIXRegistryKey bho = root.CreateSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Explorer\\Browser Helper Objects\\" + strType))
					{
						bho.SetValue(string.Empty, t.FullName);
					}
					RegisterCommandItems(root, hkcr, module, t, localPath);
					RegisterBarItems(root, hkcr, module, t, admin);
					RegisterToolBarItems(root, module, t, admin);
					if (admin)
					{
						using (OBDELIXRegistryKey policy = hklm.CreateSubKey("SOFTWARE\\Microsoft\\Internet Explorer\\Low Rights\\ElevationPolicy\\" + strType))
						{
							policy.SetValue("AppName", "adxloader.exe");
							policy.SetValue("AppPath", localPath);
							policy.SetValue("Policy", 3);
						}
						if (module.AlwaysEnabled)
						{
							using (OBDELIXRegistryKey alwaysEnabled = hklm.CreateSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Policies\\Ext\\CLSID"))
								alwaysEnabled.SetValue(strType, "1");
						}
					}
					if (need64 && !swapped)
					{
						swapped = true;
						hkcr.SwapPlatform();
						hklm.SwapPlatform();
						hkcu.SwapPlatform();
					}
					else
						swapped = false;
				}
				while (swapped);
			}
			finally
			{
				if (dispose && module != null)
					module.Dispose();
				if (hkcr != null)
					hkcr.Dispose();
				hklm.Dispose();
				hkcu.Dispose();
			}
		}

		/// <summary>
		/// One key per command under the browser's Extensions, named by its CommandGuid and holding
		/// the module's type name, and its class under CLSID, served by the module's command
		/// dispatcher. Its icon is written beside the assembly as "&lt;type name&gt;.&lt;index&gt;.ico".
		/// </summary>
		private static void RegisterCommandItems(OBDELIXRegistryKey root, OBDELIXRegistryKey hkcr, ADXIEModule module, Type t, string localPath)
		{
			Type dispatcher = FindNestedType(t, typeof(ADXIECommandDispatcher));
			for (int i = 0; i < module.Commands.Count; i++)
			{
				ADXIECommandItem item = module.Commands[i];
				if (string.IsNullOrEmpty(item.CommandGuid))
					continue;
				string icon = WriteIcon(t, item.ActiveIcon, Path.Combine(localPath, t.FullName + "." + i.ToString() + ".ico"));
				using (OBDELIXRegistryKey ext = root.CreateSubKey("SOFTWARE\\Microsoft\\Internet Explorer\\Extensions\\" + item.CommandGuid))
				{
					ext.SetValue(string.Empty, t.FullName);
					ext.SetValue("CLSID", "{1FBA04EE-3024-11D2-8F1F-0000F87ABD16}");
					ext.SetValue("ClsidExtension", item.CommandGuid);
					ext.SetValue("ButtonText", item.Caption);
					ext.SetValue("MenuText", item.Caption);
					ext.SetValue("MenuStatusBar", item.HelpText);
					ext.SetValue("Default Visible", item.ShowInToolbar ? "Yes" : "No");
					if (icon != null)
					{
						ext.SetValue("Icon", icon);
						ext.SetValue("HotIcon", icon);
					}
				}
				if (dispatcher == null)
					continue;
				using (OBDELIXRegistryKey clsid = hkcr.CreateSubKey("CLSID\\" + item.CommandGuid))
				{
					clsid.SetValue(string.Empty, dispatcher.FullName);
					using (OBDELIXRegistryKey server = clsid.CreateSubKey("InprocServer32"))
					{
						server.SetValue(string.Empty, "mscoree.dll");
						server.SetValue("ThreadingModel", "Apartment");
						server.SetValue("Class", dispatcher.FullName);
						server.SetValue("Assembly", t.Assembly.FullName);
						server.SetValue("RuntimeVersion", t.Assembly.ImageRuntimeVersion);
						server.SetValue("CodeBase", t.Assembly.CodeBase);
					}
				}
			}
		}

		/// <summary>
		/// One key per bar under the browser's Explorer Bars, named by the bar class's GUID and
		/// holding the module's type name, with the bar's component category under CLSID.
		/// </summary>
		private static void RegisterBarItems(OBDELIXRegistryKey root, OBDELIXRegistryKey hkcr, ADXIEModule module, Type t, bool admin)
		{
			for (int i = 0; i < module.Bars.Count; i++)
			{
				ADXIEBarItem item = module.Bars[i];
				Type barType = string.IsNullOrEmpty(item.BarType) ? null : t.Assembly.GetType(item.BarType, false);
				if (barType == null)
					continue;
				string barId = barType.GUID.ToString("B").ToUpper();
				using (OBDELIXRegistryKey bar = root.CreateSubKey("Software\\Microsoft\\Internet Explorer\\Explorer Bars\\" + barId))
				{
					bar.SetValue(string.Empty, t.FullName);
					bar.SetValue("MenuText", item.MenuText);
				}
				string category = item.DockPosition == ADXIEDockPosition.Horizontal ? "{00021494-0000-0000-C000-000000000046}" : "{00021493-0000-0000-C000-000000000046}";
				using (OBDELIXRegistryKey clsid = hkcr.CreateSubKey("CLSID\\" + barId))
				{
					clsid.SetValue(string.Empty, item.Title);
					clsid.CreateSubKey("Implemented Categories\\" + category).Dispose();
				}
				if (admin && module.AlwaysEnabled)
				{
					using (OBDELIXRegistryKey policy = root.CreateSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Policies\\Ext\\CLSID"))
						policy.SetValue(barId, "1");
				}
			}
		}

		/// <summary>
		/// One value per toolbar under the browser's Toolbar key, named by the toolbar class's GUID
		/// and holding the module's type name.
		/// </summary>
		private static void RegisterToolBarItems(OBDELIXRegistryKey root, ADXIEModule module, Type t, bool admin)
		{
			for (int i = 0; i < module.ToolBars.Count; i++)
			{
				ADXIEToolBarItem item = module.ToolBars[i];
				Type toolBarType = string.IsNullOrEmpty(item.ToolBarType) ? null : t.Assembly.GetType(item.ToolBarType, false);
				if (toolBarType == null)
					continue;
				string toolBarId = toolBarType.GUID.ToString("B").ToUpper();
				using (OBDELIXRegistryKey toolbars = root.CreateSubKey("SOFTWARE\\Microsoft\\Internet Explorer\\Toolbar"))
					toolbars.SetValue(toolBarId, t.FullName);
				if (admin && module.AlwaysEnabled)
				{
					using (OBDELIXRegistryKey policy = root.CreateSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Policies\\Ext\\CLSID"))
						policy.SetValue(toolBarId, "1");
				}
			}
		}

		private static Type FindNestedType(Type t, Type baseType)
		{
			foreach (Type nested in t.GetNestedTypes(BindingFlags.Public))
			{
				if (baseType.IsAssignableFrom(nested))
					return nested;
			}
			return null;
		}

		/// <summary>
		/// Writes the icon resource of the add-on (a manifest resource whose name ends with
		/// "&lt;name&gt;.ico") to file; null when there is none.
		/// </summary>
		private static string WriteIcon(Type t, string name, string file)
		{
			if (string.IsNullOrEmpty(name))
				return null;
			foreach (string resource in t.Assembly.GetManifestResourceNames())
			{
				if (!resource.EndsWith(name + ".ico", StringComparison.OrdinalIgnoreCase))
					continue;
				using (Stream stream = t.Assembly.GetManifestResourceStream(resource))
				using (FileStream output = File.Create(file))
					stream.CopyTo(output);
				return file;
			}
			return null;
		}
		#endregion

		#region command dispatchers
		/// <summary>
		/// The class the browser creates for the module's command buttons (registered under CLSID by
		/// each command's CommandGuid). An add-on derives a [ComVisible] class from it in its module;
		/// it hands the command to the module attached to the browser's thread.
		/// </summary>
		[ComVisible(true)]
		public class ADXIECommandDispatcher : IOleCommandTarget, IObjectWithSite
		{
			private object site;

			protected ADXIEModule GetModule()
			{
#pragma warning disable 618
				return ADXIEModule.CurrentInstance[AppDomain.GetCurrentThreadId()] as ADXIEModule;
#pragma warning restore 618
			}

			int IOleCommandTarget.QueryStatus(ref Guid pguidCmdGroup, uint cCmds, OLECMD[] prgCmds, IntPtr pCmdText)
			{
				ADXIEModule module = GetModule();
				if (module == null)
					return HRESULT.E_FAIL;
				return ((IOleCommandTarget)module).QueryStatus(ref pguidCmdGroup, cCmds, prgCmds, pCmdText);
			}

			int IOleCommandTarget.Exec(ref Guid pguidCmdGroup, uint nCmdID, uint nCmdexecopt, ref object pvaIn, ref object pvaOut)
			{
				ADXIEModule module = GetModule();
				if (module == null)
					return HRESULT.E_FAIL;
				return ((IOleCommandTarget)module).Exec(ref pguidCmdGroup, nCmdID, nCmdexecopt, ref pvaIn, ref pvaOut);
			}

			void IObjectWithSite.SetSite(object pUnkSite)
			{
				this.site = pUnkSite;
			}

			void IObjectWithSite.GetSite(ref Guid riid, out object ppvSite)
			{
				ppvSite = this.site;
			}
		}

		/// <summary>
		/// The class the browser creates for the module's context-menu commands; an add-on derives a
		/// [ComVisible] class from it in its module. A command id reaches the module attached to the
		/// browser's thread as a context-menu click.
		/// </summary>
		[ComVisible(true)]
		public class ADXIEContextMenuCommandDispatcher : IOleCommandTarget
		{
			int IOleCommandTarget.QueryStatus(ref Guid pguidCmdGroup, uint cCmds, OLECMD[] prgCmds, IntPtr pCmdText)
			{
				for (int i = 0; i < cCmds && prgCmds != null && i < prgCmds.Length; i++)
					prgCmds[i].cmdf = 3; // OLECMDF_SUPPORTED | OLECMDF_ENABLED
				return HRESULT.S_OK;
			}

			int IOleCommandTarget.Exec(ref Guid pguidCmdGroup, uint nCmdID, uint nCmdexecopt, ref object pvaIn, ref object pvaOut)
			{
#pragma warning disable 618
				ADXIEModule module = ADXIEModule.CurrentInstance[AppDomain.GetCurrentThreadId()] as ADXIEModule;
#pragma warning restore 618
				if (module == null)
					return HRESULT.E_FAIL;
				module.DoContextMenuItemClick((int)nCmdID, 0);
				return HRESULT.S_OK;
			}
		}
		#endregion
	}
}
