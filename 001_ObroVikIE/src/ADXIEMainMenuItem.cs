using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace ObroVik.IE
{
	/// <summary>
	/// A menu of the browser's menu bar that the add-in adds its items to: the items go into the
	/// menu's popup when it opens and come out when it closes.
	/// </summary>
	[ToolboxItem(false), DesignTimeVisible(false), ComVisible(false)]
	public sealed class ADXIEMainMenuItem : Component
	{
		private ADXIEMenuItemCollection items;
		private string caption = string.Empty;
		private uint commandId;
		private IRemoteModule ieModule;
		private ADXIEMainMenuItemCollection collection;
		private bool hasOwnerDrawItems;
		private IntPtr menuHandle = IntPtr.Zero;
		private readonly SortedList menuItemsList = new SortedList();
		private readonly SortedList submenuHandlesList = new SortedList();
		private readonly ArrayList topItemIds = new ArrayList();

		public ADXIEMainMenuItem()
		{
			this.items = new ADXIEMenuItemCollection(this);
		}

		public ADXIEMainMenuItem(IContainer container) : this()
		{
			container.Add(this);
		}

		[DefaultValue(""), Localizable(true)]
		public string Caption
		{
			get { return this.caption; }
			set { this.caption = value == null ? string.Empty : value; }
		}

		[Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		TypeConverter(typeof(ADXIEMenuItemsCollectionConverter))]
		public ADXIEMenuItemCollection Items
		{
			get { return this.items; }
			set { this.items = value; }
		}

		/// <summary>
		/// The id of the menu-bar button that opens the menu.
		/// </summary>
		internal uint CommandId
		{
			get { return this.commandId; }
			set { this.commandId = value; }
		}

		/// <summary>
		/// The collection that holds the item; its Owner is the main menu.
		/// </summary>
		[Browsable(false)]
		public ADXIEMainMenuItemCollection Collection
		{
			get { return this.collection; }
		}

		internal void SetCollection(ADXIEMainMenuItemCollection value)
		{
			this.collection = value;
		}

		/// <summary>
		/// A disposed item leaves its collection, as the editor's removal of a menu expects.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.collection != null)
				this.collection.Remove(this);
			base.Dispose(disposing);
		}

		internal IRemoteModule IEModule
		{
			get { return this.ieModule; }
			set { this.ieModule = value; }
		}

		internal bool HasOwnerDrawItems
		{
			get { return this.hasOwnerDrawItems; }
		}

		/// <summary>
		/// Called when the menu's popup is about to open, before the items go in; the item has
		/// nothing to do then.
		/// </summary>
		internal void DoOnCreatePopupMenu(long hMenu)
		{
		}

		/// <summary>
		/// Inserts the visible items at position, which advances by the items inserted; the
		/// items of a popup go into its own submenu first.
		/// </summary>
		internal void DoCreateMenuItems(long hMenu, SortedList activeMenuItems, bool useOwnerDraw, ref int position, ref uint nextId)
		{
			if (hMenu == 0)
				return;
			try
			{
				this.hasOwnerDrawItems = false;
				this.menuItemsList.Clear();
				this.topItemIds.Clear();
				for (int ix = 0; ix < this.items.Count; ix++)
				{
					ADXIECustomMenuItem item = this.items[ix];
					item.IEModule = this.ieModule;
					if (!item.Visible)
						continue;
					Win32.MENUITEMINFO info = item.GetMenuItemInfo(++nextId, useOwnerDraw, false);
					if (item.IsParent)
					{
						ADXIECustomMenuItem.InsertItems(item.Items, info.hSubMenu, this.ieModule, activeMenuItems, this.menuItemsList, this.submenuHandlesList, useOwnerDraw, false, ref nextId, ref this.hasOwnerDrawItems);
						this.submenuHandlesList[info.hSubMenu.ToInt64()] = item;
					}
					else
						this.menuItemsList[info.wID] = item;
					if (Win32.InsertMenuItem((IntPtr)hMenu, (uint)position, true, ref info))
					{
						position++;
						this.topItemIds.Add(info.wID);
						activeMenuItems[info.wID] = item;
						if (!this.hasOwnerDrawItems)
							this.hasOwnerDrawItems = item.GetHasImage();
					}
				}
			}
			catch (Exception ex)
			{
				this.ieModule.DoError(this, ex);
			}
			finally
			{
				if (this.topItemIds.Count > 0)
					this.menuHandle = (IntPtr)hMenu;
			}
		}

		internal bool IsPopupHandleValid(long hPopup)
		{
			return this.submenuHandlesList.ContainsKey(hPopup);
		}

		internal bool DoReleaseMenuItems(long hMenu)
		{
			if ((hMenu == 0) || (this.menuHandle == IntPtr.Zero) || (hMenu != this.menuHandle.ToInt64()))
				return false;
			try
			{
				foreach (uint id in this.topItemIds)
				{
					int position = Win32.GetMenuPosFromID(this.menuHandle, id);
					if (position < 0)
						continue;
					IntPtr sub = Win32.GetSubMenu(this.menuHandle, position);
					if (sub != IntPtr.Zero)
						Win32.DestroyMenu(sub);
					Win32.RemoveMenu(this.menuHandle, (uint)position, Win32.MF_BYPOSITION);
				}
				this.submenuHandlesList.Clear();
				this.topItemIds.Clear();
			}
			catch (Exception ex)
			{
				this.ieModule.DoError(this, ex);
			}
			finally
			{
				this.menuHandle = IntPtr.Zero;
			}
			return true;
		}

		/// <summary>
		/// True when the id belongs to one of the menu's items; the item's click handlers run.
		/// </summary>
		internal bool DoOnClick(uint itemId)
		{
			ADXIECustomMenuItem item = this.menuItemsList[itemId] as ADXIECustomMenuItem;
			if (item == null)
				return false;
			try
			{
				item.DoOnClick(null, null);
			}
			catch (Exception ex)
			{
				this.ieModule.DoError(this, ADXIEExternalException.Wrap(ex));
			}
			return true;
		}
	}
}
