using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ObroVik.IE
{
	public delegate void ADXIECreateMenuItem_EventHandler(object sender, ADXIECreateMenuItemEventArgs e);

	/// <summary>
	/// Raised before a context-menu item goes into the browser's context menu: the handler may move
	/// it (Position) or leave it out (Cancel). The menu, contexts and location are not kept.
	/// </summary>
	public class ADXIECreateMenuItemEventArgs : EventArgs
	{
		private int position;
		private bool cancel;

		public ADXIECreateMenuItemEventArgs(IntPtr menuHandle, int position, ADXIEMenuContexts contexts, ADXIEExtendedMenuContexts extendedContexts, Point menuLocation, bool cancel)
		{
			this.position = position;
			this.cancel = cancel;
		}

		public int Position
		{
			get { return this.position; }
			set { this.position = value; }
		}

		public bool Cancel
		{
			get { return this.cancel; }
			set { this.cancel = value; }
		}
	}

	/// <summary>
	/// The base of the items the add-in puts into the browser's context menu, shown in the
	/// contexts (and extended contexts) it names.
	/// </summary>
	[ToolboxItem(false), DesignTimeVisible(false), ComVisible(false)]
	public abstract class ADXIECustomContextMenuCommandItem : Component
	{
		internal MenuItemData mdata = new MenuItemData();
		private IRemoteModule ieModule;
		private ADXIEMenuContexts contexts = ADXIEMenuContexts.mcAll;
		private ADXIEExtendedMenuContexts extendedContexts = ADXIEExtendedMenuContexts.ecNone;
		private int position = -1;
		private bool visible = true;
		private bool ownerDraw;

		[Browsable(false)]
		public virtual ADXIEMenuItemCollection Items
		{
			get { return null; }
			set { }
		}

		[TypeConverter(typeof(ADXIEContextsConvertor)), Description("The contexts the item is shown in; none (All) for every context.")]
		public ADXIEMenuContexts Contexts
		{
			get { return this.contexts; }
			set { this.contexts = value; }
		}

		[TypeConverter(typeof(ADXIEExtendedMenuContextsConvertor)), Editor(typeof(ADXIEExtendedContextsEditor), typeof(System.Drawing.Design.UITypeEditor)), Description("The HTML elements the item is shown for; none for every element.")]
		public ADXIEExtendedMenuContexts ExtendedContexts
		{
			get { return this.extendedContexts; }
			set { this.extendedContexts = value; }
		}

		[DefaultValue(-1)]
		public int Position
		{
			get { return this.position; }
			set { this.position = value; }
		}

		[DefaultValue(true)]
		public bool Visible
		{
			get { return this.visible; }
			set { this.visible = value; }
		}

		[DefaultValue(false)]
		public bool OwnerDraw
		{
			get { return this.ownerDraw; }
			set { this.ownerDraw = value; }
		}

		internal IRemoteModule IEModule
		{
			get { return this.ieModule; }
			set { this.ieModule = value; }
		}

		internal abstract bool DoCreateMenuItem(IntPtr hMenu, int defPosition, ADXIEMenuContexts currentContexts, ADXIEExtendedMenuContexts currentExtendedContexts, Point menuLocation, SortedList activeMenuItems, bool useOwnerDraw, bool compatibleMode, ref uint nextId);
		internal abstract bool DoReleaseMenuItem(IntPtr lpHMenu, ADXIEMenuContexts currentContexts, ADXIEExtendedMenuContexts currentExtendedContexts);
		internal abstract IntPtr GetHMenu();
		internal abstract short GetItemId();
		internal abstract bool GetEnabled();
		internal abstract MenuItemTypes GetItemType();
	}

	/// <summary>
	/// The part that the context-menu command and popup items share: raising OnCreateMenuItem,
	/// inserting the built item and removing it again.
	/// </summary>
	public abstract class ADXIEContextMenuItemBase : ADXIECustomContextMenuCommandItem
	{
		[Description("Occurs before the item goes into the context menu.")]
		public event ADXIECreateMenuItem_EventHandler OnCreateMenuItem;

		private string caption = string.Empty;
		private short itemId;
		private IntPtr menuHandle = IntPtr.Zero;
		private IntPtr subMenuHandle = IntPtr.Zero;

		[DefaultValue(""), Localizable(true)]
		public string Caption
		{
			get { return this.caption; }
			set { this.caption = value == null ? string.Empty : value; }
		}

		internal abstract Win32.MENUITEMINFO BuildMenuItemInfo(uint id, bool useOwnerDraw, bool compatibleMode, SortedList activeMenuItems, ref uint nextId);

		internal override bool DoCreateMenuItem(IntPtr hMenu, int defPosition, ADXIEMenuContexts currentContexts, ADXIEExtendedMenuContexts currentExtendedContexts, Point menuLocation, SortedList activeMenuItems, bool useOwnerDraw, bool compatibleMode, ref uint nextId)
		{
			if (hMenu == IntPtr.Zero)
				return false;
			try
			{
				bool cancel = false;
				if (this.Position >= 0 && this.Position <= defPosition)
					defPosition = this.Position;
				if (this.OnCreateMenuItem != null)
				{
					try
					{
						ADXIECreateMenuItemEventArgs e = new ADXIECreateMenuItemEventArgs(hMenu, defPosition, currentContexts, currentExtendedContexts, menuLocation, cancel);
						this.OnCreateMenuItem(this, e);
						defPosition = e.Position;
						cancel = e.Cancel;
					}
					catch (Exception ex)
					{
						this.IEModule.DoError(this, ADXIEExternalException.Wrap(ex));
					}
				}
				if (!cancel && this.Visible)
				{
					Win32.MENUITEMINFO info = this.BuildMenuItemInfo(++nextId, useOwnerDraw, compatibleMode, activeMenuItems, ref nextId);
					if (Win32.InsertMenuItem(hMenu, (uint)defPosition, true, ref info))
					{
						this.itemId = (short)info.wID;
						this.menuHandle = hMenu;
						this.subMenuHandle = info.hSubMenu;
						activeMenuItems[info.wID] = this;
						return true;
					}
					if (info.hSubMenu != IntPtr.Zero)
						Win32.DestroyMenu(info.hSubMenu);
				}
			}
			catch (Exception ex)
			{
				this.IEModule.DoError(this, ex);
			}
			return false;
		}

		internal override bool DoReleaseMenuItem(IntPtr lpHMenu, ADXIEMenuContexts currentContexts, ADXIEExtendedMenuContexts currentExtendedContexts)
		{
			if ((lpHMenu != IntPtr.Zero) && (this.menuHandle != IntPtr.Zero) && (lpHMenu == this.menuHandle))
			{
				try
				{
					// Removing an item does not free its popup, so the popup is destroyed first.
					if (this.subMenuHandle != IntPtr.Zero)
						Win32.DestroyMenu(this.subMenuHandle);
					if (this.itemId > 0)
						Win32.RemoveMenu(lpHMenu, (uint)this.itemId, 0);
				}
				catch (Exception ex)
				{
					this.IEModule.DoError(this, ex);
				}
				finally
				{
					this.itemId = 0;
					this.menuHandle = IntPtr.Zero;
					this.subMenuHandle = IntPtr.Zero;
				}
				return true;
			}
			return false;
		}

		internal override IntPtr GetHMenu()
		{
			return this.menuHandle;
		}

		internal override short GetItemId()
		{
			return this.itemId;
		}
	}

	/// <summary>
	/// A command in the browser's context menu. A click raises OnClick with the element under the
	/// mouse and OnClickEx with the element and the page's text selection.
	/// </summary>
	[ToolboxItem(false), DesignTimeVisible(false), ComVisible(false),
	Designer(typeof(ADXIEContextMenuCommandItemDesigner))]
	public sealed class ADXIEContextMenuCommandItem : ADXIEContextMenuItemBase
	{
		[Description("Occurs when the user clicks the item.")]
		public event ADXIEMenuItemClick_EventHandler OnClick;

		[Description("Occurs when the user clicks the item; the arguments also hold the text selection.")]
		public event ADXIEMenuItemClickEx_EventHandler OnClickEx;

		private bool enabled = true;
		private int image = -1;
		private ImageList imageList;
		private Shortcut shortcut = Shortcut.None;

		public ADXIEContextMenuCommandItem()
		{
		}

		public ADXIEContextMenuCommandItem(IContainer container)
		{
			container.Add(this);
		}

		[DefaultValue(true)]
		public bool Enabled
		{
			get { return this.enabled; }
			set { this.enabled = value; }
		}

		[DefaultValue(-1), Description("The index of the item's image in ImageList; -1 for none.")]
		public int Image
		{
			get { return this.image; }
			set { if (value >= -1) this.image = value; }
		}

		[DefaultValue(null)]
		public ImageList ImageList
		{
			get { return this.imageList; }
			set
			{
				this.imageList = value;
				if (value == null) this.image = -1;
			}
		}

		[DefaultValue(Shortcut.None)]
		public Shortcut Shortcut
		{
			get { return this.shortcut; }
			set { this.shortcut = value; }
		}

		internal override bool GetEnabled()
		{
			return this.enabled;
		}

		internal override MenuItemTypes GetItemType()
		{
			return MenuItemTypes.mitCommand;
		}

		internal override Win32.MENUITEMINFO BuildMenuItemInfo(uint id, bool useOwnerDraw, bool compatibleMode, SortedList activeMenuItems, ref uint nextId)
		{
			Win32.MENUITEMINFO mii = new Win32.MENUITEMINFO();
			mii.cbSize = (uint)Marshal.SizeOf(typeof(Win32.MENUITEMINFO));
			mii.fMask = Win32.MIIM_ID | Win32.MIIM_STATE | Win32.MIIM_FTYPE | Win32.MIIM_STRING | Win32.MIIM_DATA;
			mii.wID = id;
			mii.dwItemData = (IntPtr)id;
			this.mdata.shortcutText = this.shortcut == Shortcut.None ? string.Empty : TypeDescriptor.GetConverter(typeof(Keys)).ConvertToString((Keys)this.shortcut);
			string text = this.mdata.shortcutText == string.Empty ? this.Caption : this.Caption + "\t" + this.mdata.shortcutText;
			mii.dwTypeData = Marshal.StringToHGlobalAuto(text);
			mii.cch = (uint)text.Length;
			this.mdata.itemText = this.Caption;
			if (this.mdata.image != null)
			{
				this.mdata.image.Dispose();
				this.mdata.image = null;
			}
			if (this.imageList != null && this.image > -1 && this.image < this.imageList.Images.Count)
				this.mdata.image = this.imageList.Images[this.image].Clone() as Bitmap;
			if (useOwnerDraw || this.mdata.image != null || this.OwnerDraw)
				mii.fType |= Win32.MFT_OWNERDRAW;
			this.mdata.fType = mii.fType;
			this.mdata.ownerDraw = this.OwnerDraw;
			mii.fState |= this.enabled ? Win32.MFS_ENABLED : Win32.MFS_DISABLED;
			return mii;
		}

		internal void DoOnClick(object eventObject, object selectionObj)
		{
			if (this.OnClick != null)
				this.OnClick(this, eventObject);
			if (this.OnClickEx != null)
				this.OnClickEx(this, new ADXIEMenuItemClickEventArgs(eventObject, selectionObj));
		}

		/// <summary>
		/// A click by the item's shortcut: the element and selection are the unique wrappers that
		/// Globals.CheckContext made, released after the handlers ran.
		/// </summary>
		internal void DoShortcutClick(object eventObject, object selectionObj)
		{
			try
			{
				this.DoOnClick(eventObject, selectionObj);
			}
			finally
			{
				if (eventObject != null && Marshal.IsComObject(eventObject))
					Marshal.ReleaseComObject(eventObject);
				if (selectionObj != null && Marshal.IsComObject(selectionObj))
					Marshal.ReleaseComObject(selectionObj);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.mdata.image != null)
			{
				this.mdata.image.Dispose();
				this.mdata.image = null;
			}
			base.Dispose(disposing);
		}
	}

	/// <summary>
	/// A submenu in the browser's context menu; its items are menu items, separators and popups.
	/// </summary>
	[ToolboxItem(false), DesignTimeVisible(false), ComVisible(false),
	Designer(typeof(ADXIEContextMenuPopupItemDesigner))]
	public sealed class ADXIEContextMenuPopupItem : ADXIEContextMenuItemBase
	{
		private ADXIEMenuItemCollection items;

		public ADXIEContextMenuPopupItem()
		{
			this.items = new ADXIEMenuItemCollection(this);
		}

		public ADXIEContextMenuPopupItem(IContainer container) : this()
		{
			container.Add(this);
		}

		[Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		TypeConverter(typeof(ADXIEMenuItemsCollectionConverter))]
		public override ADXIEMenuItemCollection Items
		{
			get { return this.items; }
			set { this.items = value; }
		}

		internal override bool GetEnabled()
		{
			return true;
		}

		internal override MenuItemTypes GetItemType()
		{
			return MenuItemTypes.mitCommand;
		}

		internal override Win32.MENUITEMINFO BuildMenuItemInfo(uint id, bool useOwnerDraw, bool compatibleMode, SortedList activeMenuItems, ref uint nextId)
		{
			Win32.MENUITEMINFO mii = new Win32.MENUITEMINFO();
			mii.cbSize = (uint)Marshal.SizeOf(typeof(Win32.MENUITEMINFO));
			mii.fMask = Win32.MIIM_ID | Win32.MIIM_FTYPE | Win32.MIIM_STRING | Win32.MIIM_DATA | Win32.MIIM_SUBMENU;
			mii.wID = id;
			mii.dwItemData = (IntPtr)id;
			mii.dwTypeData = Marshal.StringToHGlobalAuto(this.Caption);
			mii.cch = (uint)this.Caption.Length;
			mii.hSubMenu = Win32.CreatePopupMenu();
			this.mdata.itemText = this.Caption;
			bool hasOwnerDrawItems = false;
			ADXIECustomMenuItem.InsertItems(this.items, mii.hSubMenu, this.IEModule, activeMenuItems, activeMenuItems, new SortedList(), useOwnerDraw, compatibleMode, ref nextId, ref hasOwnerDrawItems);
			if (useOwnerDraw || this.OwnerDraw)
				mii.fType |= Win32.MFT_OWNERDRAW;
			this.mdata.fType = mii.fType;
			this.mdata.ownerDraw = this.OwnerDraw;
			return mii;
		}
	}
}
