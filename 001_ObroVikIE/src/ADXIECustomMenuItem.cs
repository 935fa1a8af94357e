using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ObroVik.IE
{
	/// <summary>
	/// What the menu code reads from any item it put into a native menu: the status-bar text and
	/// whether the check mark is drawn as a bullet.
	/// </summary>
	public interface IMenuItem
	{
		string Description { get; }
		bool IsRadioCheck { get; }
	}

	/// <summary>
	/// The drawing data of a menu item, kept from its last GetMenuItemInfo for owner drawing.
	/// </summary>
	public class MenuItemData
	{
		public Bitmap image;
		public string shortcutText = string.Empty;
		public string itemText = string.Empty;
		public string description = string.Empty;
		public uint fType;
		public bool ownerDraw;
	}

	/// <summary>
	/// The base of the items of a drop-down or popup menu: command items, separators and popups.
	/// </summary>
	[ToolboxItem(false), DesignTimeVisible(false), ComVisible(false)]
	public abstract class ADXIECustomMenuItem : Component, IMenuItem
	{
		internal MenuItemData mdata = new MenuItemData();
		private ADXIEMenuItemCollection items;
		private ADXIEMenuItemCollection collection;
		private IRemoteModule ieModule;
		private int position = -1;
		private bool visible = true;
		private bool ownerDraw;

		protected ADXIECustomMenuItem()
		{
			this.items = new ADXIEMenuItemCollection(this);
		}

		[Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		TypeConverter(typeof(ADXIEMenuItemsCollectionConverter)),
		Description("The items of the submenu.")]
		public virtual ADXIEMenuItemCollection Items
		{
			get { return this.items; }
			set { this.items = value; }
		}

		public abstract string Caption { get; set; }

		[DefaultValue(-1), Description("The position of the item in its menu; -1 keeps the collection order.")]
		public int Position
		{
			get { return this.position; }
			set { this.position = value; }
		}

		[DefaultValue(true), Description("True if the item is shown.")]
		public bool Visible
		{
			get { return this.visible; }
			set { this.visible = value; }
		}

		[DefaultValue(false), Description("True if the item is drawn by the add-in.")]
		public bool OwnerDraw
		{
			get { return this.ownerDraw; }
			set { this.ownerDraw = value; }
		}

		/// <summary>
		/// The collection that holds the item; its Owner is the parent item, command or menu.
		/// </summary>
		[Browsable(false)]
		public ADXIEMenuItemCollection Collection
		{
			get { return this.collection; }
		}

		[Browsable(false)]
		public bool IsParent
		{
			get { return this.Items != null && this.Items.Count > 0; }
		}

		/// <summary>
		/// A disposed item leaves its collection, as the editors' removal of a submenu item expects.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.collection != null)
				this.collection.Remove(this);
			base.Dispose(disposing);
		}

		internal void SetCollection(ADXIEMenuItemCollection value)
		{
			this.collection = value;
		}

		internal IRemoteModule IEModule
		{
			get { return this.ieModule; }
			set { this.ieModule = value; }
		}

		internal ADXIEMenuItemCollection GetItems()
		{
			return this.Items;
		}

		internal string GetCaption()
		{
			return this.Caption;
		}

		internal virtual string GetDescription() { return string.Empty; }
		internal virtual bool GetEnabled() { return true; }
		internal virtual bool GetChecked() { return false; }
		internal virtual bool GetRadioCheck() { return false; }
		internal virtual string GetShortcutText() { return string.Empty; }
		internal virtual ImageList GetItemImageList() { return null; }
		internal virtual int GetItemImage() { return -1; }
		internal virtual bool GetHasImage() { return false; }
		internal abstract short GetItemId();
		internal abstract MenuItemTypes GetItemType();
		internal virtual void DoOnClick(object eventObject, object selectionObj) { }

		/// <summary>
		/// The part every item shares: size, id and item data (the id, which the menu code maps back
		/// to the item), and a new popup for an item with children.
		/// </summary>
		internal virtual Win32.MENUITEMINFO GetMenuItemInfo(uint id, bool useOwnerDraw, bool compatibleMode)
		{
			Win32.MENUITEMINFO mii = new Win32.MENUITEMINFO();
			mii.cbSize = (uint)Marshal.SizeOf(typeof(Win32.MENUITEMINFO));
			mii.fMask = Win32.MIIM_ID | Win32.MIIM_DATA;
			mii.wID = id;
			mii.dwItemData = (IntPtr)id;
			if (this.IsParent)
			{
				mii.fMask |= Win32.MIIM_SUBMENU;
				mii.hSubMenu = Win32.CreatePopupMenu();
			}
			return mii;
		}

		string IMenuItem.Description
		{
			get { return this.GetDescription(); }
		}

		bool IMenuItem.IsRadioCheck
		{
			get { return this.GetRadioCheck(); }
		}

		/// <summary>
		/// Inserts the visible items into hSubMenu, children into their own popups first. Each item
		/// takes the next id; a Position from 0 up to the item's index moves it up. Inserted items
		/// go into activeMenuItems, leaf items into clickItems, popups into popupHandles.
		/// </summary>
		internal static void InsertItems(ADXIEMenuItemCollection collection, IntPtr hSubMenu, IRemoteModule module, SortedList activeMenuItems, SortedList clickItems, SortedList popupHandles, bool useOwnerDraw, bool compatibleMode, ref uint nextId, ref bool hasOwnerDrawItems)
		{
			for (int ix = 0; ix < collection.Count; ix++)
			{
				ADXIECustomMenuItem item = collection[ix];
				item.IEModule = module;
				int pos = ix;
				if ((item.Position >= 0) && (item.Position <= pos))
					pos = item.Position;
				if (!item.Visible)
					continue;
				Win32.MENUITEMINFO info = item.GetMenuItemInfo(++nextId, useOwnerDraw, compatibleMode);
				if (item.IsParent)
				{
					InsertItems(item.Items, info.hSubMenu, module, activeMenuItems, clickItems, popupHandles, useOwnerDraw, compatibleMode, ref nextId, ref hasOwnerDrawItems);
					popupHandles[info.hSubMenu.ToInt64()] = item;
				}
				else
					clickItems[info.wID] = item;
				if (Win32.InsertMenuItem(hSubMenu, (uint)pos, true, ref info))
				{
					activeMenuItems[info.wID] = item;
					if (!hasOwnerDrawItems)
						hasOwnerDrawItems = item.GetHasImage();
				}
			}
		}
	}

	/// <summary>
	/// The items of a popup, drop-down or menu. Adding an item makes this its Collection; the
	/// editors replace a list by its Copy.
	/// </summary>
	[ComVisible(false)]
	public class ADXIEMenuItemCollection : CollectionBase, IDisposable
	{
		private readonly object owner;

		public ADXIEMenuItemCollection(object owner)
		{
			this.owner = owner;
		}

		public object Owner
		{
			get { return this.owner; }
		}

		public ADXIECustomMenuItem this[int index]
		{
			get { return (ADXIECustomMenuItem)this.List[index]; }
			set { this.List[index] = value; }
		}

		public int Add(ADXIECustomMenuItem item)
		{
			return this.List.Add(item);
		}

		public void Remove(ADXIECustomMenuItem item)
		{
			this.List.Remove(item);
		}

		public int IndexOf(ADXIECustomMenuItem item)
		{
			return this.List.IndexOf(item);
		}

		public ADXIEMenuItemCollection Copy()
		{
			ADXIEMenuItemCollection result = new ADXIEMenuItemCollection(this.owner);
			foreach (ADXIECustomMenuItem item in this.List)
				result.Add(item);
			return result;
		}

		/// <summary>
		/// Disposes the items and empties the list.
		/// </summary>
		public void Dispose()
		{
			ArrayList items = new ArrayList(this.List);
			this.Clear();
			foreach (ADXIECustomMenuItem item in items)
				item.Dispose();
		}

		protected override void OnValidate(object value)
		{
			if (!(value is ADXIECustomMenuItem))
				throw new ArgumentException("The collection holds menu items only.");
		}

		protected override void OnInsertComplete(int index, object value)
		{
			((ADXIECustomMenuItem)value).SetCollection(this);
		}

		protected override void OnSetComplete(int index, object oldValue, object newValue)
		{
			this.Release(oldValue);
			((ADXIECustomMenuItem)newValue).SetCollection(this);
		}

		protected override void OnRemoveComplete(int index, object value)
		{
			this.Release(value);
		}

		protected override void OnClear()
		{
			foreach (object item in this.List)
				this.Release(item);
		}

		// An item already moved to a copy keeps the copy as its collection.
		private void Release(object value)
		{
			ADXIECustomMenuItem item = value as ADXIECustomMenuItem;
			if (item != null && item.Collection == this)
				item.SetCollection(null);
		}
	}
}
