/*
 * A sealed command-type Internet Explorer menu item holds a caption, description, check, radio and
 * enabled state, a shortcut and an image, and turns them into a Win32 MENUITEMINFO. Public
 * properties write fields under a lock on the item, while the internal Get* accessors read the
 * same fields for the menu code. GetMenuItemInfo records the id it is given and frees the bitmap
 * cached on the previous call. It then refills mdata with text, shortcut text, description, a
 * cloned bitmap and type flags, and picks owner-draw when an image is ready or owner drawing is
 * requested. Clicks come in through DoOnClick, which raises OnClick and then OnClickEx, and
 * Dispose releases the cached bitmap.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;

namespace ObroVik.IE
{
    /// <exclude/>
    [ComVisible(false)]
    [Designer(typeof(ADXIEMenuItemDesigner))]
    [ToolboxItem(false)]
    [DesignTimeVisible(false)]
    public sealed class ADXIEMenuItem : ObroVik.IE.ADXIECustomMenuItem
    {
        /// <summary>
        /// Adding the item to the designer container lets the container dispose it together with
        /// its other components.
        /// </summary>
        public ADXIEMenuItem(System.ComponentModel.IContainer container)
        {
            container.Add(this);
            InitializeComponent();
        }

        public ADXIEMenuItem()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Makes Dispose(true) free the cached bitmap only once, while base.Dispose still runs on
        /// every call.
        /// </summary>
        bool disposed = false;
        protected override void Dispose(bool disposing)
        {
            if (disposing && !this.disposed)
            {
                this.disposed = true;
                FreeCustomData();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
        }

        #region Custom properties

        /// <exclude/>
        [Browsable(false)]
        public override ObroVik.IE.ADXIEMenuItemCollection Items
        {
            // A command item has no submenu, so Items always reads null and any value assigned to
            // it is dropped.
            get { return null; }
            set { }
        }

        /// <summary>
        /// Returns or <strong>sets</strong> a <strong>String</strong> value that represents the item caption.
        /// </summary>
        [Browsable(true),
        DefaultValue(""),
        Localizable(true),
        Description("Returns or sets a string value that represents the item caption.")]
        public override string Caption
        {
            // Like the other public properties, Caption locks on the item itself, but the internal
            // Get* methods read the backing fields without that lock.
            get { lock (this) { return this.caption; } }
            set { lock (this) { this.caption = value; } }
        }

        /// <summary>
        /// Returns or <strong>sets</strong> an <strong>Integer</strong> value that represents the index of
        /// an image in the ImageList specified by the ImageList property.
        /// </summary>
        /// <remarks>Use the -1 value for no image.</remarks>
        
        [DefaultValue(-1), TypeConverter("ObroVik.IE.Design.AdvancedImageIndexConverter, ObroVik.IE.Design"),
        Editor("ObroVik.IE.Design.OBDELIXImageIndexEditor, ObroVik.IE.Design", "System.Drawing.Design.UITypeEditor, System.Drawing")]
        [Browsable(true), RefreshProperties(RefreshProperties.Repaint),
        Description("Returns or sets an integer value that represents the index of an image in the ImageList specified by the ImageList property.")]
        public int Image
        {
            get { return this.image; }
            set
            {
                // Values below -1 are ignored, so setting -5 keeps the previous index. There is no
                // upper-bound check here; GetHasImage and GetMenuItemInfo compare the index with
                // the image count.
                if (value >= -1) this.image = value;
            }
        }

        /// <summary>
        /// Returns or <strong>sets</strong> an <strong>ImageList</strong> value that provides images for the menu item.
        /// </summary>
        [RefreshProperties(RefreshProperties.Repaint),
        Browsable(true), DefaultValue(null),
        Description("Provides images for the menu item.")]
        public System.Windows.Forms.ImageList ImageList
        {
            get
            {
                return this.imageList;
            }
            set
            {
                this.imageList = value;
                // Clearing the list resets the index to -1. Swapping in another list keeps the
                // current index, even if that index is out of range for the new list.
                if (this.imageList == null) this.Image = -1;
            }
        }

        /// <summary>
        ///  Returns or <strong>sets</strong> a <strong>String</strong> value that represents the item description.
        /// </summary>
        [DefaultValue(""),
        Browsable(true),
        Localizable(true), Description("Returns or sets a string value that represents the item description.")]
        public string Description
        {
            get { lock (this) { return this.description; } }
            set { lock (this) { this.description = value; } }
        }

        /// <summary>
        /// Retruns or <strong>sets</strong> a <strong>Boolean</strong> value that specifies if the menu item is checked.
        /// </summary>
        [DefaultValue(false),
        Browsable(true),
        Description("Retruns or sets a Boolean value that specifies if the menu item is checked.")]
        public bool Checked
        {
            get { lock (this) { return this.checked_; } }
            set { lock (this) { this.checked_ = value; } }
        }
        /// <summary>
        /// Retruns or <strong>sets</strong> a <strong>Boolean</strong> value that specifies if the menu item is enabled.
        /// </summary>
        [DefaultValue(true),
        Browsable(true),
        Description("Retruns or sets a Boolean value that specifies if the menu item is enabled.")]
        public bool Enabled
        {
            get { lock (this) { return this.enabled; } }
            set { lock (this) { this.enabled = value; } }
        }
        /// <summary>
        /// Retruns or <strong>sets</strong> a <strong>Boolean</strong> value that specifies the image for the 
        /// checked state of the menu item.
        /// </summary>
        [DefaultValue(false),
        Browsable(true),
        Description("Retruns or sets a Boolean value that specifies the image for the checked state of the menu item.")]
        public bool RadioCheck
        {
            get { lock (this) { return this.radioCheck; } }
            set { lock (this) { this.radioCheck = value; } }
        }
        /// <summary>
        /// Returns or <strong>sets</strong> a <strong>System.Windows.Forms.Shortcut</strong> value that represents a shortcut key 
        /// that can be used by the menu item.
        /// </summary>
        [Browsable(true), DefaultValue(System.Windows.Forms.Shortcut.None),
        Description("Returns or sets a Shortcut that represents a shortcut key that can be used by the menu item.")]
        public System.Windows.Forms.Shortcut Shortcut
        {
            get { lock (this) { return this.shortcut; } }
            set { lock (this) { this.shortcut = value; } }
        }
        /// <summary>
        /// Returns or <strong>sets</strong> a <strong>Boolean</strong> value indicating whether the shortcut key 
        /// that is associated with the menu item is displayed next to the menu item caption.
        /// </summary>
        [Browsable(true), DefaultValue(true),
        Description("Returns or sets a Boolean value indicating whether the shortcut key that is associated with the menu item is displayed next to the menu item caption.")]
        public bool ShowShortcut
        {
            get { lock (this) { return this.showShortcut; } }
            set { lock (this) { this.showShortcut = value; } }
        }

        #endregion

        /// <exclude/>
        internal override string GetDescription()
        {
            return description;
        }

        /// <exclude/>
        internal override bool GetEnabled()
        {
            return enabled;
        }
        /// <exclude/>
        internal override bool GetChecked()
        {
            return checked_;
        }
        /// <exclude/>
        internal override bool GetRadioCheck()
        {
            return radioCheck;
        }
        /// <exclude/>
        internal override string GetShortcutText()
        {
            // Shortcut values share their bit layout with Keys, so the cast lets the Keys type
            // converter produce the display text. For example, CtrlS becomes Control|S.
            if (this.shortcut == System.Windows.Forms.Shortcut.None)
            {
                return string.Empty;
            }
            else
                return TypeDescriptor.GetConverter(typeof(Keys)).ConvertToString((Keys)this.shortcut);

        }
        /// <exclude/>
        internal override short GetItemId()
        {
            // Returns the id stored by the last GetMenuItemInfo call, or 0 if that method has not
            // run yet.
            return (short)this.itemId;
        }
        /// <exclude/>
        internal override System.Windows.Forms.ImageList GetItemImageList()
        {
            return ImageList;
        }
        /// <exclude/>
        internal override int GetItemImage()
        {
            return this.image;
        }
        /// <exclude/>
        internal override bool GetHasImage()
        {
            // The check needs an in-range index, such as index 2 with three images, and also a
            // bitmap already cached by GetMenuItemInfo. So it returns false before the first build
            // and after FreeCustomData.
            if (this.ImageList != null && this.Image > -1 && this.Image < this.ImageList.Images.Count && this.mdata.image != null)
            {
                return true;
            }
            return false;
        }
        /// <exclude/>
        internal override MenuItemTypes GetItemType()
        {
            return MenuItemTypes.mitCommand;
        }
        /// <exclude/>
        internal override void DoOnClick(Object eventObject, Object selectionObj)
        {
            // Plain OnClick handlers get the raw event object and run first. OnClickEx handlers
            // then get it wrapped together with the selection object.
            if (clickHandler != null)
            {
                clickHandler(this, eventObject);
            }
            if (clickExHandler != null)
            {
                ADXIEMenuItemClickEventArgs e = new ADXIEMenuItemClickEventArgs(eventObject, selectionObj);
                clickExHandler(this, e);
            }
        }
        /// <exclude/>
        private void FreeCustomData()
        {
            // The bitmap was cloned by GetMenuItemInfo and belongs to this item, so disposing it
            // here does not affect the ImageList.
            if (this.mdata.image != null)
            {
                this.mdata.image.Dispose();
                this.mdata.image = null;
            }
        }
        /// <exclude/>
        internal override Win32.MENUITEMINFO GetMenuItemInfo(uint id, bool useOwnerDraw, bool compatibleMode)
        {
            // The cast truncates silently in unchecked code, so an id of 40000 is stored as
            // -25536.
            this.itemId = (short)id;
            Win32.MENUITEMINFO mii = base.GetMenuItemInfo(id, useOwnerDraw, compatibleMode);
            // The old clone is freed after the base call and before a new clone is made, so each
            // rebuild holds at most one bitmap.
            this.FreeCustomData();

            // This replaces the mask set by the base, whereas fType and fState below are OR-ed
            // onto the base values.
            mii.fMask = Win32.MIIM_ID | Win32.MIIM_STATE | Win32.MIIM_FTYPE | Win32.MIIM_STRING;
            if (this.RadioCheck)
                mii.fType |= Win32.MFT_RADIOCHECK;
            if (this.Checked)
                mii.fState |= Win32.MFS_CHECKED;

            mii.fMask |= Win32.MIIM_DATA;
            // With an empty caption, dwTypeData and cch keep their base values, and mdata.itemText
            // and mdata.shortcutText keep whatever an earlier call left in them.
            if (!String.IsNullOrEmpty(this.Caption))
            {
                this.mdata.shortcutText = string.Empty;
                // The shortcut text follows a tab, which Win32 menus show in a right-aligned
                // column, so "Save" with CtrlS becomes the caption, a tab, then the converter
                // text. The string is copied into unmanaged memory by StringToHGlobalAuto.
                if (this.Shortcut != System.Windows.Forms.Shortcut.None && this.ShowShortcut)
                {
                    this.mdata.shortcutText = TypeDescriptor.GetConverter(typeof(Keys)).ConvertToString((Keys)this.Shortcut);
                    mii.dwTypeData = Marshal.StringToHGlobalAuto(this.Caption + "\t" + this.mdata.shortcutText);
                }
                else
                    mii.dwTypeData = Marshal.StringToHGlobalAuto(this.Caption);
                this.mdata.itemText = this.Caption;
                // cch counts only the caption characters, not the tab or the shortcut text.
                mii.cch = (uint)this.Caption.Length;
            }		

            this.mdata.description = this.Description;
            // Cloning gives the item its own bitmap, which FreeCustomData later releases. If the
            // image is not a Bitmap, the as-cast yields null and GetHasImage stays false.
            if (this.ImageList != null && this.Image > -1 && this.Image < this.ImageList.Images.Count)
            {
                this.mdata.image = this.ImageList.Images[this.Image].Clone() as Bitmap;
            }

            // Owner-draw is chosen when the caller asks for it, when an image was just cached, or
            // when OwnerDraw is set. Otherwise the item is a plain string item.
            if (useOwnerDraw || this.GetHasImage() || this.OwnerDraw)
            {
                mii.fType |= Win32.MFT_OWNERDRAW;
            }
            else
                mii.fType |= (uint)Win32.MFT_STRING;

            // Copies the final type flags and owner-draw setting into mdata so that code reading
            // mdata sees the same choice that went into the returned structure.
            this.mdata.fType = mii.fType;
            this.mdata.ownerDraw = this.OwnerDraw;

            // A disabled item gets both the disabled and grayed bits. An enabled one gets
            // MFS_ENABLED OR-ed onto the base state.
            if (this.Enabled)
                mii.fState |= (uint)Win32.MFS_ENABLED;
            else
                mii.fState |= (uint)(Win32.MFS_DISABLED | Win32.MFS_GRAYED);
            return mii;
        }
        #region Fields

        /// <summary>
        /// Defaults match the DefaultValue attributes on the properties, which keeps the designer
        /// from serializing unchanged values.
        /// </summary>
        private string caption = string.Empty;
        private bool checked_;
        private bool enabled = true;
        private bool radioCheck;
        private bool showShortcut = true;
        private string description = string.Empty;
        private System.Windows.Forms.Shortcut shortcut = System.Windows.Forms.Shortcut.None;
        /// <summary>
        /// Stays 0 until GetMenuItemInfo assigns an id.
        /// </summary>
        private short itemId;
        /// <summary>
        /// -1 means no image, and the Image setter never lets this value go lower.
        /// </summary>
        private int image = -1;
        private System.Windows.Forms.ImageList imageList;

        #endregion

        #region Events

        /// <summary>Occurs when the user clicks the menu item.</summary>
        [Description("Occurs when the user clicks the menu item.")]
        public event ObroVik.IE.ADXIEMenuItemClick_EventHandler OnClick
        {
            add
            {
                // Subscriptions are combined without locking, unlike the properties. Removing a
                // handler that was never added leaves the delegate unchanged.
                clickHandler = (ObroVik.IE.ADXIEMenuItemClick_EventHandler)System.Delegate.Combine(clickHandler, value);
            }
            remove
            {
                clickHandler = (ObroVik.IE.ADXIEMenuItemClick_EventHandler)System.Delegate.Remove(clickHandler, value);
            }
        }

        /// <summary>Occurs when the user clicks the menu item.</summary>
        [Description("Occurs when the user clicks the menu item.")]
        public event ObroVik.IE.ADXIEMenuItemClickEx_EventHandler OnClickEx
        {
            add
            {
                // OnClickEx keeps its own delegate chain, separate from OnClick, so a handler
                // subscribed to both events is called twice per click.
                clickExHandler = (ObroVik.IE.ADXIEMenuItemClickEx_EventHandler)System.Delegate.Combine(clickExHandler, value);
            }
            remove
            {
                clickExHandler = (ObroVik.IE.ADXIEMenuItemClickEx_EventHandler)System.Delegate.Remove(clickExHandler, value);
            }
        }
        #endregion
        /// <summary>
        /// Both delegates are null when there are no subscribers, which is why DoOnClick checks
        /// each one before invoking it.
        /// </summary>
        ObroVik.IE.ADXIEMenuItemClick_EventHandler clickHandler;
        ObroVik.IE.ADXIEMenuItemClickEx_EventHandler clickExHandler;
    }
}
