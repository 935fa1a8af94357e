/*
 * Builds browser commands from its control collection in two forms: toolbar buttons and
 * context-menu items. InitializeCommands derives a command id base from the module assembly's
 * public key token and type GUID, and gives each command that base plus its index. While the main
 * window's shared tables are still empty, it also records button data and images in them.
 * DoCreateMenuItems inserts a separator and each visible command into a native popup menu,
 * recursing into submenus. It keeps the id-to-item map that DoOnClick dispatches through and
 * DoReleaseMenuItems tears down. Release acts only on the menu handle recorded at creation.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Windows.Forms;
using ObroVik.Projects.Common;

namespace ObroVik.IE
{
    /// <summary>
    /// Represents IE Commands toolbar.
    /// </summary>
    [ToolboxBitmap(typeof(ObroVik.IE.ADXIECommands), "Commands.bmp")]
    [ComVisible(false)]
    [System.ComponentModel.DesignTimeVisible(true)]
    [System.ComponentModel.ToolboxItem(false)]
    public sealed class ADXIECommands : System.ComponentModel.Component
    {
        /// <summary>
        /// Guards Dispose so the owned collection and separator are disposed only once.
        /// </summary>
        private bool disposed;
        private ADXIECommandsControlCollection controls;
        /// <summary>
        /// Module set by either initializer; used to reach the main window and to report errors.
        /// </summary>
        private IRemoteModule ieModule;

        private IntPtr handle = IntPtr.Zero;
        /// <summary>
        /// Popup menu that received items from DoCreateMenuItems, or zero when none is held;
        /// DoReleaseMenuItems acts only on this handle.
        /// </summary>
        private IntPtr menuHandle = IntPtr.Zero;
        /// <summary>
        /// Base command id, exposed as Id; each toolbar command id is this value plus the control's
        /// index.
        /// </summary>
        private short tokenSum = 0;

        private ImageList normalImages;
        private ImageList largeImages;

        /// <summary>
        /// Set while a menu is built, as soon as any inserted item reports an image.
        /// </summary>
        private bool hasOwnerDrawItems;
        /// <summary>
        /// Maps menu command ids to the objects that own them: the separator, every visible
        /// top-level command, and the leaf items of submenus. DoOnClick dispatches through this
        /// map, and DoReleaseMenuItems removes its ids from the menu.
        /// </summary>
        private SortedList menuItemsList;
        /// <summary>
        /// Maps submenu handles to the items that own them, for IsPopupHandleValid.
        /// </summary>
        private SortedList submenuHandlesList;
        /// <summary>
        /// Set while DoOnClick runs a handler; a nested click arriving during that time is ignored
        /// and returns false.
        /// </summary>
        private bool inUse;

        /// <summary>
        /// Separator inserted ahead of this component's commands in each context menu it builds.
        /// </summary>
        private ADXIESeparatorMenuItem menuSeparator;

        /// <summary>
		/// Create an instance of ADXIECommands control.
		/// </summary>
		public ADXIECommands()
		{
			InitializeComponent();
		}
		/// <summary>
		/// Create an instance of ADXIECommands control and register it with the specified container.
		/// </summary>
		/// <param name="container">An object that implements IContainer and represents the container of the component.</param>
		public ADXIECommands(System.ComponentModel.IContainer container)
		{
            container.Add(this);
			InitializeComponent();
            
		}

        /// <summary >
        /// Occurs when the commands are created.
        /// </summary>
        [System.ComponentModel.Description("Occurs when the commands are created.")]
        public event EventHandler OnCreateCommands;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && !disposed)
            {
                disposed = true;
                if (this.controls != null)
                    this.controls.Dispose();
                if (this.menuSeparator != null)
                    this.menuSeparator.Dispose();
            }
            base.Dispose(disposing);
        }

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support.
		/// The contents of this method may not be modified.
		/// </summary>
		private void InitializeComponent()
		{
			this.controls = new ADXIECommandsControlCollection(this);
            this.menuItemsList = new SortedList();
            this.submenuHandlesList = new SortedList();
            this.menuSeparator = new ADXIESeparatorMenuItem();
		}
		#endregion

        #region Properties

        /// <summary>
        /// Provides access to the collection of commands on IE Commands toolbar.
        /// </summary>
        [Browsable(true)]
        [Description("Controls on the IE Commands toolbar.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Editor(typeof(ADXIECommandsCollectionEditor2), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter("ObroVik.IE.Design.ADXIECommandsControlCollectionConverter, ObroVik.IE.Design")]
        public ADXIECommandsControlCollection Controls
        {
            get { lock (this) { return controls; } }
            set { lock (this) { controls = value; } }
        }

        /// <summary>
        /// An ImageList component providing images for command bar buttons.
        /// </summary>
        [Browsable(true)]
        [Description("An ImageList component providing images for command bar buttons.")]
        [DefaultValue(null)]
        [RefreshProperties(RefreshProperties.Repaint)]
        public ImageList NormalImages
        {
            get { lock (this) { return normalImages; } }
            set { lock (this) { normalImages = value; } }
        }
        /// <summary>
        /// An ImageList with images for command bar buttons.
        /// </summary>
        [Browsable(true)]
        [Description("An ImageList component providing images for command bar buttons.")]
        [DefaultValue(null)]
        [RefreshProperties(RefreshProperties.Repaint)]
        public ImageList LargeImages
        {
            get { lock (this) { return largeImages; } }
            set { lock (this) { largeImages = value; } }
        }

        [Browsable(false)]
        public IntPtr Handle
        {
            get { lock (this) { return handle; } }
        }

        #endregion

        /// <summary>
        /// Stores the toolbar handle and module, assigns command ids, and fills the main window's
        /// shared tables when they are empty. It then raises OnCreateCommands, even when there are
        /// no controls or no main window entry.
        /// </summary>
        internal void InitializeCommands(IRemoteModule module, IntPtr handle)
        {
            this.handle = handle;
            this.ieModule = module;

            if (this.controls.Count > 0)
            {
                // Shared per-window state is looked up by the module's main window handle; without
                // an entry, no ids are assigned.
                MainThreadWindows mainWindow = MainThreadWindows.CurrentInstance[this.ieModule.GetMainWindowHandle().ToInt64()] as MainThreadWindows;
                if (mainWindow != null)
                {
                    short addinId = 0;
                    // The id base sums the bytes of the public key token, each weighted by its
                    // position: bytes {2, 3} add 2*1 + 3*2 = 8.
                    byte[] btts = ieModule.GetType().Assembly.GetName().GetPublicKeyToken();
                    
                    if (btts != null)
                    {
                        for (int ix = 0; ix < btts.Length; ix++)
                        {
                            this.tokenSum += (short)(btts[ix] * (ix + 1));
                        }
                    }

                    // The GUID of the module's type is folded in the same way into addinId.
                    byte[] bts = this.ieModule.GetType().GUID.ToByteArray();
                    for (int ix = 0; ix < bts.Length; ix++)
                    {
                        addinId += (short)(bts[ix] * (ix + 1));
                    }

                    // The sum is computed in int, so addinId is added only if at least 100 ids of
                    // room remain below short.MaxValue. Example: tokenSum 30000 and addinId 3000
                    // give 33100, so addinId is dropped and ids start at 30000.
                    if (this.tokenSum + addinId + 100 <= short.MaxValue)
                    {
                        this.tokenSum += addinId;
                    }

                    // Only a component that finds the table empty fills it with button data and
                    // images. When entries already exist, the loop below just assigns ids, and
                    // both paths give the id tokenSum + index.
                    if (mainWindow.CommandsInfo.Count == 0)
                    {
                        // The button struct layout differs between 32-bit and 64-bit processes, so
                        // each process kind fills its own struct type and its own field of the
                        // info.
                        if (this.ieModule.Is32BitsProcess)
                        {
                            for (int ix = 0; ix < this.Controls.Count; ix++)
                            {
                                ADXIECustomCommand control = this.Controls[ix];
                                int id = this.tokenSum + ix;
                                control.IEModule = this.ieModule;
                                control.SetCommandId(id);

                                Win32.TBBUTTON_x86 button = new Win32.TBBUTTON_x86();
                                button.fsState = control.GetState();
                                button.fsStyle = control.GetStyle();
                                button.idCommand = id;
                                // Allocates an unmanaged copy of the caption; the pointer is kept
                                // in the stored button.
                                button.iString = Marshal.StringToHGlobalAuto(control.Caption);
                                button.iBitmap = -1;

                                ADXIECommandInfo info = new ADXIECommandInfo();
                                info.tooltip = control.ToolTip;
                                info.defaultImageIndex = -1;
                                info.largeImage = control.LargeImage;
                                info.normalImage = control.NormalImage;
                                info.btn_x86 = button;

                                // Keyed by the same id that was set on the control and on the
                                // button.
                                mainWindow.CommandsInfo[id] = info;
                            }
                        }
                        else
                        {
                            for (int ix = 0; ix < this.Controls.Count; ix++)
                            {
                                ADXIECustomCommand control = this.Controls[ix];
                                int id = this.tokenSum + ix;
                                control.IEModule = this.ieModule;
                                control.SetCommandId(id);

                                Win32.TBBUTTON_x64 button = new Win32.TBBUTTON_x64();
                                button.fsState = control.GetState();
                                button.fsStyle = control.GetStyle();
                                button.idCommand = id;
                                button.iString = Marshal.StringToHGlobalAuto(control.Caption);
                                button.iBitmap = -1;

                                ADXIECommandInfo info =  new ADXIECommandInfo();
                                info.tooltip = control.ToolTip;
                                info.defaultImageIndex = -1;
                                info.largeImage = control.LargeImage;
                                info.normalImage = control.NormalImage;
                                info.btn_x64 = button;

                                mainWindow.CommandsInfo[id] = info;
                            }
                        }

                        if (this.NormalImages != null)
                        {
                            for (int ix = 0; ix < this.NormalImages.Images.Count; ix++)
                            {
                                Bitmap _bmp = null;
                                try
                                {
                                    // GetHbitmap creates a separate GDI bitmap handle, which stays
                                    // valid after the clone is disposed; the shared list keeps
                                    // that handle.
                                    _bmp = this.NormalImages.Images[ix].Clone() as Bitmap;
                                    mainWindow.ImageList16.Add(_bmp.GetHbitmap());
                                }
                                finally
                                {
                                    if (_bmp != null)
                                    {
                                        _bmp.Dispose();
                                    }
                                }
                            }
                        }

                        if (this.LargeImages != null)
                        {
                            for (int ix = 0; ix < this.LargeImages.Images.Count; ix++)
                            {
                                Bitmap _bmp = null;
                                try
                                {
                                    _bmp = this.LargeImages.Images[ix].Clone() as Bitmap;
                                    mainWindow.ImageList24.Add(_bmp.GetHbitmap());
                                }
                                finally
                                {
                                    if (_bmp != null)
                                    {
                                        _bmp.Dispose();
                                    }
                                }
                            }
                        }

                        // The two shared lists are padded to equal length with a placeholder
                        // bitmap. Example: 5 small and 3 large images give imageCount 2, so two
                        // copies of the large placeholder go into ImageList24.
                        if (mainWindow.ImageList16.Count != mainWindow.ImageList24.Count)
                        {
                            Bitmap bmp = null;
                            ArrayList imgList = null;
                            try
                            {
                                int imageCount = mainWindow.ImageList16.Count - mainWindow.ImageList24.Count;
                                // A negative difference means the small list is the shorter one,
                                // so it is padded instead.
                                if (imageCount < 0)
                                {
                                    imageCount *= -1;
                                    imgList = mainWindow.ImageList16;
                                    bmp = Utilities.GetEmbeddedBitmap("ObroVik.IE.smallface.ico");
                                }
                                else
                                {
                                    imgList = mainWindow.ImageList24;
                                    bmp = Utilities.GetEmbeddedBitmap("ObroVik.IE.largeface.ico");
                                }

                                for (int ix = 0; ix < imageCount; ix++)
                                {
                                    // Each pass creates a new GDI handle from the same bitmap, so
                                    // every padding entry is its own handle.
                                    imgList.Add(bmp.GetHbitmap());
                                } // for
                            }
                            finally
                            {
                                if (bmp != null)
                                {
                                    bmp.Dispose();
                                }
                            }
                        }
                    }
                    else
                    {
                        for (int ix = 0; ix < this.Controls.Count; ix++)
                        {
                            ADXIECustomCommand control = this.Controls[ix];
                            int id = this.tokenSum + ix;
                            control.IEModule = this.ieModule;
                            control.SetCommandId(id);
                        }
                    }
                }
            }

            // Handler exceptions are wrapped and passed to the module's error reporting instead of
            // leaving this method.
            if (this.OnCreateCommands != null)
            {
                try
                {
                    this.OnCreateCommands(this, EventArgs.Empty);
                }
                catch (System.Exception ex)
                {
                    IEModule.DoError(this, ADXIEExternalException.Wrap(ex));
                }
            }
        }

        /// <summary>
        /// Menu-only setup: the toolbar handle is cleared, and each command gets the normal images,
        /// compatible mode and the module before OnCreateCommands is raised. No command ids are
        /// assigned here; menu ids come from DoCreateMenuItems.
        /// </summary>
        internal void InitializeMenuCommands(IRemoteModule module, IntPtr handle, ref uint startId)
        {
            this.handle = IntPtr.Zero;
            this.ieModule = module;

            foreach (ADXIECustomCommand control in this.Controls)
            {
                control.SetImageList(this.normalImages);
                control.SetCompatibleMode(true);
                control.IEModule = this.ieModule;
            }

            if (this.OnCreateCommands != null)
            {
                try
                {
                    this.OnCreateCommands(this, EventArgs.Empty);
                }
                catch (System.Exception ex)
                {
                    IEModule.DoError(this, ADXIEExternalException.Wrap(ex));
                }
            }
        }

        #region Context Menu

        internal IRemoteModule IEModule
        {
            get { return ieModule; }
        }
        internal short Id
        {
            get { return tokenSum; }
        }
        internal bool HasOwnerDrawItems
        {
            get { return hasOwnerDrawItems; }
        }

        /// <summary>
        /// Adds this component's separator and visible commands to the popup menu hMenu, starting
        /// at defPos. nextId is incremented before each item, and defPos only after a successful
        /// insert, so the items stay contiguous. With nextId 100 and defPos 3, the separator gets
        /// id 101 at position 3 and the first visible command gets id 102 at position 4. Errors are
        /// reported, not thrown.
        /// </summary>
        internal void DoCreateMenuItems(long hMenu, SortedList activeMenuItems, bool useOwnerDraw, bool compatibleMode, ref int defPos, ref uint nextId)
        {
            if (hMenu != 0)
            {
                bool defInserted = false;
                try
                {
                    hasOwnerDrawItems = false;
                    ADXIECustomCommand item = null;
                    Win32.MENUITEMINFO info = new Win32.MENUITEMINFO();

                    // The id map is rebuilt for each menu, so ids from an earlier menu stop
                    // resolving.
                    this.menuItemsList.Clear();

                    info = this.menuSeparator.GetMenuItemInfo(++nextId, useOwnerDraw, compatibleMode);
                    this.menuItemsList[info.wID] = this.menuSeparator;

                    if (Win32.InsertMenuItem(
                         (IntPtr)hMenu
                        , (uint)defPos
                        , true
                        , ref info))
                    {
                        defPos++;
                        defInserted = true;
                    }

                    for (int ix = 0; ix < this.Controls.Count; ix++)
                    {
                        item = Controls[ix];
                        item.IEModule = IEModule;
                        if (item.Visible)
                        {
                            info = item.GetMenuItemInfo(++nextId, useOwnerDraw);
                            if (item.IsParent)
                            {
                                // Children go into the submenu before the parent is inserted into
                                // hMenu, so the submenu is complete when it appears.
                                ProcessMenuItems(item.Items, info, activeMenuItems, useOwnerDraw, compatibleMode, ref nextId);
                                this.submenuHandlesList[(long)info.hSubMenu] = item;
                            }

                            this.menuItemsList[info.wID] = item;

                            if (Win32.InsertMenuItem(
                                 (IntPtr)hMenu
                                , (uint)defPos
                                , true
                                , ref info))
                            {
                                defPos++;
                                defInserted = true;
                                // Only successfully inserted items reach the caller's
                                // activeMenuItems.
                                activeMenuItems[info.wID] = item;
                                if (!hasOwnerDrawItems)
                                    hasOwnerDrawItems = item.GetHasImage();
                            }
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    IEModule.DoError(this, ex);
                }
                finally
                {
                    // menuHandle is set only if something was inserted, which lets
                    // DoReleaseMenuItems recognise this menu later.
                    if (defInserted)
                    {
                        menuHandle = (IntPtr)hMenu;
                    }
                }
            }
        }
        /// <summary>
        /// Fills the submenu of parentInfo with the visible items of collection, recursing into
        /// nested submenus. An item's Position is used only when it lies between 0 and its own
        /// index: with Position 0 the third item (index 2) goes to the front, while Position 5
        /// leaves it at index 2. Leaf ids go into menuItemsList; parents are tracked only by
        /// submenu handle.
        /// </summary>
        private void ProcessMenuItems(ADXIEMenuItemCollection collection, ObroVik.IE.Win32.MENUITEMINFO parentInfo, SortedList activeMenuItems, bool useOwnerDraw, bool compatibleMode, ref uint nextId)
        {
            int pos;
            ADXIECustomMenuItem item;
            Win32.MENUITEMINFO info = new Win32.MENUITEMINFO();
            for (int ix = 0; ix < collection.Count; ix++)
            {
                item = collection[ix];
                item.IEModule = IEModule;
                pos = ix;
                if ((item.Position >= 0) && (item.Position <= pos))
                {
                    pos = item.Position;
                }
                if (item.Visible)
                {
                    info = item.GetMenuItemInfo(++nextId, useOwnerDraw, compatibleMode);
                    if (item.IsParent)
                    {
                        ProcessMenuItems(item.Items, info, activeMenuItems, useOwnerDraw, compatibleMode, ref nextId);
                        this.submenuHandlesList[(long)info.hSubMenu] = item;
                    }
                    else
                    {
                        this.menuItemsList[info.wID] = item;
                    }
                    if (Win32.InsertMenuItem(
                              parentInfo.hSubMenu
                            , (uint)pos
                            , true
                            , ref info))
                    {
                        activeMenuItems[info.wID] = item;
                        if (!hasOwnerDrawItems)
                            hasOwnerDrawItems = item.GetHasImage();
                    }
                }
            }
        }

        internal bool IsPopupHandleValid(long hPopup)
        {
            // Tells whether a popup handle belongs to a submenu this component built.
            return this.submenuHandlesList != null && this.submenuHandlesList.ContainsKey(hPopup);
        }
        /// <summary>
        /// Undoes DoCreateMenuItems for the menu it recorded; any other handle returns false and
        /// leaves that menu untouched.
        /// </summary>
        internal bool DoReleaseMenuItems(long hMenu)
        {
            if ((hMenu != 0) && (menuHandle != IntPtr.Zero) && (hMenu == (long)menuHandle))
            {
                try
                {
                    uint handle = 0;
                    int position = 0;
                    IntPtr menu = IntPtr.Zero;

                    for (int ix = 0; ix < this.menuItemsList.GetKeyList().Count; ix++)
                    {
                        handle = (uint)((uint)this.menuItemsList.GetKeyList()[ix]);

                        // A negative position means the id is not in this menu, so it is skipped.
                        position = Win32.GetMenuPosFromID(menuHandle, handle);
                        if (position >= 0)
                        {
                            menu = Win32.GetSubMenu(menuHandle, position);
                            if (menu != IntPtr.Zero)
                            {
                                // RemoveMenu does not destroy an item's submenu, so the submenu is
                                // destroyed first to free its handle.
                                Win32.DestroyMenu(menu);
                            }
                            // The position is looked up again for each id because earlier removals
                            // shift the items after them.
                            Win32.RemoveMenu(menuHandle, (uint)position, Win32.MF_BYPOSITION);
                        }
                    }

                    this.submenuHandlesList.Clear();
                }
                catch (System.Exception ex)
                {
                    IEModule.DoError(this, ex);
                }
                finally
                {
                    // Cleared even after an error, so a second release of the same menu returns
                    // false.
                    menuHandle = IntPtr.Zero;
                }

                // True means the menu was this component's, even if cleanup reported an error.
                return true;
            }

            return false;
        }
        /// <summary>
        /// Runs the click handler of the item mapped to itemId. Returns true whenever the id is
        /// mapped, even if the handler throws or the object is of neither kind handled below.
        /// Unmapped ids, and clicks arriving during another click, return false.
        /// </summary>
        internal bool DoOnClick(uint itemId)
        {
            bool result = false;

            if (!inUse)
            {
                inUse = true;
                try
                {
                    if (this.menuItemsList.ContainsKey(itemId))
                    {
                        result = true;
                        object obj = this.menuItemsList[itemId];
                        if (obj is ADXIEMenuItem)
                        {
                            ((ADXIEMenuItem)obj).DoOnClick(null, null);
                        }
                        else
                            if (obj is ADXIECommandButton)
                            {
                                ((ADXIECommandButton)obj).DoOnClick(true);
                            }
                    }
                }
                catch (System.Exception ex)
                {
                    IEModule.DoError(this, ADXIEExternalException.Wrap(ex));
                }
                finally
                {
                    inUse = false;
                }
            }

            return result;
        }

        #endregion
    }
} // namespace ObroVik.IE
