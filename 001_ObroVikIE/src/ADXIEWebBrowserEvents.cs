using System;
using System.Runtime.InteropServices;

namespace ObroVik.IE
{
	#region DWebBrowserEvents2 delegates (one per browser event; the sink helpers call them)
	public delegate void ADXIEBeforeNavigate2EventHandler_Internal(Object obj1, ref Object objRef1, ref Object objRef2, ref Object objRef3, ref Object objRef4, ref Object objRef5, ref Boolean flagRef1);
	public delegate void ADXIEClientToHostWindowEventHandler_Internal(ref Int32 numRef1, ref Int32 numRef2);
	public delegate void ADXIECommandStateChangeEventHandler_Internal(Int32 num1, Boolean flag1);
	public delegate void ADXIEDocumentCompleteEventHandler_Internal(Object obj1, ref Object objRef1);
	public delegate void ADXIEDownloadBeginEventHandler_Internal();
	public delegate void ADXIEDownloadCompleteEventHandler_Internal();
	public delegate void ADXIEFileDownloadEventHandler_Internal(Boolean bActiveDocument, ref Boolean flagRef1);
	public delegate void ADXIENavigateComplete2EventHandler_Internal(Object obj1, ref Object objRef1);
	public delegate void ADXIENavigateErrorEventHandler_Internal(Object obj1, ref Object objRef1, ref Object objRef2, ref Object objRef3, ref Boolean flagRef1);
	public delegate void ADXIENewWindow2EventHandler_Internal(ref Object objRef1, ref Boolean flagRef1);
	public delegate void ADXIENewWindow3EventHandler_Internal(ref Object objRef1, ref Boolean flagRef1, UInt32 num1, String text1, String text2);
	public delegate void ADXIEOnFullScreenEventHandler_Internal(Boolean flag1);
	public delegate void ADXIEOnMenuBarEventHandler_Internal(Boolean flag1);
	public delegate void ADXIEOnQuitEventHandler_Internal();
	public delegate void ADXIEOnStatusBarEventHandler_Internal(Boolean flag1);
	public delegate void ADXIEOnTheaterModeEventHandler_Internal(Boolean flag1);
	public delegate void ADXIEOnToolBarEventHandler_Internal(Boolean flag1);
	public delegate void ADXIEOnVisibleEventHandler_Internal(Boolean flag1);
	public delegate void ADXIEPrintTemplateInstantiationEventHandler_Internal(Object obj1);
	public delegate void ADXIEPrintTemplateTeardownEventHandler_Internal(Object obj1);
	public delegate void ADXIEPrivacyImpactedStateChangeEventHandler_Internal(Boolean flag1);
	public delegate void ADXIEProgressChangeEventHandler_Internal(Int32 num1, Int32 num2);
	public delegate void ADXIEPropertyChangeEventHandler_Internal(String text1);
	public delegate void ADXIESetSecureLockIconEventHandler_Internal(Int32 num1);
	public delegate void ADXIEStatusTextChangeEventHandler_Internal(String text1);
	public delegate void ADXIETitleChangeEventHandler_Internal(String text1);
	public delegate void ADXIEUpdatePageStatusEventHandler_Internal(Object obj1, ref Object objRef1, ref Object objRef2);
	public delegate void ADXIEWindowClosingEventHandler_Internal(Boolean flag1, ref Boolean flagRef1);
	public delegate void ADXIEWindowSetHeightEventHandler_Internal(Int32 num1);
	public delegate void ADXIEWindowSetLeftEventHandler_Internal(Int32 num1);
	public delegate void ADXIEWindowSetResizableEventHandler_Internal(Boolean flag1);
	public delegate void ADXIEWindowSetTopEventHandler_Internal(Int32 num1);
	public delegate void ADXIEWindowSetWidthEventHandler_Internal(Int32 num1);
	public delegate void ADXIESetPhishingFilterStatusEventHandler_Internal(Int32 phishingFilterStatus);
	public delegate void ADXIEWindowStateChangedEventHandler_Internal(UInt32 dwWindowStateFlags, UInt32 dwValidFlagsMask);
	#endregion

	#region DWebBrowserEvents delegates (the frame and window events of the old interface)
	public delegate void ADXIEFrameBeforeNavigateEventHandler_Internal(string URL, int Flags, string TargetFrameName, ref object PostData, string Headers, ref bool Cancel);
	public delegate void ADXIEFrameNavigateCompleteEventHandler_Internal(string URL);
	public delegate void ADXIEFrameNewWindowEventHandler_Internal(string URL, int Flags, string TargetFrameName, ref object PostData, string Headers, ref bool Processed);
	public delegate void ADXIEWindowMoveEventHandler_Internal();
	public delegate void ADXIEWindowResizeEventHandler_Internal();
	public delegate void ADXIEWindowActivateEventHandler_Internal();
	#endregion

	/// <summary>
	/// The browser's DWebBrowserEvents2 dispatch interface, as the module's sink helper implements it.
	/// </summary>
	[ComImport, Guid("34A715A0-6587-11D0-924A-0020AFC7AC4D"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface ADXIEWebBrowserEvents
	{
		[DispId(250)]
		void BeforeNavigate2(Object obj1, ref Object objRef1, ref Object objRef2, ref Object objRef3, ref Object objRef4, ref Object objRef5, ref Boolean flagRef1);
		[DispId(268)]
		void ClientToHostWindow(ref Int32 numRef1, ref Int32 numRef2);
		[DispId(105)]
		void CommandStateChange(Int32 num1, Boolean flag1);
		[DispId(259)]
		void DocumentComplete(Object obj1, ref Object objRef1);
		[DispId(106)]
		void DownloadBegin();
		[DispId(104)]
		void DownloadComplete();
		[DispId(270)]
		void FileDownload(Boolean bActiveDocument, ref Boolean flagRef1);
		[DispId(252)]
		void NavigateComplete2(Object obj1, ref Object objRef1);
		[DispId(271)]
		void NavigateError(Object obj1, ref Object objRef1, ref Object objRef2, ref Object objRef3, ref Boolean flagRef1);
		[DispId(251)]
		void NewWindow2(ref Object objRef1, ref Boolean flagRef1);
		[DispId(273)]
		void NewWindow3(ref Object objRef1, ref Boolean flagRef1, UInt32 num1, String text1, String text2);
		[DispId(258)]
		void OnFullScreen(Boolean flag1);
		[DispId(256)]
		void OnMenuBar(Boolean flag1);
		[DispId(253)]
		void OnQuit();
		[DispId(257)]
		void OnStatusBar(Boolean flag1);
		[DispId(260)]
		void OnTheaterMode(Boolean flag1);
		[DispId(255)]
		void OnToolBar(Boolean flag1);
		[DispId(254)]
		void OnVisible(Boolean flag1);
		[DispId(225)]
		void PrintTemplateInstantiation(Object obj1);
		[DispId(226)]
		void PrintTemplateTeardown(Object obj1);
		[DispId(272)]
		void PrivacyImpactedStateChange(Boolean flag1);
		[DispId(108)]
		void ProgressChange(Int32 num1, Int32 num2);
		[DispId(112)]
		void PropertyChange(String text1);
		[DispId(269)]
		void SetSecureLockIcon(Int32 num1);
		[DispId(102)]
		void StatusTextChange(String text1);
		[DispId(113)]
		void TitleChange(String text1);
		[DispId(227)]
		void UpdatePageStatus(Object obj1, ref Object objRef1, ref Object objRef2);
		[DispId(263)]
		void WindowClosing(Boolean flag1, ref Boolean flagRef1);
		[DispId(267)]
		void WindowSetHeight(Int32 num1);
		[DispId(264)]
		void WindowSetLeft(Int32 num1);
		[DispId(262)]
		void WindowSetResizable(Boolean flag1);
		[DispId(265)]
		void WindowSetTop(Int32 num1);
		[DispId(266)]
		void WindowSetWidth(Int32 num1);
		[DispId(282)]
		void SetPhishingFilterStatus(Int32 phishingFilterStatus);
		[DispId(283)]
		void WindowStateChanged(UInt32 dwWindowStateFlags, UInt32 dwValidFlagsMask);
	}

	/// <summary>
	/// The browser's older DWebBrowserEvents dispatch interface.
	/// </summary>
	[ComImport, Guid("EAB22AC2-30C1-11CF-A7EB-0000C05BAE0B"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface ADXIEWebBrowserEvents_base
	{
		[DispId(100)]
		void BeforeNavigate([In][MarshalAs(UnmanagedType.BStr)] string URL, int Flags, [MarshalAs(UnmanagedType.BStr)] string TargetFrameName, [MarshalAs(UnmanagedType.Struct)] ref object PostData, [MarshalAs(UnmanagedType.BStr)] string Headers, [In][Out] ref bool Cancel);
		[DispId(101)]
		void NavigateComplete([In][MarshalAs(UnmanagedType.BStr)] string URL);
		[DispId(102)]
		void StatusTextChange([In][MarshalAs(UnmanagedType.BStr)] string Text);
		[DispId(108)]
		void ProgressChange([In] int Progress, [In] int ProgressMax);
		[DispId(104)]
		void DownloadComplete();
		[DispId(105)]
		void CommandStateChange([In] int Command, [In] bool Enable);
		[DispId(106)]
		void DownloadBegin();
		[DispId(107)]
		void NewWindow([In][MarshalAs(UnmanagedType.BStr)] string URL, [In] int Flags, [In][MarshalAs(UnmanagedType.BStr)] string TargetFrameName, [In][MarshalAs(UnmanagedType.Struct)] ref object PostData, [In][MarshalAs(UnmanagedType.BStr)] string Headers, [In][Out] ref bool Processed);
		[DispId(113)]
		void TitleChange([In][MarshalAs(UnmanagedType.BStr)] string Text);
		[DispId(200)]
		void FrameBeforeNavigate([In][MarshalAs(UnmanagedType.BStr)] string URL, int Flags, [MarshalAs(UnmanagedType.BStr)] string TargetFrameName, [MarshalAs(UnmanagedType.Struct)] ref object PostData, [MarshalAs(UnmanagedType.BStr)] string Headers, [In][Out] ref bool Cancel);
		[DispId(201)]
		void FrameNavigateComplete([In][MarshalAs(UnmanagedType.BStr)] string URL);
		[DispId(204)]
		void FrameNewWindow([In][MarshalAs(UnmanagedType.BStr)] string URL, [In] int Flags, [In][MarshalAs(UnmanagedType.BStr)] string TargetFrameName, [In][MarshalAs(UnmanagedType.Struct)] ref object PostData, [In][MarshalAs(UnmanagedType.BStr)] string Headers, [In][Out] ref bool Processed);
		[DispId(103)]
		void Quit([In][Out] ref bool Cancel);
		[DispId(109)]
		void WindowMove();
		[DispId(110)]
		void WindowResize();
		[DispId(111)]
		void WindowActivate();
		[DispId(112)]
		void PropertyChange([In][MarshalAs(UnmanagedType.BStr)] string Property);
	}

	/// <summary>
	/// The browser events as .NET events. Each subscription advises one sink helper on the browser.
	/// </summary>
	[ComVisible(false)]
	public interface ADXIEWebBrowserEvents_Event
	{
		event ADXIEBeforeNavigate2EventHandler_Internal BeforeNavigate2;
		event ADXIEClientToHostWindowEventHandler_Internal ClientToHostWindow;
		event ADXIECommandStateChangeEventHandler_Internal CommandStateChange;
		event ADXIEDocumentCompleteEventHandler_Internal DocumentComplete;
		event ADXIEDownloadBeginEventHandler_Internal DownloadBegin;
		event ADXIEDownloadCompleteEventHandler_Internal DownloadComplete;
		event ADXIEFileDownloadEventHandler_Internal FileDownload;
		event ADXIENavigateComplete2EventHandler_Internal NavigateComplete2;
		event ADXIENavigateErrorEventHandler_Internal NavigateError;
		event ADXIENewWindow2EventHandler_Internal NewWindow2;
		event ADXIENewWindow3EventHandler_Internal NewWindow3;
		event ADXIEOnFullScreenEventHandler_Internal OnFullScreen;
		event ADXIEOnMenuBarEventHandler_Internal OnMenuBar;
		event ADXIEOnQuitEventHandler_Internal OnQuit;
		event ADXIEOnStatusBarEventHandler_Internal OnStatusBar;
		event ADXIEOnTheaterModeEventHandler_Internal OnTheaterMode;
		event ADXIEOnToolBarEventHandler_Internal OnToolBar;
		event ADXIEOnVisibleEventHandler_Internal OnVisible;
		event ADXIEPrintTemplateInstantiationEventHandler_Internal PrintTemplateInstantiation;
		event ADXIEPrintTemplateTeardownEventHandler_Internal PrintTemplateTeardown;
		event ADXIEPrivacyImpactedStateChangeEventHandler_Internal PrivacyImpactedStateChange;
		event ADXIEProgressChangeEventHandler_Internal ProgressChange;
		event ADXIEPropertyChangeEventHandler_Internal PropertyChange;
		event ADXIESetSecureLockIconEventHandler_Internal SetSecureLockIcon;
		event ADXIEStatusTextChangeEventHandler_Internal StatusTextChange;
		event ADXIETitleChangeEventHandler_Internal TitleChange;
		event ADXIEUpdatePageStatusEventHandler_Internal UpdatePageStatus;
		event ADXIEWindowClosingEventHandler_Internal WindowClosing;
		event ADXIEWindowSetHeightEventHandler_Internal WindowSetHeight;
		event ADXIEWindowSetLeftEventHandler_Internal WindowSetLeft;
	}
}
