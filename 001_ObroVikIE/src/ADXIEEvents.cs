using System;
using System.ComponentModel;

namespace ObroVik.IE
{
	#region Module and toolbar events
	public delegate void ADXIEConnect_EventHandler(object sender, int threadId);
	public delegate void ADXIESendMessage_EventHandler(ADXIESendMessageEventArgs e);
	public delegate void ADXIEDocumentComplete_EventHandler(object pDisp, string url);
	public delegate void ADXIEDocumentComplete2_EventHandler(object pDisp, string url, bool rootDocLoaded);
	public delegate void ADXIEDownloadBegin_EventHandler();
	public delegate void ADXIEDownloadComplete_EventHandler();
	public delegate void ADXIENavigateComplete2_EventHandler(ADXIENavigateComplete2EventArgs e);
	public delegate void ADXIEError_EventHandler(ADXIEErrorEventArgs e);
	public delegate void ADXIEQuit_EventHandler();
	#endregion

	#region Browser events
	public delegate void ADXIEBeforeNavigate2_EventHandler(ADXIEBeforeNavigate2EventArgs e);
	public delegate void ADXIENewWindow2_EventHandler(ADXIENewWindow2EventArgs e);
	public delegate void ADXIENewWindow3_EventHandler(ADXIENewWindow3EventArgs e);
	public delegate void ADXIEWindowClosing_EventHandler(ADXIEWindowClosingEventArgs e);
	public delegate void ADXIEBooleanValue_EventHandler(bool value);
	public delegate void ADXIEIntegerValue_EventHandler(int value);
	public delegate void ADXIEText_EventHandler(string text);
	public delegate void ADXIEDispatch_EventHandler(object pDisp);
	public delegate void ADXIEProgressChange_EventHandler(int progress, int progressMax);
	public delegate void ADXIESetSecureLockIcon_EventHandler(ADXIESecureLockIconConstants secureLockIcon);
	public delegate void ADXIEWindowStateChanged_EventHandler(ADXIEWindowState windowState, ADXIEWindowState validFlagsMask);
	#endregion

	#region Command, menu and HTML events
	public delegate void ADXIECommandClick_EventHandler(object sender, object htmlDoc);
	public delegate void ADXIEMenuItemClick_EventHandler(object sender, object eventObject);
	public delegate void ADXIEMenuItemClickEx_EventHandler(object sender, ADXIEMenuItemClickEventArgs e);
	public delegate void ADXIEHTMLEventObjectEx_EventHandler(object sender, object eventObject, OBDELIXCancelEventArgs e);
	#endregion

	#region ClickTwice events
	public delegate void ADXIEClickTwiceInitialize_EventHandler(object sender, ADXIEClickTwiceInitializeEventArgs e);
	public delegate void ADXIEClickTwiceBeforeInstall_EventHandler(object sender, ADXIEClickTwiceBeforeInstallEventArgs e);
	public delegate void ADXIEClickTwiceBeforeUninstall_EventHandler(object sender, ADXIEClickTwiceBeforeUninstallEventArgs e);
	public delegate void ADXIEClickTwiceAfterInstall_EventHandler(object sender, ADXIEClickTwiceAfterInstallEventArgs e);
	#endregion

	#region Hook provider events
	public delegate void ADXIEHookProviderMessage_EventHandler(uint message, IntPtr hwnd, IntPtr wParam, IntPtr lParam);
	public delegate void ADXIEHookProviderConnect_EventHandler(IntPtr hwndDocObjectView, bool shellDocWindowRecreation);
	public delegate void ADXIEHookProviderBrowserInProgress_EventHandler(tagREADYSTATE readyState);
	public delegate void ADXIEHookProviderWndProc_EventHandler(uint message, IntPtr hwnd, ref IntPtr wParam, ref IntPtr lParam, ref bool applyChanges, ref bool handled);
	public delegate void ADXIEHookProviderKeyboardProc_EventHandler(int ncode, IntPtr wParam, IntPtr lParam, ref bool handled);
	#endregion

	/// <summary>
	/// The events of the service that passes the module's window hooks on to the bars.
	/// </summary>
	public interface IHookProviderService
	{
		event EventHandler Disconnect;
		event EventHandler Initialize;
		event ADXIEHookProviderMessage_EventHandler MouseActivate;
		event EventHandler ThemeChanged;
		event ADXIEHookProviderMessage_EventHandler ShowWindow;
		event EventHandler DisconnectDocObjectView;
		event ADXIEHookProviderConnect_EventHandler Connect;
		event ADXIEHookProviderBrowserInProgress_EventHandler BrowserInProgress;
		event ADXIEHookProviderWndProc_EventHandler ProcessIEServerWndProc;
		event ADXIEHookProviderKeyboardProc_EventHandler ProcessIEKeyboardProc;
	}

	/// <summary>
	/// A window message that reached the module's message window and that the framework does not
	/// handle itself.
	/// </summary>
	public class ADXIESendMessageEventArgs : EventArgs
	{
		private readonly int message;
		private readonly IntPtr wParam;
		private readonly IntPtr lParam;

		public ADXIESendMessageEventArgs(int message, IntPtr wParam, IntPtr lParam)
		{
			this.message = message;
			this.wParam = wParam;
			this.lParam = lParam;
		}

		public int Message { get { return this.message; } }
		public IntPtr WParam { get { return this.wParam; } }
		public IntPtr LParam { get { return this.lParam; } }
	}

	/// <summary>
	/// A finished navigation of the browser or of one of its frames.
	/// </summary>
	public class ADXIENavigateComplete2EventArgs : EventArgs
	{
		private readonly object pDisp;
		private readonly string url;

		public ADXIENavigateComplete2EventArgs(object pDisp, string url)
		{
			this.pDisp = pDisp;
			this.url = url;
		}

		public object PDisp { get { return this.pDisp; } }
		public string Url { get { return this.url; } }
	}

	/// <summary>
	/// An exception that an add-on's handler threw inside the framework.
	/// </summary>
	public class ADXIEErrorEventArgs : EventArgs
	{
		private readonly object sender;
		private readonly Exception exception;
		private bool handled;

		public ADXIEErrorEventArgs(object sender, Exception exception)
		{
			this.sender = sender;
			this.exception = exception;
		}

		public object Sender { get { return this.sender; } }
		public Exception Exception { get { return this.exception; } }

		/// <summary>
		/// Set by a handler that has dealt with the error, so that the framework shows nothing.
		/// </summary>
		public bool Handled
		{
			get { return this.handled; }
			set { this.handled = value; }
		}
	}

	/// <summary>
	/// A click on a menu item: the HTML element under the mouse and the page's text selection.
	/// </summary>
	public class ADXIEMenuItemClickEventArgs : EventArgs
	{
		private readonly object htmlElement;
		private readonly object selection;

		public ADXIEMenuItemClickEventArgs(object htmlElement, object selection)
		{
			this.htmlElement = htmlElement;
			this.selection = selection;
		}

		public object HTMLElement { get { return this.htmlElement; } }
		public object Selection { get { return this.selection; } }
	}

	/// <summary>
	/// The event arguments of a DOM event that the handler may cancel.
	/// </summary>
	public class OBDELIXCancelEventArgs : CancelEventArgs
	{
		public OBDELIXCancelEventArgs()
		{
		}

		public OBDELIXCancelEventArgs(bool cancel) : base(cancel)
		{
		}
	}

	/// <summary>
	/// A navigation about to start in the browser or one of its frames; Cancel stops it.
	/// </summary>
	public class ADXIEBeforeNavigate2EventArgs : EventArgs
	{
		private readonly object pDisp;
		private readonly string url;
		private readonly int flags;
		private readonly string targetFrameName;
		private readonly object postData;
		private readonly string headers;
		private bool cancel;

		public ADXIEBeforeNavigate2EventArgs(object pDisp, string url, int flags, string targetFrameName, object postData, string headers, bool cancel)
		{
			this.pDisp = pDisp;
			this.url = url;
			this.flags = flags;
			this.targetFrameName = targetFrameName;
			this.postData = postData;
			this.headers = headers;
			this.cancel = cancel;
		}

		public object PDisp { get { return this.pDisp; } }
		public string Url { get { return this.url; } }
		public int Flags { get { return this.flags; } }
		public string TargetFrameName { get { return this.targetFrameName; } }
		public object PostData { get { return this.postData; } }
		public string Headers { get { return this.headers; } }

		public bool Cancel
		{
			get { return this.cancel; }
			set { this.cancel = value; }
		}
	}

	/// <summary>
	/// A new window the browser is about to open: the handler may give it another browser object
	/// (PDisp) or cancel it.
	/// </summary>
	public class ADXIENewWindow2EventArgs : EventArgs
	{
		private object pDisp;
		private bool cancel;

		public ADXIENewWindow2EventArgs(object pDisp, bool cancel)
		{
			this.pDisp = pDisp;
			this.cancel = cancel;
		}

		public object PDisp
		{
			get { return this.pDisp; }
			set { this.pDisp = value; }
		}

		public bool Cancel
		{
			get { return this.cancel; }
			set { this.cancel = value; }
		}
	}

	public class ADXIENewWindow3EventArgs : ADXIENewWindow2EventArgs
	{
		private readonly ADXIENWMF flags;
		private readonly string urlContext;
		private readonly string url;

		public ADXIENewWindow3EventArgs(object pDisp, bool cancel, ADXIENWMF flags, string urlContext, string url) : base(pDisp, cancel)
		{
			this.flags = flags;
			this.urlContext = urlContext;
			this.url = url;
		}

		public ADXIENWMF Flags { get { return this.flags; } }
		public string UrlContext { get { return this.urlContext; } }
		public string Url { get { return this.url; } }
	}

	/// <summary>
	/// A script closes the browser window; Cancel keeps it open.
	/// </summary>
	public class ADXIEWindowClosingEventArgs : EventArgs
	{
		private readonly bool isChildWindow;
		private bool cancel;

		public ADXIEWindowClosingEventArgs(bool isChildWindow, bool cancel)
		{
			this.isChildWindow = isChildWindow;
			this.cancel = cancel;
		}

		public bool IsChildWindow { get { return this.isChildWindow; } }

		public bool Cancel
		{
			get { return this.cancel; }
			set { this.cancel = value; }
		}
	}
}
