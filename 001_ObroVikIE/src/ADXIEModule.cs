/*
 * Hosts the browser-side half of an add-on module: when the browser hands it a site, SetSite finds
 * the browser object and window handles, picks how the module is loaded (injected loader, remote
 * object or IPC channel), associates it with any earlier module on the same thread, installs
 * Windows hooks and messaging windows, and raises onConnect. A background worker registers the
 * tab's native window with a broker application and reports the outcome back as a window message.
 * Pending new-tab and new-window requests are kept in lists keyed by tab ID or request ID, and
 * each entry is removed once its callback has run.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Reflection;
using System.ComponentModel;
using System.Collections;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using ObroVik.Projects.Common;
using System.Diagnostics;

namespace ObroVik.IE {
	public partial class ADXIEModule : System.ComponentModel.Component,
		#region interfaces
		ObroVik.Projects.Common.IApplicationContext,
		IObjectWithSite,
		IRemoteModule,
		IRemoteModule2,
		IOleCommandTarget,
		ADXIEWebBrowserEvents_Event,
		IWin32Window,
		IDocHostUIHandler,
		IHttpNegotiate3,
		IBindStatusCallback,
		IAuthenticateEx,
		IInternetProtocol,
		IInternetProtocolSink
		#endregion
	{
		#region broker
		internal void DoBrokerStarted()
		{
			// The flag is set before the handler runs, so handler code already sees the broker as
			// connected.
			brokerAppConnected = true;
			if (onBrokerStarted != null)
			{
				try
				{
					onBrokerStarted(this, System.EventArgs.Empty);
				}
				catch (Exception ex)
				{
					DoError(this, ADXIEExternalException.Wrap(ex));
				}
			}
		}

		internal void DoRaiseBrokerError(string errorText)
		{
            // ReadyState is read through late binding on the browser object, so this only needs
            // IEObj to expose that property and not a typed interface.
            tagREADYSTATE state = (tagREADYSTATE)IEObj.GetType().InvokeMember("ReadyState", System.Reflection.BindingFlags.GetProperty, null, IEObj, null);
            // Once the page is interactive or complete the failure is reported; while it is still
            // loading, registration is retried instead.
            if (state == tagREADYSTATE.READYSTATE_COMPLETE || state == tagREADYSTATE.READYSTATE_INTERACTIVE)
			{
				DoError(this, new ADXIEBrokerApplicationException(errorText));
			}
			else
			{
				RunBrokerApplication();
			}
		}

		private void RunBrokerApplication()
		{
			brokerWorker = new BackgroundWorker();
			brokerWorker.DoWork += new DoWorkEventHandler(brokerWorker_DoWork);
			brokerWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(brokerWorker_RunWorkerCompleted);
			// The module itself is the worker argument, so DoWork reads handles from it rather
			// than through captured state.
			brokerWorker.RunWorkerAsync(this);
		}

		private void brokerWorker_DoWork(object sender, DoWorkEventArgs e)
		{
			ADXIEModule module = e.Argument as ADXIEModule;
			if (module != null)
			{
				IntPtr hwnd = module.NativeWindowHandle;
				if (hwnd != IntPtr.Zero)
				{
					try
					{
						// The result is whatever RegisterTabWindow returns; completion treats a
						// bool as success or failure.
						e.Result = ADXIEBrokerApp.Instance.RegisterTabWindow(hwnd, (int)module.tabProcessId, module.ParentHandle, module.MainWindowHandle);
					}
					catch (Exception exc)
					{
						// Exceptions go into Result rather than escaping, so the completed handler
						// sees them through its Exception branch, not through e.Error.
						e.Result = exc;
					}
					return;
				}
			}
			// A missing module or a zero window handle counts as a failed registration and is
			// reported as false.
			e.Result = false;
		}

		private void brokerWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			if (e.Error != null)
			{
				// Each failure path sends the same message ID with the error text as a Unicode
				// string in COM task memory; success sends a different ID with no payload.
				SendMessage(0x2E47, Marshal.StringToCoTaskMemUni(e.Error.Message), IntPtr.Zero);
			}
			else if (e.Result is bool)
			{
				if (!(bool)e.Result)
				{
					SendMessage(0x2E47, Marshal.StringToCoTaskMemUni("Failed to register the plugin native window in the broker application."), IntPtr.Zero);
				}
				else
				{
					SendMessage(0x2E46, IntPtr.Zero, IntPtr.Zero);
				}
			}
			else if (e.Result is Exception)
			{
				Exception ex = (Exception) e.Result;
				SendMessage(0x2E47, Marshal.StringToCoTaskMemUni(ex.Message), IntPtr.Zero);
			}
		}

		void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs args)
		{
		}
        #endregion

        /// <summary>
        /// Reverses the order of two-character pairs, starting from the end: "abcdef" gives
        /// "efcdab". The callers pass GUID segments of 8 or 4 hex digits, and reversing them gives
        /// the byte order in which the first three GUID fields are stored, since those fields are
        /// little-endian in binary form.
        /// </summary>
        private string RevertString(string source)
        {
            string target = string.Empty;
            for (int i = source.Length - 1; i > 0; i -= 2)
            {
                target += source[i - 1];
                target += source[i];
            }
            return target;
        }

		internal bool IsMultiProcessMode()
		{
			// The tab counts as running in a separate process when the window that owns it belongs
			// to another process ID than the tab window.
			return (mainProcessId != tabProcessId);
		}

		internal bool IsLoadInMainProcessAllowed()
		{
			// All three must hold: the option is on, the browser version is below 10 and EPM is
			// off. With version 9 and EPM off this is true; with version 10 it is false whatever
			// the option says.
			return (loadInMainProcess && this.ieVersion < 10 && !IsEPMEnabled());
		}

		private void SendMessageToIEFrame(uint msg, Win32.MESSAGEDATAREC data, string id)
		{
			IntPtr copyDataPtr = IntPtr.Zero, copyDataStructPtr = IntPtr.Zero;
			Win32.COPYDATASTRUCT copyData = new Win32.COPYDATASTRUCT();
			Win32.REMOTEDATAREC rec = new Win32.REMOTEDATAREC();

			try
			{
				// Flags are 0 for versions below 9 and 1 otherwise.
				rec.atom = (ushort)atomId;
				rec.data = data;
				rec.flags = IEVersion < 9 ? 0 : 1;
				copyData.dwData = (IntPtr)msg;
				copyData.cbData = (uint)Marshal.SizeOf(rec);
				// The record is marshalled into unmanaged memory because WM_COPYDATA carries only
				// a pointer and a byte count.
				copyDataPtr = Marshal.AllocHGlobal((int)copyData.cbData);
				Marshal.StructureToPtr(rec, copyDataPtr, false);

				if (string.IsNullOrEmpty(id))
				{
					Marshal.WriteInt32(copyDataPtr, 0);
				}
				else
				{
					// The id is written as UTF-16 bytes to the start of the buffer and capped at
					// 4096 bytes. A 3000-character id (6000 bytes) is cut to its first 2048
					// characters.
					byte[] data_ = Encoding.Unicode.GetBytes(id);
					int length_ = data_.Length;
					if (length_ > 4096) 
						length_ = 4096;
					Marshal.Copy(data_, 0, copyDataPtr, length_);
				}

				copyData.lpData = copyDataPtr;
				copyDataStructPtr = Marshal.AllocHGlobal(Marshal.SizeOf(copyData));
				Marshal.StructureToPtr(copyData, copyDataStructPtr, false);
				// SendMessage is synchronous, so the receiver has finished with both buffers
				// before the finally block frees them.
				Win32.SendMessage(hwndParent, Win32.WM_COPYDATA, hwndTabWindow, copyDataStructPtr);
			}
			finally
			{
				if (copyDataPtr != IntPtr.Zero)
					Marshal.FreeHGlobal(copyDataPtr);
				if (copyDataStructPtr != IntPtr.Zero)
					Marshal.FreeHGlobal(copyDataStructPtr);
			}
		}

		#region IObjectWithSite implementation
		void IObjectWithSite.SetSite(object site)
		{
			if (site == null)
			{
				// A null site means the browser is releasing the module, so it disconnects and
				// does nothing else.
				DisconnectSite(false);
				return;
			}
			BandObjectSite = (site as IServiceProviderCOM);
			if (BandObjectSite != null)
			{
				try
				{
					object obj = null;
					Guid sid_iis_ieframe = ExplorerGUIDs.IID_IWebBrowserApp;
					Guid iid_ieframe = ExplorerGUIDs.IID_IUnknown;

					// Asks the site for the browser object. Everything below runs only when the
					// object is returned.
					BandObjectSite.QueryService(ref sid_iis_ieframe, ref iid_ieframe, out obj);
					if (obj != null)
					{
						connected = true;
						ieObj = obj;
						obj = null;

						sid_iis_ieframe = ExplorerGUIDs.IID_IShellBrowser;
						iid_ieframe = ExplorerGUIDs.IID_IOleWindow;
						BandObjectSite.QueryService(ref sid_iis_ieframe, ref iid_ieframe, out obj);
						if (obj != null)
						{
							IOleWindow oleWindow_ = (IOleWindow)obj;
							// The tab window handle comes from the shell browser's IOleWindow,
							// which is released right after use.
							oleWindow_.GetWindow(out hwndTabWindow);
							Marshal.ReleaseComObject(oleWindow_);
						}
						//
						StringBuilder lpszClassName_ = new StringBuilder(256);
						Win32.GetClassName(hwndTabWindow, lpszClassName_, lpszClassName_.Capacity);
						// A "Shell Embedding" window class means the module is hosted inside an
						// embedded browser control. It releases the site and browser object and
						// stops without initialising anything.
						if (Globals.CompareOBDELIXStrings(lpszClassName_.ToString(), "Shell Embedding"))
						{
							if (BandObjectSite != null)
							{
								Marshal.ReleaseComObject(BandObjectSite);
								BandObjectSite = null;
							}
							if (ieObj != null)
							{
								Marshal.ReleaseComObject(ieObj);
								ieObj = null;
							}
							return;
						}

						ieVersion = Globals.CheckIEVersion();
						// Climbs to the frame window: one parent for version 7, two for version 8
						// and above. Below 7 the tab window itself is used.
						if (ieVersion >= 7)
							hwndParent = Win32.GetParent(hwndTabWindow);
						else
							hwndParent = hwndTabWindow;
						if (ieVersion >= 8)
							hwndParent = Win32.GetParent(hwndParent);

						mainProcessId = 0;
						tabProcessId = 0;
						// Process IDs of the frame and the tab are stored here; IsMultiProcessMode
						// compares them.
						Win32.GetWindowThreadProcessId(hwndParent, out mainProcessId);
						Win32.GetWindowThreadProcessId(hwndTabWindow, out tabProcessId);

						if (ieVersion >= 8)
							DoTabCreated();

						InitEvents(ieObj);
						InitializeHTMLEvents();

						if (!IsEPMEnabled())
						{
							if (IsLoadInMainProcessAllowed())
							{
								InjectLoader();
							}
							else
							{
								RegisterRemoteObject();
							}

							// Retries until the channel can be looked up by the module's type
							// name, pausing two seconds after each failed registration.
							do
							{
								try
								{
									Globals.RegisterIpcChannel(this.GetType().FullName, (uint)tabProcessId);
								}
								catch
								{
									System.Threading.Thread.Sleep(2000);
								}
							} while (System.Runtime.Remoting.Channels.ChannelServices.GetChannel(this.GetType().FullName) == null);
						}

						nativeWindow = new InternalMessaging(this.GetType().FullName, this);
						if (nativeWindow.Handle == IntPtr.Zero)
						{
							// The messaging window is required for the posted and sent messages
							// used later, so a missing handle aborts the connection through the
							// outer catch.
							throw new ApplicationException("Can't create a new handle for the InternalMessaging window class.");
						}

						#region com[onents association
						ADXIEModule connectedModule = null;
						// CurrentInstance maps each thread to the module that owns it. When
						// another module already holds the thread, its bar and toolbar objects are
						// handed over to this module's matching items by type. The old module is
						// then disposed and replaced, even if that hand-over throws.
						lock (CurrentInstance)
						{
							if (!CurrentInstance.Contains(currentThread))
							{
								CurrentInstance[currentThread] = this;
							}
							else
							{
								connectedModule = CurrentInstance[currentThread] as ADXIEModule;

								if (!this.Equals(connectedModule))
								{
									try
									{
										IContainer container = GetContainer();
										if (container != null && container.Components.Count > 0)
										{
											foreach (System.ComponentModel.IComponent component in container.Components)
											{
												if (component is ADXIEBarItem)
												{
													ADXIEBarItem barItem = component as ADXIEBarItem;
													int ix = connectedModule.Bars.IndexOf(barItem.BarType);
													if (ix >= 0)
														barItem.SetBarObj(connectedModule.Bars[ix].BarObj);
												}
												else if (component is ADXIEToolBarItem)
												{
													ADXIEToolBarItem toolBarItem = component as ADXIEToolBarItem;
													int ix = connectedModule.ToolBars.IndexOf(toolBarItem.ToolBarType);
													if (ix >= 0)
														toolBarItem.SetToolBarObj(connectedModule.ToolBars[ix].ToolBarObj);
												}
											}
										}
									}
									finally
									{
										connectedModule.Dispose();
										CurrentInstance[currentThread] = this;
									}
								}
							}
						}
						#endregion

						menuHelper = new MenuDrawHelper(ieVersion, hwndParent);
						menuHelper.InitializeThemes();

						// Version 7 gets four 100 ms timers, created disabled and started
						// elsewhere.
						if (IEVersion == 7)
						{
							tmPrev = new MyTimer();
							tmPrev.Interval = 100;
							tmPrev.Enabled = false;
							tmPrev.Elapsed += new System.Timers.ElapsedEventHandler(OnTimedEventPrev);

							tmNext = new MyTimer();
							tmNext.Interval = 100;
							tmNext.Enabled = false;
							tmNext.Elapsed += new System.Timers.ElapsedEventHandler(OnTimedEventNext);

							tmActivate = new MyTimer();
							tmActivate.Interval = 100;
							tmActivate.Enabled = false;
							tmActivate.Elapsed += new System.Timers.ElapsedEventHandler(OnTimedEventActivate);

							tmClose = new MyTimer();
							tmClose.Interval = 100;
							tmClose.Enabled = false;
							tmClose.Elapsed += new System.Timers.ElapsedEventHandler(OnTimedEventClose);
						}

						FindComponents();

						mainMenuSubClass = new MainMenuSubClass(this);
						// The command set is passed to the menu subclass only for version 8 and
						// above, and the rebar handle is taken from it afterwards.
						mainMenuSubClass.ConnectTo(hwndParent, hwndTabWindow, this.ieMainMenu, this.ieVersion>=8? this.ieCommands : null,
							this.ieVersion, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero);
						hwndRebar = mainMenuSubClass.MenuHandle;

						if (ieVersion == 7)
						{
							// Under the lock, one MainThreadWindows object is created lazily per
							// frame window handle and shared by every module on that frame. Its
							// subclass ID and command window are copied into this module.
							lock (MainThreadWindows.CurrentInstance)
							{
								MainThreadWindows wnds = MainThreadWindows.CurrentInstance[((IntPtr)hwndParent).ToInt64()] as ObroVik.IE.MainThreadWindows;
								if (wnds == null)
									MainThreadWindows.CurrentInstance[((IntPtr)hwndParent).ToInt64()] = new MainThreadWindows();

								wnds = MainThreadWindows.CurrentInstance[((IntPtr)hwndParent).ToInt64()] as ObroVik.IE.MainThreadWindows;
								if (wnds != null)
								{
									lock (wnds)
									{
										hwndDirectUI = wnds.ConnectToMainWindow(hwndParent, nativeWindow.Handle, Globals.IsTabbedBrowsingEnabled(), Globals.IsQuickTabsEnabled(), handleShortcuts, this.ieCommands != null, ieVersion);
										lpSubClassID = wnds.lpSubClassID;
										if (ieCommands != null) ieCommands.InitializeCommands(this, wnds.hwndCommands);
									}
								}
							}
						}

						if (ieVersion >= 7 && this.abManager != null)
						{
							abManager.Initialize(hwndTabWindow, this);
						}

						this.hookProviderService.DoInitialize();

						ISO_MSG_WM_MSG = Win32.RegisterWindowMessage("ISO_MSG_WM_MSG");
						ISO_MSG_WM_MSG_HUNG_CHECK = Win32.RegisterWindowMessage("ISO_MSG_WM_MSG_HUNG_CHECK");

						this.ieServerHookProc = new Win32.CallWndHookProc(this.IEServerHookProc);
						// Pinning the hook delegate with a GCHandle keeps it from being collected
						// while the native hook still calls it.
						this.ieServerProcHandle = GCHandle.Alloc(this.ieServerHookProc);
						// The hook applies only to the current thread, as does the keyboard hook
						// below.
						this.oldIEServerHookProc = Win32.SetWindowsHookEx(Win32.WH_CALLWNDPROC, (Win32.CallWndHookProc)ieServerHookProc, IntPtr.Zero, currentThread);

						InitializeContextMenu();

						// The keyboard hook and the async send callback exist only when shortcuts
						// or document UI commands are handled.
						if (this.handleShortcuts || this.handleDocUICommands)
						{
							keyboardProc1 = new Win32.KeyboardHookProc(this.GetMsgProc1);
							keyboardProcHandle1 = GCHandle.Alloc(keyboardProc1);

							sendAsyncProc = new Win32.SendAsyncProc(SendAsyncProcHandler);
							sendAsyncProcHandle = GCHandle.Alloc(sendAsyncProc);

							currentWndHook = Win32.SetWindowsHookEx(Win32.WH_KEYBOARD, keyboardProc1, IntPtr.Zero, currentThread);
						}

						tabIndex = GetTabIndexInternal();
						if (this.onConnect != null)
						{
							try
							{
								// Exceptions from add-on handlers are wrapped and sent to DoError
								// so they do not abort the rest of the connection.
								onConnect(this, currentThread);
							}
							catch (Exception ex)
							{
								DoError(this, ADXIEExternalException.Wrap(ex));
							}
						}

						if (!string.IsNullOrEmpty(brokerGuid))
						{
							ADXIEBrokerApp.Instance.SetBrokerGuid(new Guid(brokerGuid), sid);
							RunBrokerApplication();
						}

						if (IsLoadInMainProcessAllowed() && loaderDisp != null)
						{
							// Blocks until the loader is injected, waiting two seconds between
							// failed attempts.
							while (!loaderInjected)
							{
								if (!InjectLoader())
									System.Threading.Thread.Sleep(2000);
							}
						}

						if (tabIndex > -1)
						{
							tabID = GetTabIDInternal(tabIndex);
							if (tabID > 0)
							{
								// Broadcasts the tab ID and thread ID, but only when the tab index
								// is known and the ID is positive.
								SendMessageToAll(0x2E41, (IntPtr)tabID, (IntPtr)ThreadID);
							}
						}

						if (Bars.Count > 0)
						{
							bool saveActions = false;
							ArrayList l_ = new ArrayList();
							Assembly asm = this.GetType().Assembly;
							for (int i = 0;i < Bars.Count;i++)
							{
								ADXIEBarItem bar_ = Bars[i];
								if (!String.IsNullOrEmpty(bar_.BarType))
								{
									// Bar types are resolved from this module's assembly. Names
									// that do not resolve are skipped, and the GUIDs of the rest
									// are collected in "D" format.
									Type typ_ = asm.GetType(bar_.BarType, false);
									if (typ_ != null)
										l_.Add(typ_.GUID.ToString("D"));
								}
							}
							if (l_.Count > 0)
							{
								byte[] settings_ = null;
								// The registry key differs between 32-bit and 64-bit processes;
								// the binary "Implementing" value is read from it.
								if (Is32BitsProcess)
								{
									using (OBDELIXRegistry reg_ = OBDELIXRegistry.CurrentUser.OpenKey(@"Software\Microsoft\Windows\CurrentVersion\Explorer\Discardable\PostSetup\Component Categories\{00021493-0000-0000-C000-000000000046}\Enum", false))
									{
										if (reg_.CurrentKey != null)
											settings_ = (byte[])reg_.CurrentKey.GetValue("Implementing", null);
									}
								}
								else
								{
									using (OBDELIXRegistry reg_ = OBDELIXRegistry.CurrentUser.OpenKey(@"Software\Microsoft\Windows\CurrentVersion\Explorer\Discardable\PostSetup\Component Categories64\{00021493-0000-0000-C000-000000000046}\Enum", false))
									{
										if (reg_.CurrentKey != null)
											settings_ = (byte[])reg_.CurrentKey.GetValue("Implementing", null);
									}
								}
								if (settings_ != null)
								{
									string s_ = string.Empty;
									for (int i = 0; i < settings_.Length; i++)
									{
										// Turns each byte into two lowercase hex digits; for
										// example 0x0A becomes "a" and is padded to "0a". This
										// matches the lowercase GUID text.
										string s = string.Format("{0:x}", settings_[i]);
										if (settings_[i] <= 0x0F)
											s = "0" + s;
										s_ += s;
									}
									//
									for (int i = 0; i < l_.Count; i++)
									{
										string id_ = string.Empty;
										
										// A "D" GUID has five segments. The first three are
										// pair-reversed into byte order and the last two are
										// appended as they are, so the result can be searched for
										// in the registry hex. The first bar GUID not found there
										// sets saveActions and stops the scan.
										string[] ss_ = ((string)l_[i]).Split('-');
										if (ss_.Length == 5)
										{
											id_ += RevertString(ss_[0]);
											id_ += RevertString(ss_[1]);
											id_ += RevertString(ss_[2]);
											id_ += ss_[3] + ss_[4];
											if (Globals.IndexOfOBDELIXString(s_, id_) == -1)
											{
												saveActions = true;
												break;
											}
										}
									}
								}
							}
							//
							if (saveActions)
							{
								System.Uri asmPath_ = new Uri(this.GetType().Assembly.CodeBase);
								string binPath_ = Path.GetDirectoryName(asmPath_.LocalPath);
								//
								string args_ = string.Format("\"0\" \"{0}\" \"{1}\"", this.GetType().FullName, "dummy");
                                using (Process p = new Process())
                                {
                                    try
                                    {
                                        // The loader executable sits next to this assembly, and
                                        // x86Process decides which of the two is started. The
                                        // process runs hidden and is awaited, and any failure to
                                        // start it is ignored.
                                        p.StartInfo.FileName = Path.Combine(binPath_, x86Process ? "adxloader.exe" : "adxloader64.exe");
                                        p.StartInfo.Arguments = args_;
                                        p.StartInfo.UseShellExecute = true;
                                        p.StartInfo.RedirectStandardOutput = false;
                                        p.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                                        p.Start();
                                        p.WaitForExit();
                                    }
                                    catch (Exception) { }
                                }
							}
						}
						// Posting rather than sending queues this message, so the messaging window
						// handles it after SetSite has returned.
						Win32.PostMessage(nativeWindow.Handle, 0x2E06, IntPtr.Zero, IntPtr.Zero);
					}
				}
				catch (Exception ex)
				{
					DoError(this, ex);
				}
				finally
				{
					// Whether connecting succeeded or failed, the tab starts out marked inactive.
					tabActive = false;
				}
			}
		}
        #endregion
        #region internals

        internal object ServiceProvider
        {
            get { return BandObjectSite; }
        }

        internal bool IsThemed
        {
            get { return this.menuHelper != null ? this.menuHelper.IsThemed : false; }
        }

        bool IRemoteModule.IsThemed
        {
            get { return this.IsThemed; }
        }

        internal MenuDrawHelper MenuHelper
        {
            get { return this.menuHelper; }
        }

        internal IntPtr StatusBarHandle
        {
            get { return this.hwndStatusBar; }
        }

        internal SortedList Shortcuts
        {
            get { return this.crlByShortcut; }
        }

        internal bool HandleDocUICommands
        {
            get { return this.handleDocUICommands; }
        }

        internal Win32.SendAsyncProc SendAsyncDelegate
        {
            get { return this.sendAsyncProc; }
        }

        internal MainMenuSubClass MainMenuSubClass
        {
            get { return this.mainMenuSubClass; }
        }

        internal bool IsABMAdded
        {
            get { return this.abManager != null; }
        }

        internal bool IsABMActive
        {
            get
            {
                if (this.abManager != null && this.abManager.IsActive) return true;
                return false;
            }
        }

        internal bool IsABMConnected
        {
            get
            {
                if (this.abManager != null && this.abManager.IsConnected) return true;
                return false;
            }
        }

        internal bool IsAddressBarEnabled
        {
            get
            {
                try
                {
                    SHDocVw.IWebBrowser2 iwbapp = this.IEObj as SHDocVw.IWebBrowser2;
                    if (iwbapp != null)
                    {
                        // Reads AddressBar through late binding. If the object is not an
                        // IWebBrowser2 or the call fails, true is returned.
                        return Convert.ToBoolean(iwbapp.GetType().InvokeMember("AddressBar", BindingFlags.GetProperty, null, iwbapp, null));
                    }
                }
                catch { }
                return true;
            }
        }

        internal void CollectCommandBars()
        {
            // Fills the tag map only while it is empty, so later calls reuse the first scan. When
            // two command bars share a tag, the later one wins.
            if (cmbByTag.Count == 0)
            {
                this.ieComponents = GetContainer();
                if (this.ieComponents != null)
                {
                    for (int i = 0; i < this.ieComponents.Components.Count; i++)
                    {
                        var comp = (this.ieComponents.Components[i] as System.ComponentModel.Component);
                        if (comp is ADXIECommandBar)
                        {
                            cmbByTag[(comp as ADXIECommandBar).CommandBarTag] = comp;
                        }
                    }
                }
            }
        }

        internal void FindComponents()
        {
            // If the container holds several components of one kind, the last one found is kept.
            // Kinds that are not found leave their fields unchanged.
            this.ieComponents = GetContainer();
            if (this.ieComponents != null)
            {
                for (int i = 0; i < this.ieComponents.Components.Count; i++)
                {
                    var comp = (this.ieComponents.Components[i] as System.ComponentModel.Component);
                    if (comp is ADXIEMainMenu)
                    {
                        this.ieMainMenu = (comp as ADXIEMainMenu);
                    }
                    else if (comp is ADXIECommands)
                    {
                        this.ieCommands = (comp as ADXIECommands);
                    }
                    else if (comp is ADXIEAdvancedBarsManager)
                    {
                        this.abManager = (comp as ADXIEAdvancedBarsManager);
                    }
                }
            }
        }

		internal ADXIECommandBar FindCommandBarByTag(string tag)
		{
			if (this.cmbByTag != null)
				return this.cmbByTag[tag] as ADXIECommandBar;
			return null;
		}

		internal void DoCheckNewTabEvent(int tabID, int threadID)
		{
			if (waitingForNewTabList.ContainsKey(tabID))
			{
				ADXIETabAdded_EventHandler handlerTarget = waitingForNewTabList[tabID] as ADXIETabAdded_EventHandler;
				// The entry is removed before the handler runs, so each waiting handler fires at
				// most once. If no module is found for the thread after the 100 ms pause, the
				// handler is dropped.
				waitingForNewTabList.Remove(tabID);
				if (handlerTarget != null)
				{
					System.Threading.Thread.Sleep(100);
					ADXIEModule module = GetModuleByThread(threadID);
					if (module != null)
					{
						try
						{
							handlerTarget(module);
						}
						catch (Exception ex)
						{
							DoError(this, ADXIEExternalException.Wrap(ex));
						}
					}
				}
			}
		}
		internal void DoCheckNewWindowEvent(uint requestId, int reserved)
		{
			if (waitingForNewWindowList.ContainsKey(requestId))
			{
				NewWindowCallbackData data = waitingForNewWindowList[requestId];
				try
				{
					// The calling module is the module of this type whose thread ID and process ID
					// match the request. The request is removed and disposed afterwards, whether
					// or not a match was found.
					ArrayList list = GetModulesByTypeName(this.GetType().FullName);
					if (list.Count > 0)
					{
						ADXIEModule callingModule = null;
						foreach (ADXIEModule module in list)
						{
							if (module.ThreadID == data.ThreadID && module.ProcessID == data.ProcessID)
							{
								callingModule = module;
								break;
							}
						}
						if (callingModule != null && data.CallbackFn != null)
						{
							try
							{
								data.CallbackFn(callingModule, data.URL);
							}
							catch (Exception ex)
							{
								DoError(this, ADXIEExternalException.Wrap(ex));
							}
						}
					}
				}
				finally
				{
					waitingForNewWindowList.Remove(requestId);
					data.Dispose();
				}
			}
		}
		private void InternalTabAddedCallback(ADXIEModule module)
		{
			// Only a pending request whose TabID is positive and equals the new tab's ID is
			// served. Its URL, post data and headers are opened in the new tab before the callback
			// runs.
			if (waitingForNewWindowList.Count > 0)
			{
				IRemoteModule remoteModule = module as IRemoteModule;
				if (remoteModule != null)
				{
					int tabID = remoteModule.GetTabID();
					foreach (NewWindowCallbackData data in waitingForNewWindowList.Values)
					{
						if (data.TabID > 0 && data.TabID == tabID)
						{
							remoteModule.NavigateToURL(data.URL,
								"_self", data.PostData, data.Headers);
							try
							{
								data.CallbackFn(module, data.URL);
							}
							catch (Exception ex)
							{
								DoError(this, ADXIEExternalException.Wrap(ex));
							}
							finally
							{
								waitingForNewWindowList.Remove(data.RequestID);
								data.Dispose();
							}
							// Stopping right after the removal is needed, because changing the
							// list would invalidate the enumeration of its Values.
							break;
						}
					}
				}
			}
		}

		internal void DoNavigateEvent(uint requestId, int reserved)
		{
			if (waitingForNewWindowList.ContainsKey(requestId))
			{
				NewWindowCallbackData data = waitingForNewWindowList[requestId];
				try
				{
					try
					{
						// Navigation errors are ignored, but the request is always removed and
						// disposed afterwards.
						PerformNavigateHelper(data.URL, data.NewWindow, data.TargetFrameName, data.PostData, data.Headers);
					}
					catch (Exception) { }
				}
				finally
				{
					waitingForNewWindowList.Remove(requestId);
					data.Dispose();
				}
			}
		}
		#endregion

	}
}
