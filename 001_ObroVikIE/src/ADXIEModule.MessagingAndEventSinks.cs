/*
 * Turns window messages and browser COM events into calls on the owning module. The nested
 * InternalMessaging window handles key-down, WM_COPYDATA and a set of private message ids above
 * WM_USER, mapping each id to one module method. It re-posts four WM_COPYDATA kinds to itself as
 * ordinary messages that carry a newly allocated copy of the sent string. Two sink classes
 * implement the older and newer browser event interfaces, and each event method calls its matching
 * public delegate field when one is set and does nothing otherwise. The delegate and cookie fields
 * are public and are set outside these classes.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Configuration.Assemblies;
using Microsoft.Win32;
using System.Runtime.InteropServices;
using System.Runtime.Serialization.Formatters.Binary;
using System.Reflection;
using System.Windows.Forms;
using ObroVik.Projects.Common;

namespace ObroVik.IE
{
	/// <summary>
	///  ADXIEModule  class.<br> 
	/// Represents the Add-in Express IE Module component.
	/// </summary>
	/// <remarks>
	/// <para align="justify">Using the <b>ADXIEModule</b> component you create	an Internet Explorer component, which contains buttons, menus and controls that manipulates IE environment.</para> 
	/// 
	/// <para align="justify">Make sure to set the visual style to your ADXIEModule component. Right-click your 
	/// ADXIEModule component in the IDE and click <b>Properties</b> in the context menu. 
	///	In the IDE Properties window locate the <b>VisualStyle</b> property. Set this property 
	/// to any option other than <b>None</b>. 
	/// The menus can have pictures in their items.  You should have images in .bmp or .gif formats, 
	/// and use the <b>AddImage</b> method of the <b>ADXIEModule</b> object 
	/// or set the <b>Image</b> property of the <b>ADXIEButtonItem</b> item using the <b>DesignTime</b> property of the <b>ADXIEModule</b> object.</para> 
	/// 
	/// <para align="justify">You must be familiar with the object models of the product, making the behavior of 
	/// your components consistent with the product for user convenience.</para> 
	/// 
	/// <para align="justify">To process an event a component supports, you add an event handler to a component module.</para> 
	/// 
	/// <para><b>  See Also: </b></para>
	/// <para align="justify">	<see cref="IEFrame X3"> IEFrame </see>, <see cref="ADXIEModule Members">  ADXIEModule  members</see> </para> 
	/// </remarks>
	public partial class ADXIEModule : Component, IRemoteModule2, IObjectWithSite, ADXIEWebBrowserEvents_Event
	, IWin32Window, IBindStatusCallback, IHttpNegotiate3, IAuthenticateEx, IInternetProtocol, IInternetProtocolSink
	, IOleCommandTarget, IDocHostUIHandler, IApplicationContext
	{
		#region InternalMessaging
		internal partial class InternalMessaging : NativeWindow, IDisposable
		{
			#region WndProc
			/// <summary>
			/// Every branch runs inside a try whose empty catch swallows any exception thrown by a
			/// module call, and the finally always passes the message to base.WndProc. So each
			/// message, handled or not, still gets default processing even when a handler fails.
			/// </summary>
			protected override void WndProc(ref Message m)
			{
				try
				{
					// 256 is WM_KEYDOWN, and its WParam carries the virtual-key code. Casting the
					// IntPtr through long and then to int truncates to 32 bits instead of throwing
					// the way IntPtr.ToInt32 can in a 64-bit process when the value is out of int
					// range.
					if (m.Msg == 256)
					{
						module.DoShortcutAction((int)(long)m.WParam);
					}
					else if (m.Msg == (int)Win32.WindowsMessages.WM_COPYDATA)
					{
						// The COPYDATASTRUCT and the buffer it points to belong to the sender and
						// are only valid during this call. The text is therefore read out before
						// anything else is done with it.
						Win32.COPYDATASTRUCT cds = (Win32.COPYDATASTRUCT)Marshal.PtrToStructure(m.LParam, typeof(Win32.COPYDATASTRUCT));
						// Four dwData values are handled the same way: the text is copied into a
						// new global allocation and posted back to this window with dwData as the
						// message id. The copy's pointer goes in WParam and the WM_COPYDATA WParam
						// goes in LParam. The posted message later lands in the private switch
						// below under the same id, so the sender's SendMessage can return before
						// that work runs.
						if (cds.dwData == new IntPtr(11790))
						{
							int checkedResult = (int)(long)m.WParam;
							string s = Marshal.PtrToStringAuto(cds.lpData);
							IntPtr toBePosted = Marshal.StringToHGlobalAuto(s);
							Win32.PostMessage(this.Handle, 11790, toBePosted, new IntPtr(checkedResult));
						}
						else if (cds.dwData == new IntPtr(11789))
						{
							int checkedResult = (int)(long)m.WParam;
							string s = Marshal.PtrToStringAuto(cds.lpData);
							IntPtr toBePosted = Marshal.StringToHGlobalAuto(s);
							Win32.PostMessage(this.Handle, 11789, toBePosted, new IntPtr(checkedResult));
						}
						else if (cds.dwData == new IntPtr(11783))
						{
							int checkedResult = (int)(long)m.WParam;
							string s = Marshal.PtrToStringAuto(cds.lpData);
							IntPtr toBePosted = Marshal.StringToHGlobalAuto(s);
							Win32.PostMessage(this.Handle, 11783, toBePosted, new IntPtr(checkedResult));
						}
						else if (cds.dwData == new IntPtr(11827))
						{
							int checkedResult = (int)(long)m.WParam;
							string s = Marshal.PtrToStringAuto(cds.lpData);
							IntPtr toBePosted = Marshal.StringToHGlobalAuto(s);
							Win32.PostMessage(this.Handle, 11827, toBePosted, new IntPtr(checkedResult));
						}
					}
					else if (m.Msg > (int)Win32.WindowsMessages.WM_USER)
					{
						// The lock is held for the whole switch, so any other code that locks this
						// same InternalMessaging instance waits until the current dispatch
						// finishes.
						lock (this)
						{
							switch (m.Msg)
							{
								case 11841:
									// The tab, window and navigate notifications pass WParam and
									// LParam through ToInt32, so the values must fit in 32 bits.
									this.module.DoCheckNewTabEvent(m.WParam.ToInt32(), m.LParam.ToInt32());
									break;
								case 11844:
									this.module.DoCheckNewWindowEvent((uint)m.WParam.ToInt32(), m.LParam.ToInt32());
									break;
								case 11845:
									this.module.DoNavigateEvent((uint)m.WParam.ToInt32(), m.LParam.ToInt32());
									break;
								case 11782:
									this.module.DoLoadBars();
									break;
								case 11839:
									this.module.DoOnTabDockChanged(m.WParam);
									break;
								case 11803:
									this.module.DoCommand((int)(long)m.WParam);
									break;
								case 11831:
									this.module.DoModuleCommand((int)(long)m.WParam, (int)(long)m.LParam);
									break;
								case 11804:
									this.module.DoDropMenu((int)(long)m.WParam, (int)(long)m.LParam);
									break;
								case 11815:
									this.module.DoCommandMenuItemClick((int)(long)m.WParam, (int)(long)m.LParam);
									break;
								case 11820:
									this.module.DoContextMenuItemClick((int)(long)m.WParam, (int)(long)m.LParam);
									break;
								case 11825:
									// Shortcut keys are not processed while the module's main menu
									// or a context menu is active, and the message then gets only
									// default processing.
									if (this.module.IsMainMenuActive() || this.module.IsContextMenuActive())
										break;
									bool cancelDefault = false;
									// The final flag is true only when HandleShortcuts is set and
									// HandleDocUICommands is not. The cancelDefault value that
									// ProcessKeys may set is not used afterwards.
									Globals.ProcessKeys(this.module, this.module.NativeWindowHandle, this.module.Shortcuts, this.module.GetContainer(), this.module.SendAsyncDelegate, 0, m.WParam, m.LParam, !this.module.HandleDocUICommands && this.module.HandleShortcuts, ref cancelDefault);
									break;
								case 11837:
									this.module.DoWindowActivated();
									break;
								case 11838:
									this.module.DoWindowDeactivated();
									break;
								case 11790:
									// Tab-change requests are acted on only when IEVersion is 7 or
									// lower; newer versions skip the whole block.
									if (this.module.IEVersion > 7)
										break;
									// Each of the four request kinds has its own counter. An
									// LParam of 1 resets that counter and passes 1. Any other
									// value passes 0 until the counter exceeds qtMaxIterations,
									// then passes -1 once and resets. With a limit of 3, the first
									// three non-1 messages pass 0, the fourth passes -1, and the
									// fifth starts again at 0.
									prevTabIterations++;
									int enableBeforeNavigate = (int)(long)m.LParam;
									if (enableBeforeNavigate == 1)
									{
										prevTabIterations = 0;
										// WParam here is the pointer to the text copy posted from
										// the WM_COPYDATA branch above, and it is handed on to
										// DoResetTabChangeRequest.
										this.module.DoResetTabChangeRequest((uint)m.Msg, m.WParam, enableBeforeNavigate);
									}
									else
									{
										if (prevTabIterations > qtMaxIterations)
										{
											prevTabIterations = 0;
											this.module.DoResetTabChangeRequest((uint)m.Msg, m.WParam, -1);
										}
										else
										{
											this.module.DoResetTabChangeRequest((uint)m.Msg, m.WParam, 0);
										}
									}

									break;
								case 11789:
									if (this.module.IEVersion > 7)
										break;
									// Same counting rule as the previous case, but kept on
									// nextTabIterations, so a run of one request kind does not
									// affect the others.
									nextTabIterations++;
									int enableBeforeNavigate2 = (int)(long)m.LParam;
									if (enableBeforeNavigate2 == 1)
									{
										nextTabIterations = 0;
										this.module.DoResetTabChangeRequest((uint)m.Msg, m.WParam, enableBeforeNavigate2);
									}
									else
									{
										if (nextTabIterations > qtMaxIterations)
										{
											nextTabIterations = 0;
											this.module.DoResetTabChangeRequest((uint)m.Msg, m.WParam, -1);
										}
										else
										{
											this.module.DoResetTabChangeRequest((uint)m.Msg, m.WParam, 0);
										}
									}

									break;
								case 11783:
									if (this.module.IEVersion > 7)
										break;
									// Same counting rule, tracked on activateTabIterations.
									activateTabIterations++;
									int enableBeforeNavigate3 = (int)(long)m.LParam;
									if (enableBeforeNavigate3 == 1)
									{
										activateTabIterations = 0;
										this.module.DoResetTabChangeRequest((uint)m.Msg, m.WParam, enableBeforeNavigate3);
									}
									else
									{
										if (activateTabIterations > qtMaxIterations)
										{
											activateTabIterations = 0;
											this.module.DoResetTabChangeRequest((uint)m.Msg, m.WParam, -1);
										}
										else
										{
											this.module.DoResetTabChangeRequest((uint)m.Msg, m.WParam, 0);
										}
									}
									break;
								case 11827:
									if (this.module.IEVersion > 7)
										break;
									// Same counting rule, tracked on closeTabIterations.
									closeTabIterations++;
									int enableBeforeNavigate4 = (int)(long)m.LParam;
									if (enableBeforeNavigate4 == 1)
									{
										closeTabIterations = 0;
										this.module.DoResetTabChangeRequest((uint)m.Msg, m.WParam, enableBeforeNavigate4);
									}
									else
									{
										if (closeTabIterations > qtMaxIterations)
										{
											closeTabIterations = 0;
											this.module.DoResetTabChangeRequest((uint)m.Msg, m.WParam, -1);
										}
										else
										{
											this.module.DoResetTabChangeRequest((uint)m.Msg, m.WParam, 0);
										}
									}
									break;
								case 11786:
									// Once qtIterations exceeds qtMaxIterations, further 11786
									// messages are dropped until an 11791 message resets the
									// counter to zero. Otherwise both message parameters are
									// stored on tmTicker before it is enabled, so the timer sees
									// this message's values.
									qtIterations++;
									if (qtIterations > qtMaxIterations)
										break;
									tmTicker.lpData1 = m.WParam;
									tmTicker.lpData2 = m.LParam;
									tmTicker.Enabled = true;
									break;
								case 11791:
									qtIterations = 0;
									break;
								case 18213: // moved out
								case 18217: // moved in
									// For version 7 only the 18213 and 18217 ids trigger
									// DoTabMoved. Versions 8 and above use 11842 and 11843
									// instead, so a tab move is reported by one pair of ids only.
									if (this.module.IEVersion == 7)
									{
										this.module.DoTabMoved(m.WParam, m.LParam);
									}

									break;
								case 11842: // DISPID_ONTABDROPPED
								case 11843: // DISPID_ONTABDETACHED
									if (this.module.IEVersion < 8)
										break;
									this.module.DoTabMoved(m.WParam, m.LParam);
									break;
								case 18212: // activated
									this.module.DoTabActivated();
									break;
								case 18209: // created
									this.module.DoTabCreated();
									break;
								case 11793: // DISPID_ONTABCHANGE
									this.module.DoTabChange((uint)m.WParam.ToInt32());
									break;
								case 11794: // DISPID_NEWFIRSTTAB
									this.module.DoTabFirst();
									break;
								case 11795: // DISPID_NEWLASTTAB
									this.module.DoTabLast();
									break;
								case 11796: // DISPID_ONMOUSEACTIVATE
									this.module.DoMouseActivate((int)(long)m.WParam, (int)(long)m.LParam);
									break;
								case 18210: // closed
									this.module.DoTabClosed();
									break;
								case 11832:
									this.module.DoReconnectHTMLEvents();
									break;
								case 11846:
									this.module.DoBrokerStarted();
									break;
								case 11847:
									// WParam points to a Unicode string in COM task memory. It is
									// freed in the finally even if reading it or
									// DoRaiseBrokerError throws, and the inner catch keeps such an
									// error inside this case. A zero WParam means there is nothing
									// to read or free.
									if (m.WParam != IntPtr.Zero)
									{
										try
										{
											String s = Marshal.PtrToStringUni(m.WParam);
											this.module.DoRaiseBrokerError(s);
										}
										catch (Exception)
										{
										}
										finally
										{
											Marshal.FreeCoTaskMem(m.WParam);
										}
									}
									break;
								case 11833:
									// The bar messages fetch the bars manager through
									// GetService(4096). When it is absent, the message gets only
									// default processing.
									ADXIEAdvancedBarsManager man = ((IRemoteModule2)this.module).GetService(4096) as ADXIEAdvancedBarsManager;
									if (man == null)
										break;
									int index = (int)(long)m.WParam;
									// WParam is an index into man.Bars, and values outside 0 to
									// Count-1 are ignored without raising an error.
									if (index >= 0 && index < man.Bars.Count)
									{
										ADXIEAdvancedBarItem itm = man.Bars[index];
										// lockRemoteChanges is raised while the layout from the
										// message is applied. The finally restores its earlier
										// value rather than clearing it, so an outer lock that was
										// already set stays in effect.
										bool lastRemoteState = itm.lockRemoteChanges;
										itm.lockRemoteChanges = true;
										try
										{
											// LParam holds the numeric ADXIEAdvancedBarLayout
											// value, truncated to 32 bits before the enum cast.
											itm.Layout = (ADXIEAdvancedBarLayout)(int)(long)m.LParam;
										}
										finally
										{
											itm.lockRemoteChanges = lastRemoteState;
										}
									}
									break;
								case 11834:
									ADXIEAdvancedBarsManager man2 = ((IRemoteModule2)this.module).GetService(4096) as ADXIEAdvancedBarsManager;
									if (man2 == null)
										break;
									int index2 = (int)(long)m.WParam;
									if (index2 >= 0 && index2 < man2.Bars.Count)
									{
										ADXIEAdvancedBarItem itm2 = man2.Bars[index2];
										bool lastRemoteState2 = itm2.lockRemoteChanges;
										itm2.lockRemoteChanges = true;
										try
										{
											// LParam packs the width in the high 16 bits and the
											// height in the low 16. For example, 0x00C80064 gives
											// mw = 200 and mh = 100. The shift acts on a signed
											// int, so a value with bit 31 set yields a negative
											// width.
											int mw = (int)(long)m.LParam >> 16;
											int mh = (int)(long)m.LParam & 0xFFFF;
											itm2.ActualSize = new System.Drawing.Size(mw, mh);
											// After the size is stored, the item's layout class,
											// if any, is asked to apply it, while the
											// remote-change flag is still raised.
											if (itm2.LayoutClass != null)
												itm2.LayoutClass.SetSize(itm2, false);
										}
										finally
										{
											itm2.lockRemoteChanges = lastRemoteState2;
										}
									}
									break;
								case 11835:
									ADXIEAdvancedBarsManager man3 = ((IRemoteModule2)this.module).GetService(4096) as ADXIEAdvancedBarsManager;
									if (man3 == null)
										break;
									// The message is forwarded unchanged and synchronously to
									// hwndTabWindow, but only when the bars manager exists.
									Win32.SendMessage(this.module.hwndTabWindow, 11835u, m.WParam, m.LParam);
									break;
								case 11840:
									ADXIEAdvancedBarsManager mf = ((IRemoteModule2)this.module).GetService(4096) as ADXIEAdvancedBarsManager;
									if (mf == null)
										break;
									int index3 = (int)(long)m.WParam;
									((IRemoteHelper)mf).SetItemValue(index3, 5, m.LParam.ToInt64() == 1, false);
									break;
								// These three ids are accepted on purpose and get nothing beyond
								// the base processing in the finally.
								case 11801:
								case 11826:
								case 11836:
									break;
								default:
									// Any other id above WM_USER is handed whole to the module.
									// Ids at or below WM_USER, other than key-down and
									// WM_COPYDATA, get only default processing.
									this.module.DoOnSendMessage(m);
									break;
							}
						}
					}
				}
				catch
				{
				}
				finally
				{
					base.WndProc(ref m);
				}
			}
			#endregion
		}
		#endregion
		#region ADXIEWebBrowserEvents_SinkHelper
		/// <summary>
		/// ClassInterfaceType.None exposes no generated class interface, so COM callers reach this
		/// object only through the event interface it implements. Of that interface, only frame
		/// navigation, frame new-window, and window move, resize and activate events are forwarded.
		/// The remaining methods have empty bodies, so those events are accepted and ignored.
		/// </summary>
		[ClassInterface(ClassInterfaceType.None)]
		internal sealed class ADXIEWebBrowserEvents_SinkHelper : ADXIEWebBrowserEvents_base
		{
			/// <summary>
			/// m_dwCookie is neither read nor written inside this class.
			/// </summary>
			public int m_dwCookie;
			public ADXIEFrameBeforeNavigateEventHandler_Internal m_FrameBeforeNavigateDelegate;
			public ADXIEFrameNavigateCompleteEventHandler_Internal m_FrameNavigateCompleteDelegate;
			public ADXIEFrameNewWindowEventHandler_Internal m_FrameNewWindowDelegate;
			public ADXIEWindowMoveEventHandler_Internal m_WindowMoveDelegate;
			public ADXIEWindowResizeEventHandler_Internal m_WindowResizeDelegate;
			public ADXIEWindowActivateEventHandler_Internal m_WindowActivateDelegate;

			internal ADXIEWebBrowserEvents_SinkHelper()
			{
			}

			#region Methods
			/// <summary>
			/// These methods must exist to satisfy the interface; their events are discarded here,
			/// and a Cancel passed to them stays as the caller set it.
			/// </summary>
			public void BeforeNavigate([In][MarshalAs(UnmanagedType.BStr)] string URL, int Flags, [MarshalAs(UnmanagedType.BStr)] string TargetFrameName, [MarshalAs(UnmanagedType.Struct)] ref object PostData, [MarshalAs(UnmanagedType.BStr)] string Headers, [In][Out] ref bool Cancel){}
			public void NavigateComplete([In][MarshalAs(UnmanagedType.BStr)] string URL){}
			public void StatusTextChange([In][MarshalAs(UnmanagedType.BStr)] string Text){}
			public void ProgressChange([In] int Progress, [In] int ProgressMax){}
			public void DownloadComplete(){}
			public void CommandStateChange([In] int Command, [In] bool Enable){}
			public void DownloadBegin(){}
			public void NewWindow([In][MarshalAs(UnmanagedType.BStr)] string URL, [In] int Flags, [In][MarshalAs(UnmanagedType.BStr)] string TargetFrameName, [In][MarshalAs(UnmanagedType.Struct)] ref object PostData, [In][MarshalAs(UnmanagedType.BStr)] string Headers, [In][Out] ref bool Processed){}
			public void TitleChange([In][MarshalAs(UnmanagedType.BStr)] string Text){}

			/// <summary>
			/// Cancel is passed by reference, so a handler that sets it changes the value returned
			/// to the event source through the [In][Out] parameter.
			/// </summary>
			public void FrameBeforeNavigate([In][MarshalAs(UnmanagedType.BStr)] string URL, int Flags, [MarshalAs(UnmanagedType.BStr)] string TargetFrameName, [MarshalAs(UnmanagedType.Struct)] ref object PostData, [MarshalAs(UnmanagedType.BStr)] string Headers, [In][Out] ref bool Cancel) 
			{
				if (m_FrameBeforeNavigateDelegate != null) 
				{
					m_FrameBeforeNavigateDelegate(URL, Flags, TargetFrameName, ref PostData, Headers, ref Cancel);
				}
			}

			public void FrameNavigateComplete([In][MarshalAs(UnmanagedType.BStr)] string URL) 
			{
				if (m_FrameNavigateCompleteDelegate != null) 
				{
					m_FrameNavigateCompleteDelegate(URL);
				}
			}

			/// <summary>
			/// Processed flows back to the caller the same way Cancel does in FrameBeforeNavigate.
			/// </summary>
			public void FrameNewWindow([In][MarshalAs(UnmanagedType.BStr)] string URL, [In] int Flags, [In][MarshalAs(UnmanagedType.BStr)] string TargetFrameName, [In][MarshalAs(UnmanagedType.Struct)] ref object PostData, [In][MarshalAs(UnmanagedType.BStr)] string Headers, [In][Out] ref bool Processed) 
			{
				if (m_FrameNewWindowDelegate != null) 
				{
					m_FrameNewWindowDelegate(URL, Flags, TargetFrameName, ref PostData, Headers, ref Processed);
				}
			}

			/// <summary>
			/// Quit is ignored, so Cancel is returned unchanged.
			/// </summary>
			public void Quit([In][Out] ref bool Cancel) { }

			/// <summary>
			/// The window events carry no arguments and only signal the handler if one is set.
			/// </summary>
			public void WindowMove()
			{
				if (m_WindowMoveDelegate != null)
				{
					m_WindowMoveDelegate();
				}
			}

			public void WindowResize()
			{
				if (m_WindowResizeDelegate != null)
				{
					m_WindowResizeDelegate();
				}
			}

			public void WindowActivate()
			{
				if (m_WindowActivateDelegate != null)
				{
					m_WindowActivateDelegate();
				}
			}

			/// <summary>
			/// Property-change notifications of the older interface are ignored.
			/// </summary>
			public void PropertyChange([In][MarshalAs(UnmanagedType.BStr)] string Property) { }

			#endregion
		}
		#endregion
		#region ADXIEWebBrowserEvents2_SinkHelper
		/// <summary>
		/// Unlike the older sink, every method of this interface forwards to a delegate field of
		/// its own. A method whose delegate is null returns at once, leaving every ref argument as
		/// the caller passed it.
		/// </summary>
		[ClassInterface(ClassInterfaceType.None)]
		internal sealed class ADXIEWebBrowserEvents2_SinkHelper: ADXIEWebBrowserEvents
		{
			/// <summary>
			/// As in the older sink, the cookie is neither read nor written inside this class.
			/// </summary>
			public int m_dwCookie;
			public ADXIEBeforeNavigate2EventHandler_Internal m_BeforeNavigate2Delegate;
			public ADXIEClientToHostWindowEventHandler_Internal m_ClientToHostWindowDelegate;
			public ADXIECommandStateChangeEventHandler_Internal m_CommandStateChangeDelegate;
			public ADXIEDocumentCompleteEventHandler_Internal m_DocumentCompleteDelegate;
			public ADXIEDownloadBeginEventHandler_Internal m_DownloadBeginDelegate;
			public ADXIEDownloadCompleteEventHandler_Internal m_DownloadCompleteDelegate;
			public ADXIEFileDownloadEventHandler_Internal m_FileDownloadDelegate;
			public ADXIENavigateComplete2EventHandler_Internal m_NavigateComplete2Delegate;
			public ADXIENavigateErrorEventHandler_Internal m_NavigateErrorDelegate;
			public ADXIENewWindow2EventHandler_Internal m_NewWindow2Delegate;
			public ADXIENewWindow3EventHandler_Internal m_NewWindow3Delegate;
			public ADXIEOnFullScreenEventHandler_Internal m_OnFullScreenDelegate;
			public ADXIEOnMenuBarEventHandler_Internal m_OnMenuBarDelegate;
			public ADXIEOnQuitEventHandler_Internal m_OnQuitDelegate;
			public ADXIEOnStatusBarEventHandler_Internal m_OnStatusBarDelegate;
			public ADXIEOnTheaterModeEventHandler_Internal m_OnTheaterModeDelegate;
			public ADXIEOnToolBarEventHandler_Internal m_OnToolBarDelegate;
			public ADXIEOnVisibleEventHandler_Internal m_OnVisibleDelegate;
			public ADXIEPrintTemplateInstantiationEventHandler_Internal m_PrintTemplateInstantiationDelegate;
			public ADXIEPrintTemplateTeardownEventHandler_Internal m_PrintTemplateTeardownDelegate;
			public ADXIEPrivacyImpactedStateChangeEventHandler_Internal m_PrivacyImpactedStateChangeDelegate;
			public ADXIEProgressChangeEventHandler_Internal m_ProgressChangeDelegate;
			public ADXIEPropertyChangeEventHandler_Internal m_PropertyChangeDelegate;
			public ADXIESetSecureLockIconEventHandler_Internal m_SetSecureLockIconDelegate;
			public ADXIEStatusTextChangeEventHandler_Internal m_StatusTextChangeDelegate;
			public ADXIETitleChangeEventHandler_Internal m_TitleChangeDelegate;
			public ADXIEUpdatePageStatusEventHandler_Internal m_UpdatePageStatusDelegate;
			public ADXIEWindowClosingEventHandler_Internal m_WindowClosingDelegate;
			public ADXIEWindowSetHeightEventHandler_Internal m_WindowSetHeightDelegate;
			public ADXIEWindowSetLeftEventHandler_Internal m_WindowSetLeftDelegate;
			public ADXIEWindowSetResizableEventHandler_Internal m_WindowSetResizableDelegate;
			public ADXIEWindowSetTopEventHandler_Internal m_WindowSetTopDelegate;
			public ADXIEWindowSetWidthEventHandler_Internal m_WindowSetWidthDelegate;
			public ADXIESetPhishingFilterStatusEventHandler_Internal m_SetPhishingFilterStatusDelegate;
			public ADXIEWindowStateChangedEventHandler_Internal m_WindowStateChangedDelegate;

			internal ADXIEWebBrowserEvents2_SinkHelper()
			{
			}

			#region Methods
			/// <summary>
			/// All five object arguments and the flag are passed by reference, so values written by
			/// the handler are what the event source sees after the call.
			/// </summary>
			public void BeforeNavigate2(Object obj1, ref Object objRef1, ref Object objRef2, ref Object objRef3, ref Object objRef4, ref Object objRef5, ref Boolean flagRef1)
			{
				if (m_BeforeNavigate2Delegate != null)
				{
					m_BeforeNavigate2Delegate(obj1, ref objRef1, ref objRef2, ref objRef3, ref objRef4, ref objRef5, ref flagRef1);
				}
			}

			/// <summary>
			/// Both integers are passed by reference, so a handler can replace them before they
			/// return to the caller.
			/// </summary>
			public void ClientToHostWindow(ref Int32 numRef1, ref Int32 numRef2)
			{
				if (m_ClientToHostWindowDelegate != null)
				{
					m_ClientToHostWindowDelegate(ref numRef1, ref numRef2);
				}
			}

			public void CommandStateChange(Int32 num1, Boolean flag1)
			{
				if (m_CommandStateChangeDelegate != null)
				{
					m_CommandStateChangeDelegate(num1, flag1);
				}
			}

			public void DocumentComplete(Object obj1, ref Object objRef1)
			{
				if (m_DocumentCompleteDelegate != null)
				{
					m_DocumentCompleteDelegate(obj1, ref objRef1);
				}
			}

			public void DownloadBegin()
			{
				if (m_DownloadBeginDelegate != null)
				{
					m_DownloadBeginDelegate();
				}
			}

			public void DownloadComplete()
			{
				if (m_DownloadCompleteDelegate != null)
				{
					m_DownloadCompleteDelegate();
				}
			}

			/// <summary>
			/// The flag is passed by reference, so the handler's value is returned to the caller.
			/// </summary>
			public void FileDownload(Boolean bActiveDocument, ref Boolean flagRef1)
			{
				if (m_FileDownloadDelegate != null)
				{
					m_FileDownloadDelegate(bActiveDocument, ref flagRef1);
				}
			}

			public void NavigateComplete2(Object obj1, ref Object objRef1)
			{
				if (m_NavigateComplete2Delegate != null)
				{
					m_NavigateComplete2Delegate(obj1, ref objRef1);
				}
			}

			/// <summary>
			/// The three object references and the flag are forwarded by reference in the same
			/// order they arrive.
			/// </summary>
			public void NavigateError(Object obj1, ref Object objRef1, ref Object objRef2, ref Object objRef3, ref Boolean flagRef1)
			{
				if (m_NavigateErrorDelegate != null)
				{
					m_NavigateErrorDelegate(obj1, ref objRef1, ref objRef2, ref objRef3, ref flagRef1);
				}
			}

			/// <summary>
			/// The object reference and the flag both return whatever the handler leaves in them.
			/// </summary>
			public void NewWindow2(ref Object objRef1, ref Boolean flagRef1)
			{
				if (m_NewWindow2Delegate != null)
				{
					m_NewWindow2Delegate(ref objRef1, ref flagRef1);
				}
			}

			/// <summary>
			/// Only the first two arguments are by reference; the number and the two strings are
			/// copies that the handler cannot send back.
			/// </summary>
			public void NewWindow3(ref Object objRef1, ref Boolean flagRef1, UInt32 num1, String text1, String text2)
			{
				if (m_NewWindow3Delegate != null)
				{
					m_NewWindow3Delegate(ref objRef1, ref flagRef1, num1, text1, text2);
				}
			}

			public void OnFullScreen(Boolean flag1)
			{
				if (m_OnFullScreenDelegate != null)
				{
					m_OnFullScreenDelegate(flag1);
				}
			}

			public void OnMenuBar(Boolean flag1)
			{
				if (m_OnMenuBarDelegate != null)
				{
					m_OnMenuBarDelegate(flag1);
				}
			}

			/// <summary>
			/// OnQuit carries no data and only signals the handler if one is set.
			/// </summary>
			public void OnQuit()
			{
				if (m_OnQuitDelegate != null)
				{
					m_OnQuitDelegate();
				}
			}
			
			public void OnStatusBar(Boolean flag1)
			{
				if (m_OnStatusBarDelegate != null)
				{
					m_OnStatusBarDelegate(flag1);
				}
			}

			public void OnTheaterMode(Boolean flag1)
			{
				if (m_OnTheaterModeDelegate != null)
				{
					m_OnTheaterModeDelegate(flag1);
				}
			}

			public void OnToolBar(Boolean flag1)
			{
				if (m_OnToolBarDelegate != null)
				{
					m_OnToolBarDelegate(flag1);
				}
			}

			public void OnVisible(Boolean flag1)
			{
				if (m_OnVisibleDelegate != null)
				{
					m_OnVisibleDelegate(flag1);
				}
			}

			public void PrintTemplateInstantiation(Object obj1)
			{
				if (m_PrintTemplateInstantiationDelegate != null)
				{
					m_PrintTemplateInstantiationDelegate(obj1);
				}
			}

			public void PrintTemplateTeardown(Object obj1)
			{
				if (m_PrintTemplateTeardownDelegate != null)
				{
					m_PrintTemplateTeardownDelegate(obj1);
				}
			}

			public void PrivacyImpactedStateChange(Boolean flag1)
			{
				if (m_PrivacyImpactedStateChangeDelegate != null)
				{
					m_PrivacyImpactedStateChangeDelegate(flag1);
				}
			}

			public void ProgressChange(Int32 num1, Int32 num2)
			{
				if (m_ProgressChangeDelegate != null)
				{
					m_ProgressChangeDelegate(num1, num2);
				}
			}

			public void PropertyChange(String text1)
			{
				if (m_PropertyChangeDelegate != null)
				{
					m_PropertyChangeDelegate(text1);
				}
			}

			public void SetSecureLockIcon(Int32 num1)
			{
				if (m_SetSecureLockIconDelegate != null)
				{
					m_SetSecureLockIconDelegate(num1);
				}
			}

			public void StatusTextChange(String text1)
			{
				if (m_StatusTextChangeDelegate != null)
				{
					m_StatusTextChangeDelegate(text1);
				}
			}

			public void TitleChange(String text1)
			{
				if (m_TitleChangeDelegate != null)
				{
					m_TitleChangeDelegate(text1);
				}
			}

			/// <summary>
			/// The two object references are forwarded by reference, while obj1 is passed by value.
			/// </summary>
			public void UpdatePageStatus(Object obj1, ref Object objRef1, ref Object objRef2)
			{
				if (m_UpdatePageStatusDelegate != null)
				{
					m_UpdatePageStatusDelegate(obj1, ref objRef1, ref objRef2);
				}
			}

			/// <summary>
			/// flag1 arrives by value and flagRef1 by reference, so only the second can be changed
			/// by the handler.
			/// </summary>
			public void WindowClosing(Boolean flag1, ref Boolean flagRef1)
			{
				if (m_WindowClosingDelegate != null)
				{
					m_WindowClosingDelegate(flag1, ref flagRef1);
				}
			}

			public void WindowSetHeight(Int32 num1)
			{
				if (m_WindowSetHeightDelegate != null)
				{
					m_WindowSetHeightDelegate(num1);
				}
			}

			public void WindowSetLeft(Int32 num1)
			{
				if (m_WindowSetLeftDelegate != null)
				{
					m_WindowSetLeftDelegate(num1);
				}
			}

			public void WindowSetResizable(Boolean flag1)
			{
				if (m_WindowSetResizableDelegate != null)
				{
					m_WindowSetResizableDelegate(flag1);
				}
			}

			public void WindowSetTop(Int32 num1)
			{
				if (m_WindowSetTopDelegate != null)
				{
					m_WindowSetTopDelegate(num1);
				}
			}

			public void WindowSetWidth(Int32 num1)
			{
				if (m_WindowSetWidthDelegate != null)
				{
					m_WindowSetWidthDelegate(num1);
				}
			}

			public void SetPhishingFilterStatus(Int32 phishingFilterStatus)
			{
				if (m_SetPhishingFilterStatusDelegate != null)
				{
					m_SetPhishingFilterStatusDelegate(phishingFilterStatus);
				}
			}

			/// <summary>
			/// Both flag words are passed through unchanged as unsigned values, with no masking
			/// applied here.
			/// </summary>
			public void WindowStateChanged(UInt32 dwWindowStateFlags, UInt32 dwValidFlagsMask)
			{
				if (m_WindowStateChangedDelegate != null)
				{
					m_WindowStateChangedDelegate(dwWindowStateFlags, dwValidFlagsMask);
				}
			}
			#endregion
		}

		#endregion
	}
}
