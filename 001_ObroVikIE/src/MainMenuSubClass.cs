/*
 * Hooks the menu bar of an Internet Explorer frame so that add-in items can be put into its
 * drop-down menus and answered when clicked. ConnectTo finds the toolbar-host window and the menu
 * toolbar, then replaces the host's window procedure with ITBarHostWndProc. That procedure tracks
 * which top-level button opened a menu (WM_INITMENU) and appends the main-menu, command or
 * advanced-bars items when the popup is built (WM_INITMENUPOPUP). It sends their clicks and status
 * text back to the owners and releases the items when the popup closes. Each item is given an id
 * in startId..endId, and activeMenuItems maps those ids to items for status text and owner
 * drawing. Owner-drawn items are measured and painted through a short-lived subclass,
 * DynamicWndProc, which ProcessIEServerWndMessages installs.
 */
namespace ObroVik.IE {
	using System;
	using System.Collections;
	using System.Runtime.InteropServices;
	using System.Security.Permissions;
	using System.Text;
	using System.Windows.Forms;

	internal class MainMenuSubClass : IDisposable
	{
		/// <summary>
		/// Command ids of the five top-level menu-bar buttons this class reacts to. HELP_ID is also
		/// how ConnectTo recognises the menu toolbar: it must sit at button index 0.
		/// </summary>
		private const int HELP_ID = 32768;
		private const int PRIVACY_ID = 32832;
		private const int TASK_ID = 32896;
		private const int TOOLTIP_ID = 32960;
		private const int TOOLS_ID = 33024;
		/// <summary>
		/// Popup item id compared with activePopupId: a submenu with this id, opened under TASK_ID,
		/// gets advanced-bars items appended.
		/// </summary>
		private const uint POPUP_SERVICE = 41520;
		/// <summary>
		/// Private messages: WM_MENUBAR_TRACK is posted to the toolbar while a popup is tracked,
		/// and WM_MENUBAR_SETHOTITEM is answered by MenuBarWndProc.
		/// </summary>
		private const uint WM_MENUBAR_TRACK = 11817;
		private const uint WM_MENUBAR_SETHOTITEM = 11818;

		/// <summary>
		/// Subclassed windows, their replacement procedures and the procedures they replaced. Each
		/// delegate is pinned by a matching GCHandle, so the function pointer given to Windows
		/// stays valid while the subclass is installed.
		/// </summary>
		public IntPtr hwndITBarHost = IntPtr.Zero;
		public IntPtr hwndParent = IntPtr.Zero;
		internal IntPtr hwndMenuBar = IntPtr.Zero;
		public Win32.WndProc newITBarHostWndProc;
		public Win32.WndProc dynamicWndProc;
		public Win32.WndProc newParentWndProc;
		public Win32.WndProc newMenuBarWndProc;
		public IntPtr oldITBarHostWndProc = IntPtr.Zero;
		public IntPtr oldDynamicWndProc = IntPtr.Zero;
		public IntPtr oldParentWndProc = IntPtr.Zero;
		public IntPtr oldMenuBarWndProc = IntPtr.Zero;
		private bool disposed = false;
		public bool connected = false;
		private int domainID;
		private IRemoteModule module;
		private IRemoteModule2 module2;
		private bool modifyMenu = false;
		private bool releaseMenu = false;
		private bool releasePopupMenu = false;
		private bool menuVisible = false;
		private IntPtr activeMenu = IntPtr.Zero;
		private IntPtr activePopupMenu = IntPtr.Zero;
		/// <summary>
		/// Commands added to the open menu take ids from startId up to endId; WM_COMMAND,
		/// WM_MENUSELECT and the owner-draw checks only act on ids inside this range.
		/// </summary>
		private uint startId;
		private uint endId;
		private ADXIEMainMenu mainMenu;
		private ADXIECommands commandTools;
		/// <summary>
		/// Id of the popup item last highlighted, set in WM_MENUSELECT and reset to 0 on each
		/// selection change.
		/// </summary>
		private uint activePopupId = 0;
		private bool enableTracking = false;
		private int keyDirection = 0;
		/// <summary>
		/// Command id of the top-level button whose menu is open, or -1 before any. Handlers
		/// compare it with the *_ID constants to decide which owner adds items.
		/// </summary>
		private int activeCommand = -1;
		private bool statusTextChanged = false;
		private string statusText = string.Empty;
		/// <summary>
		/// Maps item ids to the items created for the open menu. Filled during WM_INITMENUPOPUP and
		/// read for status text, measuring and drawing.
		/// </summary>
		private SortedList activeMenuItems;
		private GCHandle newITBarHostWndProcHandle;
		private GCHandle dynamicWndProcHandle;
		private GCHandle newParentWndProcHandle;
		private GCHandle newMenuBarWndProcHandle;
		/// <summary>
		/// Client coordinates of the last left click on a child window, taken from WM_PARENTNOTIFY.
		/// </summary>
		private int lbuttonClickX = 0;
		private int lbuttonClickY = 0;

		public MainMenuSubClass(IRemoteModule module) {
			this.module = module;
			this.module2 = module as IRemoteModule2;
			// The first id handed out for added items comes from the module's assembly and type
			// identity, so different add-ins tend to get different ranges.
			this.startId = (uint)this.GetDefaultId();
			this.activeMenuItems = new SortedList();
		}
		~MainMenuSubClass() {
			this.Dispose(false);
		}
		public void Dispose() {
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
		/// <summary>
		/// Only an explicit Dispose clears the item map. A finalizer call does nothing, because
		/// other managed objects may already have been finalized.
		/// </summary>
		private void Dispose(bool disposing) {
			if (disposing && !disposed) {
				this.disposed = true;
				if (this.activeMenuItems != null) {
					this.activeMenuItems.Clear();
				}
			}
		}
		public ADXIEMainMenu MainMenu {
			get {
				return this.mainMenu;
			}
		}
		public bool ActiveMenu {
			get {
				return this.activeMenu != IntPtr.Zero;
			}
		}
		public bool MenuVisible {
			get {
				return this.menuVisible;
			}
		}
		private ADXIEAdvancedBarsManager GetABM() {
			if (this.module2 != null) {
				return this.module2.GetService((int)tagADXIEServices.adxiesService_AdvancedBarsManager) as ADXIEAdvancedBarsManager;
			}
			return null;
		}
		
		/// <summary>
		/// The three Disconnect methods each free the handle of one subclass, whose window is being
		/// destroyed. The object disposes itself once none of the three delegate handles is still
		/// allocated.
		/// </summary>
		private void DisconnectITBarHost() {
			if (this.newITBarHostWndProcHandle.IsAllocated) {
				this.newITBarHostWndProcHandle.Free();
			}
			if (!this.newParentWndProcHandle.IsAllocated && !this.newMenuBarWndProcHandle.IsAllocated) {
				this.Dispose();
			}
		}
		private void DisconnectMenuBar() {
			if (this.newMenuBarWndProcHandle.IsAllocated) {
				this.newMenuBarWndProcHandle.Free();
			}
			if (!this.newITBarHostWndProcHandle.IsAllocated && !this.newParentWndProcHandle.IsAllocated) {
				this.Dispose();
			}
		}
		private void DisconnectParent() {
			if (this.newParentWndProcHandle.IsAllocated) {
				this.newParentWndProcHandle.Free();
			}
			if (!this.newITBarHostWndProcHandle.IsAllocated && !this.newMenuBarWndProcHandle.IsAllocated) {
				this.Dispose();
			}
		}
		public IntPtr ReBarHandle {
			get {
				return this.hwndParent;
			}
		}
		public IntPtr MenuHandle {
			get {
				return this.hwndMenuBar;
			}
		}
		/// <summary>
		/// Connects once; further calls do nothing while connected is true. Handles passed as
		/// IntPtr.Zero are found by walking child windows. If no toolbar host is found, nothing is
		/// subclassed and connected stays false, so a later call can try again.
		/// </summary>
		public void ConnectTo(IntPtr hwndIEFrame, IntPtr hwndTabWindow, ADXIEMainMenu mainMenu, ADXIECommands commandTools, int ieVersion, IntPtr hwndITBarHost, IntPtr hwndMenuBar, IntPtr hwndRebar) {
			if (!this.connected) {
				this.mainMenu = mainMenu;
				this.commandTools = commandTools;
				// The thread of the tab window separates the toolbar host that belongs to this tab
				// from those of other frames in the same process.
				int currentThread = Win32.GetWindowThreadProcessId(hwndTabWindow, IntPtr.Zero);
				this.hwndITBarHost = hwndITBarHost;
				this.hwndMenuBar = hwndMenuBar;
				this.hwndParent = hwndRebar;
				if (this.hwndITBarHost == IntPtr.Zero) {
					IntPtr baseHWND = hwndIEFrame;
					// The callback returns false to stop enumeration at the first match and true
					// to keep looking. On version 7 and later the host is the InternetToolbarHost
					// created on the tab's thread; on older versions it is the first
					// ReBarWindow32.
					Win32.EnumWindowsCallback childProc = new Win32.EnumWindowsCallback((hWndEnum, param) => {
						StringBuilder sClassName = new StringBuilder(256);
						Win32.GetClassName(hWndEnum, sClassName, sClassName.Capacity);
						if (ieVersion >= 7) {
							if (Globals.CompareOBDELIXStrings(sClassName.ToString(), "InternetToolbarHost")) {
								int threadID = Win32.GetWindowThreadProcessId(hWndEnum, IntPtr.Zero);
								if (threadID == currentThread) {
									this.hwndITBarHost = hWndEnum;
									return false;
								}
							}
						}
						else if (Globals.CompareOBDELIXStrings(sClassName.ToString(), "ReBarWindow32")) {
							this.hwndITBarHost = hWndEnum;
							return false;
						}
						return true;
					});
					Win32.EnumChildWindows(baseHWND, childProc, (IntPtr)0);
				}
				if (this.hwndITBarHost != IntPtr.Zero) {
					if (this.hwndMenuBar == IntPtr.Zero) {
						IntPtr baseHWND = this.hwndITBarHost;
						// The menu toolbar is the first ToolbarWindow32 that has buttons and has
						// HELP_ID at index 0. Its parent becomes hwndParent, which ReBarHandle
						// exposes.
						Win32.EnumWindowsCallback childProc = new Win32.EnumWindowsCallback((hWndEnum, param) => {
							StringBuilder sClassName = new StringBuilder(256);
							Win32.GetClassName(hWndEnum, sClassName, sClassName.Capacity);
							if (Globals.CompareOBDELIXStrings(sClassName.ToString(), "ToolbarWindow32")) {
								int iCount = Win32.SendMessage(hWndEnum, Win32.TB_BUTTONCOUNT, (IntPtr)0, (IntPtr)0);
								if (iCount > 0) {
									int iIndex = Win32.SendMessage(hWndEnum, Win32.TB_COMMANDTOINDEX, (IntPtr)HELP_ID, (IntPtr)0);
									if (iIndex == 0) {
										this.hwndMenuBar = hWndEnum;
										this.hwndParent = Win32.GetParent(this.hwndMenuBar);
										return false;
									}
								}
							}
							return true;
						});
						Win32.EnumChildWindows(baseHWND, childProc, (IntPtr)0);
					}
					// On version 6 and earlier the frame window itself is subclassed instead of
					// the rebar found above, while the menu bar found under the rebar is kept.
					if (ieVersion <= 6) {
						this.hwndITBarHost = hwndIEFrame;
					}
					this.domainID = AppDomain.CurrentDomain.Id;
					this.newITBarHostWndProc = new Win32.WndProc(this.ITBarHostWndProc);
					// The GCHandle keeps the delegate reachable; if it were collected, Windows
					// would call through a dangling pointer.
					this.newITBarHostWndProcHandle = GCHandle.Alloc(this.newITBarHostWndProc);
					#pragma warning disable 618
					// The 32-bit process path sets the procedure with SetWindowLong and a 32-bit
					// pointer; otherwise SetWindowLongPtr takes the 64-bit value. The previous
					// procedure is saved so that every unhandled message can be passed on.
					if (this.module.Is32BitsProcess) {
						this.oldITBarHostWndProc = (IntPtr)Win32.SetWindowLong(this.hwndITBarHost, Win32.GWL_WNDPROC, Marshal.GetFunctionPointerForDelegate(this.newITBarHostWndProc).ToInt32());
					}
					else {
						this.oldITBarHostWndProc = (IntPtr)Win32.SetWindowLongPtr(this.hwndITBarHost, Win32.GWL_WNDPROC, Marshal.GetFunctionPointerForDelegate(this.newITBarHostWndProc).ToInt64());
					}
					#pragma warning restore 618					
					if (this.hwndMenuBar != IntPtr.Zero) {
						if (mainMenu != null) {
							// startId is passed by ref, so these initializers may advance it.
							// After this call, startId is the first id left for items added at
							// menu time.
							mainMenu.InitializeMenu(this.module, this.hwndMenuBar, ref this.startId);
						}
						if (commandTools != null) {
							commandTools.InitializeMenuCommands(this.module, this.hwndMenuBar, ref this.startId);
						}
					}
					this.connected = true;
				}
			}
		}
		/// <summary>
		/// Only the first item (position 0) is checked, and it decides for the whole menu. An empty
		/// menu, or a failed query, counts as not owner-drawn.
		/// </summary>
		private bool IsMenuOwnerDraw(IntPtr hmenu) {
			Win32.MENUITEMINFO mi = new Win32.MENUITEMINFO();
			mi.cbSize = (uint)Marshal.SizeOf(typeof(Win32.MENUITEMINFO));
			mi.fMask = (uint)Win32.MIIM_TYPE;
			if (Win32.GetMenuItemInfo(hmenu, 0, true, ref mi) && (mi.fType & (uint)Win32.MFT_OWNERDRAW) != 0) {
				return true;
			}
			return false;
		}
		[PermissionSet(SecurityAction.Assert, Name = "FullTrust")]
		private IntPtr ITBarHostWndProc(IntPtr hwnd, uint message, IntPtr wParam, IntPtr lParam)
		{
			// For WM_COMMAND the high word of wParam is the notification code, and 0 means a menu
			// item. The low word is the item id. For example, wParam 0x00008123 gives code 0 and
			// id 0x8123.
			if (message == Win32.WM_COMMAND) {
				int notifyCode = (int)((Int64)wParam >> 16);
				if (notifyCode == 0) {
					int itemId = (int)(((Int64)wParam) & (Int64)0xffff);
					if (itemId >= (long)this.startId && itemId <= (long)this.endId) {
						if (this.mainMenu != null) {
							// Only owners tied to the button that opened the menu are asked. The
							// first DoOnClick that returns true consumes the message, and 0 is
							// returned without calling the original procedure.
							foreach (ADXIEMainMenuItem item in this.mainMenu.Items) {
								if ((long)item.CommandId == this.activeCommand && item.DoOnClick((uint)itemId)) {
									return IntPtr.Zero;
								}
							}
						}
						if (this.commandTools != null) {
							if (this.activeCommand == TOOLTIP_ID && this.commandTools.DoOnClick((uint)itemId)) {
								return IntPtr.Zero;
							}
						}
						if ((this.module.GetIEVersion() >= 7) && (this.activeCommand == TASK_ID) && this.GetABM() != null) {
							if (this.GetABM().DoOnClickMenuItem((uint)itemId)) {
								return IntPtr.Zero;
							}
						}
					}
				}
			} else if (message == Win32.WM_PARENTNOTIFY) {
				// The low word of wParam is the child event. For a button-down, lParam holds x in
				// the low word and y in the high word.
				uint fwEvent = (((uint)wParam) & (uint)0xffff);
				if (fwEvent == Win32.WM_LBUTTONDOWN) {
					this.lbuttonClickX = (int)(((Int64)lParam) & (Int64)0xffff);
					this.lbuttonClickY = (int)(((Int64)lParam) >> 16);
				}
			} else if (message == Win32.WM_INITMENU) {
				if (this.module.IsActive) {
					// Finds the top-level button whose menu is opening. If no button is hot (-1),
					// the first checked button among the five known ids is used, and its index is
					// looked up by command id.
					int iCount = Win32.SendMessage(this.hwndMenuBar, Win32.TB_GETHOTITEM, (IntPtr)0, (IntPtr)0);
					if (iCount == -1) {
						uint sFlags = 0;
						if (Win32.SendMessage(this.hwndMenuBar, Win32.TB_ISBUTTONCHECKED, (IntPtr)HELP_ID, (IntPtr)0) > 0) {
							sFlags = HELP_ID;
						}
						else if (Win32.SendMessage(this.hwndMenuBar, Win32.TB_ISBUTTONCHECKED, (IntPtr)PRIVACY_ID, (IntPtr)0) > 0) {
							sFlags = PRIVACY_ID;
						}
						else if (Win32.SendMessage(this.hwndMenuBar, Win32.TB_ISBUTTONCHECKED, (IntPtr)TASK_ID, (IntPtr)0) > 0) {
							sFlags = TASK_ID;
						}
						else if (Win32.SendMessage(this.hwndMenuBar, Win32.TB_ISBUTTONCHECKED, (IntPtr)TOOLTIP_ID, (IntPtr)0) > 0) {
							sFlags = TOOLTIP_ID;
						}
						else if (Win32.SendMessage(this.hwndMenuBar, Win32.TB_ISBUTTONCHECKED, (IntPtr)TOOLS_ID, (IntPtr)0) > 0) {
							sFlags = TOOLS_ID;
						}
						if (sFlags != 0) {
							iCount = Win32.SendMessage(this.hwndMenuBar, Win32.TB_COMMANDTOINDEX, (IntPtr)sFlags, (IntPtr)0);
						}
					}
					if (iCount > -1) {
						int index = 0;
						int id = 0;
						if (this.module.Is32BitsProcess) {
							Win32.TBBUTTON_x86 tb = new Win32.TBBUTTON_x86();
							// TB_GETBUTTON fills a TBBUTTON whose layout differs between 32- and
							// 64-bit processes, so the matching structure is chosen. The index of
							// the button is converted back to its command id.
							index = Win32.SendMessage(this.hwndMenuBar, Win32.TB_GETBUTTON, (IntPtr)iCount, ref tb);
							id = tb.idCommand;
						}
						else {
							Win32.TBBUTTON_x64 tb = new Win32.TBBUTTON_x64();
							index = Win32.SendMessage(this.hwndMenuBar, Win32.TB_GETBUTTON, (IntPtr)iCount, ref tb);
							id = tb.idCommand;
						}
						if (index > 0) {
							if ((id == HELP_ID) || (id == PRIVACY_ID) || (id == TASK_ID) || (id == TOOLS_ID) || (id == TOOLTIP_ID)) {
								this.activeCommand = id;
								if (this.mainMenu != null) {
									ADXIEMainMenuItem item = this.mainMenu.GetMainItemById((uint)this.activeCommand);
									if (item != null) {
										// modifyMenu tells the next WM_INITMENUPOPUP that this is
										// the top-level menu of a tracked button and that items
										// should be added to it.
										this.modifyMenu = true;
										item.DoOnCreatePopupMenu(((IntPtr)wParam).ToInt64());
									}
								}
								if (this.commandTools != null && id == TOOLTIP_ID) {
									this.modifyMenu = true;
								}
							}
						}
					}
				}
			} else if (message == Win32.WM_INITMENUPOPUP) {
				IntPtr res = IntPtr.Zero;
				menuVisible = true;
				if (this.modifyMenu) {
					bool isOwnerDrawn = false;
					// The original procedure runs first so that the browser fills the menu with
					// its own items. The added items then go in relative to them.
					this.activeMenu = wParam;
					res = Win32.CallWindowProc(this.oldITBarHostWndProc, hwnd, (int)message, wParam, lParam);
					bool isMenuBarOwnerDraw = this.IsMenuOwnerDraw(this.activeMenu);
					try {
						// The ids handed out restart at startId each time a top-level menu opens.
						// Owners advance endId and position as they insert, and record each new
						// item in activeMenuItems.
						endId = startId;
						activeMenuItems.Clear();
						// New items go at the last separator of the menu, or at the end if there
						// is none.
						int position = GetDefaultPosition(wParam);
						if (this.mainMenu != null) {
							foreach (ADXIEMainMenuItem item in this.mainMenu.Items) {
								if ((long)item.CommandId == this.activeCommand) {
									releaseMenu = true;
									item.DoCreateMenuItems(((IntPtr)wParam).ToInt64(), activeMenuItems, isMenuBarOwnerDraw, ref position, ref endId);
									if (!isOwnerDrawn) {
										isOwnerDrawn = item.HasOwnerDrawItems;
									}
								}
							}
						}
						if (this.commandTools != null) {
							if (this.activeCommand == TOOLTIP_ID) {
								releaseMenu = true;
								commandTools.DoCreateMenuItems(((IntPtr)wParam).ToInt64(), activeMenuItems, isMenuBarOwnerDraw, false, ref position, ref endId);
								if (!isOwnerDrawn) {
									isOwnerDrawn = commandTools.HasOwnerDrawItems;
								}
							}
						}
					}
					finally {
						// Done in finally so that an exception while creating items still clears
						// modifyMenu and sets up drawing. Owner-draw mode is switched on only when
						// something actually needs it.
						this.modifyMenu = false;
						if (this.module.GetMenuHelper() != null) {
							(this.module.GetMenuHelper() as MenuDrawHelper).InitializeCustomDrawing(MenuMode.mmMainMenu, !isOwnerDrawn, !isMenuBarOwnerDraw);
						}
					}
				} else {
					bool isOur = false;
					if (this.mainMenu != null) {
						foreach (ADXIEMainMenuItem item in this.mainMenu.Items) {
							// Popups that belong to an added item are answered with 1 and are not
							// shown to the original procedure, which knows nothing about them.
							if (item.IsPopupHandleValid(((IntPtr)wParam).ToInt64())) {
								res = (IntPtr)1;
								isOur = true;
								break;
							}
						}
					}
					if (!isOur && this.commandTools != null) {
						if (this.activeCommand == TOOLTIP_ID && this.commandTools.IsPopupHandleValid(((IntPtr)wParam).ToInt64())) {
							res = (IntPtr)1;
							isOur = true;
						}
					}
					if (!isOur) {
						res = Win32.CallWindowProc(this.oldITBarHostWndProc, hwnd, (int)message, wParam, lParam);
						bool isOwnerDraw = this.IsMenuOwnerDraw(wParam);
						if ((this.module.GetIEVersion() >= 7) && (this.activePopupId == POPUP_SERVICE) && this.GetABM() != null) {
							this.activePopupMenu = wParam;
							try {
								if (this.activeCommand == TASK_ID) {
									releasePopupMenu = true;
									// endId is raised to at least startId so that the
									// advanced-bars ids follow any ids given out before. The items
									// go at the end of the service popup.
									if (endId < startId) endId = startId;
									int position = GetDefaultTaskPosition(wParam);
									this.GetABM().CreateMenuItems(((IntPtr)wParam).ToInt64(), activeMenuItems, isOwnerDraw, ref position, ref endId);
								}
							}
							finally {
								if (this.module.GetMenuHelper() != null) {
									(this.module.GetMenuHelper() as MenuDrawHelper).InitializeCustomDrawing(MenuMode.mmMainMenu, true, false);
								}
							}
						}
					}
				}
				return res;
			} else if (message == Win32.WM_UNINITMENUPOPUP) {
				menuVisible = false;
				// Items are released only when the menu closing is the one they were added to.
				// Submenus closing inside it leave them in place.
				if (this.releaseMenu && ((IntPtr)this.activeMenu == (IntPtr)wParam)) {
					try {
						if (this.mainMenu != null) {
							foreach (ADXIEMainMenuItem item in this.mainMenu.Items) {
								item.DoReleaseMenuItems(((IntPtr)wParam).ToInt64());
							}
						}
						if (this.commandTools != null) {
							if (this.activeCommand == TOOLTIP_ID) {
								commandTools.DoReleaseMenuItems(((IntPtr)wParam).ToInt64());
							}
						}
					}
					finally {
						// The flags and handles are cleared in finally, so a failed release does
						// not leave a stale menu handle that later messages would match.
						this.releaseMenu = false;
						this.activeMenu = IntPtr.Zero;
					}
				}
				if (this.releasePopupMenu && ((IntPtr)this.activePopupMenu == (IntPtr)wParam)) {
					try {
						if ((this.module.GetIEVersion() >= 7) && (this.activeCommand == TASK_ID) && this.GetABM() != null) {
							this.GetABM().ReleaseMenuItems(((IntPtr)wParam).ToInt64());
						}
					}
					finally {
						this.releasePopupMenu = false;
						this.activePopupMenu = IntPtr.Zero;
					}
				}
			} else if (message == Win32.WM_MENUSELECT) {
				// The status text set for the previous selection is cleared before the new
				// selection is looked at.
				this.activePopupId = 0;
				if (this.statusTextChanged) {
					module.SetStatusText(string.Empty);
					this.statusTextChanged = false;
				}
				IntPtr res = Win32.CallWindowProc(this.oldITBarHostWndProc, hwnd, (int)message, wParam, lParam);
				// The high word of wParam holds the MF_* flags of the selected item. For a popup
				// item the low word is its position, so the item is read by position; otherwise
				// the low word is the command id and is read by command.
				if ((((int)(wParam.ToInt64() >> 16)) & Win32.MF_HILITE) == Win32.MF_HILITE) {
					if ((((int)(wParam.ToInt64() >> 16)) & Win32.MF_POPUP) == Win32.MF_POPUP) {
						Win32.MENUITEMINFO miPopup = new Win32.MENUITEMINFO();
						miPopup.cbSize = (uint)Marshal.SizeOf(typeof(Win32.MENUITEMINFO));
						miPopup.fMask = (uint)(Win32.MIIM_DATA | Win32.MIIM_ID);
						int idx = (int)(wParam.ToInt64() & (Int64)0xffff);
						if (Win32.GetMenuItemInfo(lParam, (uint)idx, true, ref miPopup)) {
							this.activePopupId = miPopup.wID;
							if (miPopup.wID >= this.startId && miPopup.wID <= this.endId) {
								// The item's Description is shown in the browser status bar and
								// statusTextChanged is set, so the next selection clears it.
								IMenuItem menuItem = this.activeMenuItems[miPopup.wID] as IMenuItem;
								if (menuItem != null) {
									module.SetStatusText(menuItem.Description);
									this.statusTextChanged = true;
								}
							}
						}
					}
					else {
						int itemId = (int)(wParam.ToInt64() & (Int64)0xffff);
						if (itemId >= this.startId && itemId <= this.endId) {
							Win32.MENUITEMINFO miItem = new Win32.MENUITEMINFO();
							miItem.cbSize = (uint)Marshal.SizeOf(typeof(Win32.MENUITEMINFO));
							miItem.fMask = (uint)Win32.MIIM_DATA;
							if (Win32.GetMenuItemInfo(lParam, (uint)itemId, false, ref miItem)) {
								IMenuItem menuItem = this.activeMenuItems[(uint)itemId] as IMenuItem;
								if (menuItem != null) {
									module.SetStatusText(menuItem.Description);
									this.statusTextChanged = true;
								}
							}
						}
					}
				}
				return res;
			} else if (message == Win32.WM_NCDESTROY) {
				#pragma warning disable 618
				if (this.module.Is32BitsProcess) {
					Win32.SetWindowLong(hwnd, Win32.GWL_WNDPROC, this.oldITBarHostWndProc.ToInt32());
				}
				else {
					Win32.SetWindowLongPtr(hwnd, Win32.GWL_WNDPROC, this.oldITBarHostWndProc.ToInt64());
				}
				#pragma warning restore 618
				DisconnectITBarHost();
			}
			return Win32.CallWindowProc(this.oldITBarHostWndProc, hwnd, (int)message, wParam, lParam);
		}
		/// <summary>
		/// If the first item of the active menu is not owner-drawn, every item's type is replaced
		/// with MFT_OWNERDRAW, which drops any other type bits those items had.
		/// </summary>
		private void ModifyPopupMenu() {
			Win32.MENUITEMINFO mi = new Win32.MENUITEMINFO();
			mi.cbSize = (uint)Marshal.SizeOf(typeof(Win32.MENUITEMINFO));
			mi.fMask = (uint)Win32.MIIM_FTYPE;
			int count = Win32.GetMenuItemCount(this.activeMenu);
			if (count > 0) {
				if (Win32.GetMenuItemInfo(this.activeMenu, 0, true, ref mi)) {
					if ((mi.fType & (uint)Win32.MFT_OWNERDRAW) != (uint)Win32.MFT_OWNERDRAW) {
						for (int i = 0; i < count; i++) {
							mi.fType = (uint)Win32.MFT_OWNERDRAW;
							Win32.SetMenuItemInfo(this.activeMenu, (uint)i, true, ref mi);
						}
					}
				}
			}
		}
		/// <summary>
		/// Reads the item at the given position of the active menu. Returns an empty string if the
		/// query fails or gives no text pointer.
		/// </summary>
		private string GetItemText(uint id) {
			Win32.MENUITEMINFO mi = new Win32.MENUITEMINFO();
			mi.cbSize = (uint)Marshal.SizeOf(typeof(Win32.MENUITEMINFO));
			mi.fMask = Win32.MIIM_TYPE;
			if (Win32.GetMenuItemInfo(this.activeMenu, id, true, ref mi)) {
				if (mi.dwTypeData != IntPtr.Zero) {
					return Marshal.PtrToStringAuto(mi.dwTypeData);
				}
			}
			return string.Empty;
		}
		[PermissionSet(SecurityAction.Assert, Name = "FullTrust")]
		internal bool ProcessIEServerWndMessages(uint message, IntPtr hwnd, IntPtr wParam, IntPtr lParam)
		{
			if (message == Win32.WM_MEASUREITEM) {
				Win32.MEASUREITEMSTRUCT measureStruct = (Win32.MEASUREITEMSTRUCT)Marshal.PtrToStructure(lParam, typeof(Win32.MEASUREITEMSTRUCT));
				if ((measureStruct.CtlType == Win32.ODT_MENU) && (measureStruct.itemID >= this.startId && measureStruct.itemID <= this.endId)) {
					// Each call replaces dynamicWndProcHandle, freeing the handle allocated before
					// once its subclass has been removed.
					if (this.dynamicWndProcHandle.IsAllocated && this.oldDynamicWndProc == IntPtr.Zero) {
						// The previous one-shot subclass has already removed itself
						// (oldDynamicWndProc is zero), so its delegate can be unpinned before a
						// new one replaces it.
						this.dynamicWndProcHandle.Free();
					}
					this.dynamicWndProc = new Win32.WndProc(this.DynamicWndProc);
					this.dynamicWndProcHandle = GCHandle.Alloc(this.dynamicWndProc);
					#pragma warning disable 618
					if (this.module.Is32BitsProcess) {
						this.oldDynamicWndProc = (IntPtr)Win32.SetWindowLong(hwnd, Win32.GWL_WNDPROC, Marshal.GetFunctionPointerForDelegate(this.dynamicWndProc).ToInt32());
					}
					else {
						this.oldDynamicWndProc = (IntPtr)Win32.SetWindowLongPtr(hwnd, Win32.GWL_WNDPROC, Marshal.GetFunctionPointerForDelegate(this.dynamicWndProc).ToInt64());
					}
					#pragma warning restore 618
				}
			} else if (message == Win32.WM_DRAWITEM) {
				Win32.DRAWITEMSTRUCT drawStruct = (Win32.DRAWITEMSTRUCT)Marshal.PtrToStructure(lParam, typeof(Win32.DRAWITEMSTRUCT));
				if ((drawStruct.CtlType == Win32.ODT_MENU) && (drawStruct.itemID >= this.startId && drawStruct.itemID <= this.endId)) {
					if (this.dynamicWndProcHandle.IsAllocated && this.oldDynamicWndProc == IntPtr.Zero) {
						this.dynamicWndProcHandle.Free();
					}
					// Same one-shot install as for WM_MEASUREITEM, here for painting an added
					// item.
					this.dynamicWndProc = new Win32.WndProc(this.DynamicWndProc);
					this.dynamicWndProcHandle = GCHandle.Alloc(this.dynamicWndProc);
					#pragma warning disable 618
					if (this.module.Is32BitsProcess) {
						this.oldDynamicWndProc = (IntPtr)Win32.SetWindowLong(hwnd, Win32.GWL_WNDPROC, Marshal.GetFunctionPointerForDelegate(this.dynamicWndProc).ToInt32());
					}
					else {
						this.oldDynamicWndProc = (IntPtr)Win32.SetWindowLongPtr(hwnd, Win32.GWL_WNDPROC, Marshal.GetFunctionPointerForDelegate(this.dynamicWndProc).ToInt64());
					}
					#pragma warning restore 618
				}
			}
			return false;
		}
		[PermissionSet(SecurityAction.Assert, Name = "FullTrust")]
		private IntPtr DynamicWndProc(IntPtr hwnd, uint msg, IntPtr wParam, IntPtr lParam) {
			// Handles one measure or draw message and then puts the saved procedure back. Zeroing
			// oldDynamicWndProc marks the subclass as removed for ProcessIEServerWndMessages.
			// Measure and draw messages return 1 without reaching the original procedure; other
			// messages are passed on.
			IntPtr res = (IntPtr)1;
			if (msg == Win32.WM_MEASUREITEM) {
				try {
					Win32.MEASUREITEMSTRUCT measureStruct = (Win32.MEASUREITEMSTRUCT)Marshal.PtrToStructure(lParam, typeof(Win32.MEASUREITEMSTRUCT));
					if (this.module.GetMenuHelper() != null) {
						(this.module.GetMenuHelper() as MenuDrawHelper).DoMeasureItem(measureStruct, this.activeMenuItems);
						// The helper fills in the item size, and the struct is copied back into
						// lParam so that Windows reads the new width and height.
						Marshal.StructureToPtr(measureStruct, lParam, true);
					}
				}
				finally {
					if (this.oldDynamicWndProc != IntPtr.Zero) {
						#pragma warning disable 618
						if (this.module.Is32BitsProcess) {
							Win32.SetWindowLong(hwnd, Win32.GWL_WNDPROC, this.oldDynamicWndProc.ToInt32());
						}
						else {
							Win32.SetWindowLongPtr(hwnd, Win32.GWL_WNDPROC, this.oldDynamicWndProc.ToInt64());
						}
						#pragma warning restore 618
						this.oldDynamicWndProc = IntPtr.Zero;
					}
				}
			}
			else if (msg == Win32.WM_DRAWITEM) {
				try {
					Win32.DRAWITEMSTRUCT drawStruct = (Win32.DRAWITEMSTRUCT)Marshal.PtrToStructure(lParam, typeof(Win32.DRAWITEMSTRUCT));
					if (this.module.GetMenuHelper() != null) {
						(this.module.GetMenuHelper() as MenuDrawHelper).DoDrawItem(drawStruct, this.activeMenuItems);
					}
				}
				finally {
					if (this.oldDynamicWndProc != IntPtr.Zero) {
						#pragma warning disable 618
						if (this.module.Is32BitsProcess) {
							Win32.SetWindowLong(hwnd, Win32.GWL_WNDPROC, this.oldDynamicWndProc.ToInt32());
						}
						else {
							Win32.SetWindowLongPtr(hwnd, Win32.GWL_WNDPROC, this.oldDynamicWndProc.ToInt64());
						}
						#pragma warning restore 618
						this.oldDynamicWndProc = IntPtr.Zero;
					}
				}
			}
			else {
				res = Win32.CallWindowProc(this.oldDynamicWndProc, hwnd, (int)msg, wParam, lParam);
			}
			return res;
		}
		[PermissionSet(SecurityAction.Assert, Name = "FullTrust")]
		private IntPtr MenuBarWndProc(IntPtr hwnd, uint msg, IntPtr wParam, IntPtr lParam) {
			// Makes wParam the hot button: the hot item is first cleared with -1 so the change is
			// seen. A positive lParam is then sent as a key press to the toolbar. Only while
			// enableTracking is set is 1 returned; otherwise the message goes to the original
			// procedure.
			if (msg == WM_MENUBAR_SETHOTITEM) {
				if (this.enableTracking) {
					this.keyDirection = (int)lParam;
					Win32.SendMessage(hwnd, (uint)Win32.TB_SETHOTITEM, (IntPtr)(-1), (IntPtr)0);
					Win32.SendMessage(hwnd, (uint)Win32.TB_SETHOTITEM, wParam, (IntPtr)0);
					if (this.keyDirection > 0) {
						Win32.PostMessage(hwnd, Win32.WM_KEYDOWN, lParam, (IntPtr)0);
						Win32.PostMessage(hwnd, Win32.WM_KEYUP, lParam, (IntPtr)0);
					}
					return (IntPtr)1;
				}
			}
			else if (msg == Win32.WM_NCDESTROY) {
				#pragma warning disable 618
				if (this.module.Is32BitsProcess) {
					Win32.SetWindowLong(hwnd, Win32.GWL_WNDPROC, this.oldMenuBarWndProc.ToInt32());
				}
				else {
					Win32.SetWindowLongPtr(hwnd, Win32.GWL_WNDPROC, this.oldMenuBarWndProc.ToInt64());
				}
				#pragma warning restore 618
				DisconnectMenuBar();
			}
			return Win32.CallWindowProc(this.oldMenuBarWndProc, hwnd, (int)msg, wParam, lParam);
		}
		[PermissionSet(SecurityAction.Assert, Name = "FullTrust")]
		private IntPtr ParentWndProc(IntPtr hwnd, uint msg, IntPtr wParam, IntPtr lParam) {
			if (msg == Win32.WM_NOTIFY) {
				Win32.NMHDR nmhdr = new Win32.NMHDR();
				Marshal.PtrToStructure(lParam, nmhdr);
				// While tracking, moving onto another button stores that button's index. If the
				// button has a drop-down style, tracking stops and a Down-arrow press is posted to
				// open its menu.
				if (nmhdr.code == Win32.TBN_HOTITEMCHANGE) {
					if (this.enableTracking) {
						Win32.NMTBHOTITEM hot = (Win32.NMTBHOTITEM)Marshal.PtrToStructure(lParam, typeof(Win32.NMTBHOTITEM));
						if (hot.idNew != 0) {
							int index = Win32.SendMessage(nmhdr.hwndFrom, Win32.TB_COMMANDTOINDEX, (IntPtr)hot.idNew, (IntPtr)0);
							if (index != this.activeCommand) {
								this.activeCommand = index;

								Win32.TBBUTTONINFO tbi = new Win32.TBBUTTONINFO();
								tbi.cbSize = Marshal.SizeOf(tbi);
								tbi.dwMask = Win32.TBIF_STYLE;
								if (Win32.SendMessage(nmhdr.hwndFrom, Win32.TB_GETBUTTONINFO, (IntPtr)hot.idNew, ref tbi) >= 0) {
									if ((tbi.fsStyle & Win32.TBSTYLE_DROPDOWN) == Win32.TBSTYLE_DROPDOWN || (tbi.fsStyle & Win32.TBSTYLE_WHOLEDROPDOWN) == Win32.TBSTYLE_WHOLEDROPDOWN) {
										this.enableTracking = false;
										if (this.keyDirection != 0) {
											Win32.PostMessage(nmhdr.hwndFrom, Win32.WM_KEYDOWN, (IntPtr)Win32.VK_DOWN, (IntPtr)0);
											Win32.PostMessage(nmhdr.hwndFrom, Win32.WM_KEYUP, (IntPtr)Win32.VK_DOWN, (IntPtr)0);
										}
										else {
											Win32.RECT r = new Win32.RECT();
											if (Win32.SendMessage(nmhdr.hwndFrom, Win32.TB_GETRECT, (IntPtr)hot.idNew, ref r) > 0) {
												Win32.PostMessage(nmhdr.hwndFrom, Win32.WM_KEYDOWN, (IntPtr)Win32.VK_DOWN, (IntPtr)0);
												Win32.PostMessage(nmhdr.hwndFrom, Win32.WM_KEYUP, (IntPtr)Win32.VK_DOWN, (IntPtr)0);
												if (this.mainMenu != null && this.mainMenu.GetMainItemById((uint)hot.idNew) == null) {
													// The click point is packed with y in the high word
													// and x in the low word, just inside the button's
													// bottom-right corner. For example, Bottom 30 and
													// Right 80 give (29 << 16) | 79.
													int pos = (int)(((r.Bottom - 1) << 16) | (r.Right - 1));
													Win32.PostMessage(nmhdr.hwndFrom, Win32.WM_LBUTTONDOWN, (IntPtr)Win32.MK_LBUTTON, (IntPtr)pos);
													Win32.PostMessage(nmhdr.hwndFrom, Win32.WM_LBUTTONUP, IntPtr.Zero, (IntPtr)pos);
												}
											}
										}
									}
								}
							}
						}
					}
				}
				else if (nmhdr.code == Win32.TBN_DROPDOWN) {
					// NMTOOLBAR is laid out differently in 32- and 64-bit processes, so the
					// structure matching the process is read to get the button id.
					int item = 0;
					if (this.module.Is32BitsProcess) {
						item = ((Win32.NMTOOLBAR_x86)Marshal.PtrToStructure(lParam, typeof(Win32.NMTOOLBAR_x86))).iItem;
					}
					else {
						item = ((Win32.NMTOOLBAR_x64)Marshal.PtrToStructure(lParam, typeof(Win32.NMTOOLBAR_x64))).iItem;
					}
					if (this.mainMenu != null) {
						ADXIEMainMenuItem miInfo = this.mainMenu.GetMainItemById((uint)item);
						if (miInfo != null) {
							IntPtr new_menu = IntPtr.Zero;
							IntPtr ptr = IntPtr.Zero;
							MainMenuMessageFilterHook hook = null;
							try {
								new_menu = IntPtr.Zero;
								if (new_menu != IntPtr.Zero) {
									Win32.RECT r = new Win32.RECT();
									Win32.TPMPARAMS tpm = new Win32.TPMPARAMS();
									Win32.SendMessage(nmhdr.hwndFrom, Win32.TB_GETRECT, (IntPtr)miInfo.CommandId, ref r);
									Win32.MapWindowPoints(nmhdr.hwndFrom, IntPtr.Zero, ref r, 2);
									tpm.cbSize = (uint)Marshal.SizeOf(typeof(Win32.TPMPARAMS));
									tpm.rcExclude = r;
									if (SystemInformation.IsHotTrackingEnabled) {
										IntPtr msgPtr = IntPtr.Zero;
										try {
											msgPtr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(Win32.Msg)));
											// Pending messages for the toolbar are removed before
											// tracking starts, so queued input is not applied to
											// the new popup.
											while (Win32.PeekMessage(msgPtr, nmhdr.hwndFrom, 0, 0, Win32.PM_REMOVE))
												;
										}
										finally {
											if (msgPtr != IntPtr.Zero) {
												Marshal.FreeHGlobal(msgPtr);
											}
										}

										hook = new MainMenuMessageFilterHook();
										hook.ActiveCommand = Win32.SendMessage(nmhdr.hwndFrom, Win32.TB_COMMANDTOINDEX, (IntPtr)(long)miInfo.CommandId, (IntPtr)0);
										this.activeCommand = hook.ActiveCommand;
										Win32.SendMessage(nmhdr.hwndFrom, Win32.TB_SETHOTITEM, (IntPtr)this.activeCommand, (IntPtr)0);
										hook.ConnectTo(new_menu, nmhdr.hwndFrom);
										Win32.HiliteMenuItem(nmhdr.hwndFrom, new_menu, 0, (uint)(Win32.MF_HILITE | Win32.MF_BYPOSITION));
										Win32.PostMessage(nmhdr.hwndFrom, WM_MENUBAR_TRACK, IntPtr.Zero, IntPtr.Zero);
									}
									int res = Win32.TrackPopupMenuEx(new_menu, (uint)(Win32.TPM_VERTICAL | Win32.TPM_NONOTIFY | Win32.TPM_RETURNCMD), r.Left, r.Bottom, nmhdr.hwndFrom, ref tpm);
								}
							}
							finally {
								if (hook != null) {
									// The hook records whether hot tracking should continue after
									// the popup closes, and that value sets enableTracking before
									// the hook is disposed.
									this.enableTracking = hook.HotTrackEnabled;
									hook.Dispose();
								}
								Marshal.FreeHGlobal(ptr);
							}
							return IntPtr.Zero;
						}
					}
				}
			}
			else if (msg == Win32.WM_NCDESTROY) {
				#pragma warning disable 618
				if (this.module.Is32BitsProcess) {
					Win32.SetWindowLong(hwnd, Win32.GWL_WNDPROC, this.oldParentWndProc.ToInt32());
				}
				else {
					Win32.SetWindowLongPtr(hwnd, Win32.GWL_WNDPROC, this.oldParentWndProc.ToInt64());
				}
				#pragma warning restore 618
				DisconnectParent();
			}
			return Win32.CallWindowProc(this.oldParentWndProc, hwnd, (int)msg, wParam, lParam);
		}
		/// <summary>
		/// Sums each byte times its 1-based position, once over the public key token and once over
		/// the type GUID. For example, token bytes {2, 3} give 2*1 + 3*2 = 8. The GUID sum is added
		/// only if the total plus 100 still fits in a short; otherwise the token sum alone is used.
		/// </summary>
		private short GetDefaultId() {
			short local = 0;
			short global = 0;
			byte[] pkToken = this.module.GetType().Assembly.GetName().GetPublicKeyToken();
			int i;
			if (pkToken != null) {
				for (i = 0; i < pkToken.Length; i++) {
					global += (short)(pkToken[i] * (i + 1));
				}
			}
			byte[] ga = this.module.GetType().GUID.ToByteArray();
			for (i = 0; i < ga.Length; i++) {
				local += (short)(ga[i] * (i + 1));
			}
			if (((int)global + (int)local + 100) <= short.MaxValue) {
				global += local;
			}
			return global;
		}
		/// <summary>
		/// Returns the position of the last separator, or the item count if there is none, and 0
		/// for an empty menu. For example, items A, separator, B, separator, C give 3.
		/// </summary>
		private int GetDefaultPosition(IntPtr hmenu) {
			int pos = 0;
			Win32.MENUITEMINFO mi = new Win32.MENUITEMINFO();
			mi.cbSize = (uint)Marshal.SizeOf(typeof(Win32.MENUITEMINFO));
			mi.fMask = (uint)Win32.MIIM_FTYPE;
			int count = Win32.GetMenuItemCount(hmenu);
			if (count > 0) {
				pos = count;
				for (int i = 0; i < count; i++) {
					if (Win32.GetMenuItemInfo(hmenu, (uint)i, true, ref mi) && (mi.fType & (uint)Win32.MFT_SEPARATOR) == (uint)Win32.MFT_SEPARATOR) {
						pos = i;
					}
				}
			}
			return pos;
		}
		/// <summary>
		/// Returns the item count, so task items are appended at the end of the menu.
		/// </summary>
		private int GetDefaultTaskPosition(IntPtr hmenu) {
			Win32.MENUITEMINFO mi = new Win32.MENUITEMINFO();
			mi.cbSize = (uint)Marshal.SizeOf(typeof(Win32.MENUITEMINFO));
			mi.fMask = (uint)Win32.MIIM_FTYPE;
			return Win32.GetMenuItemCount(hmenu);
		}
	}
}
