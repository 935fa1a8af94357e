using System;
using System.Runtime.InteropServices;

namespace ObroVik.IE
{
	/// <summary>
	/// What one module offers other modules and the framework's helpers, in this process or, through
	/// the module's IPC channel, from another browser process.
	/// </summary>
	public interface IRemoteModule
	{
		void NavigateToURL(string url, string targetFrameName, byte[] postData, string headers);
		int GetTabID();
		int GetIEVersion();
		IntPtr GetMainWindowHandle();
		object GetMenuHelper();
		void SetStatusText(string text);
		void DoError(object sender, Exception e);
		IntPtr IEServerHandle { get; }
		bool Is32BitsProcess { get; }
		bool IsThemed { get; }
		bool IsActive { get; }
		int ListOrder { get; }
		void RegisterModule(IRemoteModule module, int listOrder);
		void UnregisterModule(int listOrder);
	}

	/// <summary>
	/// Hands out the module's services by tagADXIEServices id.
	/// </summary>
	public interface IRemoteModule2
	{
		object GetService(int serviceId);
	}

	/// <summary>
	/// Sets one value of an item that another process changed.
	/// </summary>
	public interface IRemoteHelper
	{
		void SetItemValue(int index, int valueId, bool value, bool raiseEvents);
	}

	/// <summary>
	/// The COM IServiceProvider: QueryService returns the HRESULT.
	/// </summary>
	[ComImport, Guid("6D5140C1-7436-11CE-8034-00AA006009FA"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IServiceProviderCOM
	{
		[PreserveSig]
		int QueryService(ref Guid guidService, ref Guid riid, [MarshalAs(UnmanagedType.IUnknown)] out object ppvObject);
	}

	[ComImport, Guid("00000114-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IOleWindow
	{
		void GetWindow(out IntPtr phwnd);
		void ContextSensitiveHelp([MarshalAs(UnmanagedType.Bool)] bool fEnterMode);
	}

	[StructLayout(LayoutKind.Sequential)]
	public struct OLECMD
	{
		public uint cmdID;
		public uint cmdf;
	}

	/// <summary>
	/// The browser calls it for the add-on's toolbar buttons and menu items.
	/// </summary>
	[ComImport, Guid("B722BCCB-4E68-101B-A2BC-00AA00404770"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IOleCommandTarget
	{
		[PreserveSig]
		int QueryStatus(ref Guid pguidCmdGroup, uint cCmds, [In, Out, MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)] OLECMD[] prgCmds, IntPtr pCmdText);

		[PreserveSig]
		int Exec(ref Guid pguidCmdGroup, uint nCmdID, uint nCmdexecopt, ref object pvaIn, ref object pvaOut);
	}

	/// <summary>
	/// The request and response headers of a download, as the module's native protocol stub calls them.
	/// </summary>
	[ComImport, Guid("57B6C80A-34C2-4602-BC26-66A02FC57153"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IHttpNegotiate3
	{
		[PreserveSig]
		int BeginningTransaction([MarshalAs(UnmanagedType.LPWStr)] string szURL, IntPtr szHeaders, uint dwReserved, ref IntPtr pszAdditionalHeaders);

		[PreserveSig]
		int OnResponse(uint dwResponseCode, IntPtr szResponseHeaders, [MarshalAs(UnmanagedType.LPWStr)] string szRequestHeaders, ref IntPtr pszAdditionalRequestHeaders);

		[PreserveSig]
		int GetRootSecurityId(IntPtr pbSecurityId, ref uint pcbSecurityId, IntPtr dwReserved);

		[PreserveSig]
		int GetSerializedClientCertContext(ref IntPtr ppbCert, ref uint pcbCert);
	}

	[ComImport, Guid("2AD1EDAF-D83D-48B5-9ADF-03DBE19F53BD"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IAuthenticateEx
	{
		[PreserveSig]
		int Authenticate(ref IntPtr phwnd, ref IntPtr pszUsername, ref IntPtr pszPassword);

		[PreserveSig]
		int AuthenticateEx(ref IntPtr phwnd, ref IntPtr pszUsername, ref IntPtr pszPassword, IntPtr pauthinfo);
	}

	/// <summary>
	/// The protocol handler calls of a download, with the pointer layouts of the module's native stub.
	/// </summary>
	[ComImport, Guid("79EAC9E4-BAF9-11CE-8C82-00AA004BA90B"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IInternetProtocol
	{
		[PreserveSig]
		int Start([MarshalAs(UnmanagedType.LPWStr)] string szUrl, IntPtr protocolSink, IntPtr pHttpNegotiate, uint grfPI, IntPtr protocol);

		[PreserveSig]
		int Continue(IntPtr protocolData);

		[PreserveSig]
		int Abort(int hrReason, uint dwOptions);

		[PreserveSig]
		int Terminate(uint dwOptions);

		[PreserveSig]
		int Suspend();

		[PreserveSig]
		int Resume();

		[PreserveSig]
		int Read(IntPtr buffer, uint bufferSize, IntPtr pData);

		[PreserveSig]
		int Seek(long moveAmount, uint dwOrigin, IntPtr newPosition);

		[PreserveSig]
		int LockRequest(uint dwOptions);

		[PreserveSig]
		int UnlockRequest();
	}

	[ComImport, Guid("79EAC9E5-BAF9-11CE-8C82-00AA004BA90B"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IInternetProtocolSink
	{
		[PreserveSig]
		int Switch(IntPtr protocolData);

		[PreserveSig]
		int ReportProgress(uint ulStatusCode, IntPtr pRPData);

		[PreserveSig]
		int ReportData(uint grfBSCF, uint ulProgress, uint ulProgressMax);

		[PreserveSig]
		int ReportResult(int hrResult, uint dwError, IntPtr szResult);
	}

	/// <summary>
	/// The hosting of a page's user interface that the browser asks its UI handler about.
	/// </summary>
	[ComImport, Guid("BD3F23C0-D43E-11CF-893B-00AA00BDCE1A"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IDocHostUIHandler
	{
		[PreserveSig]
		int ShowContextMenu(uint dwID, ref POINT ppt, [MarshalAs(UnmanagedType.IUnknown)] object pcmdtReserved, [MarshalAs(UnmanagedType.IDispatch)] object pdispReserved);
		[PreserveSig]
		int GetHostInfo(IntPtr pInfo);
		[PreserveSig]
		int ShowUI(uint dwID, [MarshalAs(UnmanagedType.IUnknown)] object pActiveObject, [MarshalAs(UnmanagedType.IUnknown)] object pCommandTarget, [MarshalAs(UnmanagedType.IUnknown)] object pFrame, [MarshalAs(UnmanagedType.IUnknown)] object pDoc);
		[PreserveSig]
		int HideUI();
		[PreserveSig]
		int UpdateUI();
		[PreserveSig]
		int EnableModeless([MarshalAs(UnmanagedType.Bool)] bool fEnable);
		[PreserveSig]
		int OnDocWindowActivate([MarshalAs(UnmanagedType.Bool)] bool fActivate);
		[PreserveSig]
		int OnFrameWindowActivate([MarshalAs(UnmanagedType.Bool)] bool fActivate);
		[PreserveSig]
		int ResizeBorder(ref Win32.RECT prcBorder, [MarshalAs(UnmanagedType.IUnknown)] object pUIWindow, [MarshalAs(UnmanagedType.Bool)] bool fFrameWindow);
		[PreserveSig]
		int TranslateAccelerator(IntPtr lpMsg, ref Guid pguidCmdGroup, uint nCmdID);
		[PreserveSig]
		int GetOptionKeyPath([MarshalAs(UnmanagedType.LPWStr)] out string pchKey, uint dw);
		[PreserveSig]
		int GetDropTarget([MarshalAs(UnmanagedType.IUnknown)] object pDropTarget, [MarshalAs(UnmanagedType.IUnknown)] out object ppDropTarget);
		[PreserveSig]
		int GetExternal([MarshalAs(UnmanagedType.IDispatch)] out object ppDispatch);
		[PreserveSig]
		int TranslateUrl(uint dwTranslate, [MarshalAs(UnmanagedType.LPWStr)] string pchURLIn, IntPtr ppchURLOut);
		[PreserveSig]
		int FilterDataObject([MarshalAs(UnmanagedType.IUnknown)] object pDO, [MarshalAs(UnmanagedType.IUnknown)] out object ppDORet);
	}

	/// <summary>
	/// The progress of a download that the module itself binds to.
	/// </summary>
	[ComImport, Guid("79EAC9C1-BAF9-11CE-8C82-00AA004BA90B"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IBindStatusCallback
	{
		[PreserveSig]
		int OnStartBinding(uint dwReserved, IntPtr pib);
		[PreserveSig]
		int GetPriority(out int pnPriority);
		[PreserveSig]
		int OnLowResource(uint reserved);
		[PreserveSig]
		int OnProgress(uint ulProgress, uint ulProgressMax, uint ulStatusCode, [MarshalAs(UnmanagedType.LPWStr)] string szStatusText);
		[PreserveSig]
		int OnStopBinding(int hresult, [MarshalAs(UnmanagedType.LPWStr)] string szError);
		[PreserveSig]
		int GetBindInfo(out uint grfBINDF, IntPtr pbindinfo);
		[PreserveSig]
		int OnDataAvailable(uint grfBSCF, uint dwSize, IntPtr pformatetc, IntPtr pstgmed);
		[PreserveSig]
		int OnObjectAvailable(ref Guid riid, [MarshalAs(UnmanagedType.IUnknown)] object punk);
	}
}
