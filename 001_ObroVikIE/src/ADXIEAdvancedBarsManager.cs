using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ObroVik.IE
{
	/// <summary>
	/// One advanced bar of the add-in: the bar's form type, its menu entry and shortcut, and how
	/// the user may move, size and hide it. Toggling Visible shows or hides the bar.
	/// </summary>
	[ToolboxItem(false), DesignTimeVisible(false), ComVisible(false)]
	public sealed class ADXIEAdvancedBarItem : Component
	{
		private string barType = string.Empty;
		private string id = Guid.NewGuid().ToString("B").ToUpperInvariant();
		private string menuText = string.Empty;
		private Shortcut shortcut = Shortcut.None;
		private bool showInMenu = true;
		private bool visible;
		private bool enabled = true;
		private bool allowDragDrop = true;
		private bool allowResize = true;
		private bool allowAutoHide;
		private object barObj;
		private System.Drawing.Size actualSize;
		private ADXIEAdvancedBarLayout layout = ADXIEAdvancedBarLayout.ablLeft;
		private ADXIEAdvancedBarItemCollection collection;

		/// <summary>
		/// Set while a change that the user made in the browser is applied, so that it is not
		/// sent back to the other processes.
		/// </summary>
		internal bool changedViaUI;

		/// <summary>
		/// Set while a change that came from another process is applied.
		/// </summary>
		internal bool lockRemoteChanges;

		public ADXIEAdvancedBarItem()
		{
		}

		public ADXIEAdvancedBarItem(IContainer container)
		{
			container.Add(this);
		}

		[DefaultValue(""), Description("The full name of the bar's form type.")]
		public string BarType
		{
			get { return this.barType; }
			set { this.barType = value == null ? string.Empty : value; }
		}

		[Description("The GUID that names the bar.")]
		public string Id
		{
			get { return this.id; }
			set { this.id = value; }
		}

		[DefaultValue(""), Localizable(true)]
		public string MenuText
		{
			get { return this.menuText; }
			set { this.menuText = value == null ? string.Empty : value; }
		}

		[DefaultValue(Shortcut.None), Description("The key that shows or hides the bar.")]
		public Shortcut Shortcut
		{
			get { return this.shortcut; }
			set { this.shortcut = value; }
		}

		[DefaultValue(true)]
		public bool ShowInMenu
		{
			get { return this.showInMenu; }
			set { this.showInMenu = value; }
		}

		[DefaultValue(false)]
		public bool Visible
		{
			get { return this.visible; }
			set { SetVisible(value); }
		}

		/// <summary>
		/// Shows or hides the bar; a change made here (not one from another tab) goes to the other
		/// tabs of the add-in.
		/// </summary>
		internal void SetVisible(bool value)
		{
			if (this.visible == value)
				return;
			this.visible = value;
			if (this.collection != null)
				this.collection.Owner.UpdateBar(this);
			if (!this.lockRemoteChanges && this.collection != null)
				this.collection.Owner.PostToOtherTabs(11840, this.collection.IndexOf(this), value ? 1 : 0);
		}

		[DefaultValue(true)]
		public bool Enabled
		{
			get { return this.enabled; }
			set { this.enabled = value; }
		}

		[DefaultValue(true)]
		public bool AllowDragDrop
		{
			get { return this.allowDragDrop; }
			set { this.allowDragDrop = value; }
		}

		[DefaultValue(true)]
		public bool AllowResize
		{
			get { return this.allowResize; }
			set { this.allowResize = value; }
		}

		[DefaultValue(false)]
		public bool AllowAutoHide
		{
			get { return this.allowAutoHide; }
			set { this.allowAutoHide = value; }
		}

		/// <summary>
		/// The bar's form once it is created; null before.
		/// </summary>
		[Browsable(false), DefaultValue(null)]
		public object BarObj
		{
			get { return this.barObj; }
			set { this.barObj = value; }
		}

		/// <summary>
		/// The size the bar has in the browser window.
		/// </summary>
		[Browsable(false)]
		public System.Drawing.Size ActualSize
		{
			get { return this.actualSize; }
			set { this.actualSize = value; }
		}

		/// <summary>
		/// The side of the browser window the bar is docked at. A change the user makes here (not
		/// one that came from another tab) is sent to the other tabs of the add-in.
		/// </summary>
		[DefaultValue(ADXIEAdvancedBarLayout.ablLeft)]
		public ADXIEAdvancedBarLayout Layout
		{
			get { return this.layout; }
			set
			{
				if (this.layout == value)
					return;
				ADXIEAdvancedBarsManager manager = this.collection == null ? null : this.collection.Owner;
				if (manager != null)
					manager.MoveBar(this, this.layout, value);
				this.layout = value;
				if (manager != null && !this.lockRemoteChanges)
					manager.PostToOtherTabs(11833, this.collection.IndexOf(this), (int)value);
			}
		}

		/// <summary>
		/// The layout of the side the bar is docked at, or null while the bar belongs to no manager.
		/// </summary>
		[Browsable(false)]
		public ADXIEAdvancedBarsManager.LayoutInfo LayoutClass
		{
			get
			{
				if (this.collection == null)
					return null;
				return this.collection.Owner.GetLayout(this.layout);
			}
		}

		[Browsable(false)]
		public ADXIEAdvancedBarItemCollection Collection
		{
			get { return this.collection; }
		}

		internal void SetCollection(ADXIEAdvancedBarItemCollection value)
		{
			this.collection = value;
		}
	}

	/// <summary>
	/// The bars of an advanced bars manager; a bar is also found by its BarType.
	/// </summary>
	[ComVisible(false)]
	public class ADXIEAdvancedBarItemCollection : CollectionBase
	{
		private readonly ADXIEAdvancedBarsManager owner;

		public ADXIEAdvancedBarItemCollection(ADXIEAdvancedBarsManager owner)
		{
			this.owner = owner;
		}

		public ADXIEAdvancedBarsManager Owner
		{
			get { return this.owner; }
		}

		public ADXIEAdvancedBarItem this[int index]
		{
			get { return (ADXIEAdvancedBarItem)this.List[index]; }
		}

		public int Add(ADXIEAdvancedBarItem item)
		{
			return this.List.Add(item);
		}

		public int IndexOf(ADXIEAdvancedBarItem item)
		{
			return this.List.IndexOf(item);
		}

		/// <summary>
		/// The index of the first bar whose BarType is barType (case ignored), or -1.
		/// </summary>
		public int IndexOf(string barType)
		{
			for (int i = 0; i < this.Count; i++)
			{
				if (Globals.CompareOBDELIXStrings(this[i].BarType, barType))
					return i;
			}
			return -1;
		}

		protected override void OnValidate(object value)
		{
			if (!(value is ADXIEAdvancedBarItem))
				throw new ArgumentException("The collection holds advanced bar items only.");
		}

		protected override void OnInsertComplete(int index, object value)
		{
			((ADXIEAdvancedBarItem)value).SetCollection(this);
		}

		protected override void OnRemoveComplete(int index, object value)
		{
			ADXIEAdvancedBarItem item = (ADXIEAdvancedBarItem)value;
			if (item.Collection == this)
				item.SetCollection(null);
		}
	}

	/// <summary>
	/// The add-in's advanced bars and how they were laid out at each side of the browser window
	/// when the add-in was designed.
	/// </summary>
	[ToolboxItem(false), DesignTimeVisible(true), ComVisible(false)]
	public sealed class ADXIEAdvancedBarsManager : Component, IRemoteHelper
	{
		/// <summary>
		/// The bars docked at one side of the browser window, in order, and the side's size.
		/// </summary>
		[Serializable]
		public class LayoutInfo
		{
			public string[] BarIds = new string[0];
			public int Size;

			/// <summary>
			/// Takes the side's size from the bar's ActualSize (its width at the left and right, its
			/// height at the top and bottom).
			/// </summary>
			public void SetSize(ADXIEAdvancedBarItem item, bool broadcast)
			{
				if (item.Layout == ADXIEAdvancedBarLayout.ablLeft || item.Layout == ADXIEAdvancedBarLayout.ablRight)
					this.Size = item.ActualSize.Width;
				else
					this.Size = item.ActualSize.Height;
			}
		}

		private readonly ADXIEAdvancedBarItemCollection bars;
		private LayoutInfo activeTopLayout = new LayoutInfo();
		private LayoutInfo activeBottomLayout = new LayoutInfo();
		private LayoutInfo activeLeftLayout = new LayoutInfo();
		private LayoutInfo activeRightLayout = new LayoutInfo();
		private tagREADYSTATE browserState = tagREADYSTATE.READYSTATE_UNINITIALIZED;
		private bool isKeyboardLayoutChanging;
		private bool keyboardLocked = true;
		private bool splitterModeActive;
		private IntPtr hwndTabWindow = IntPtr.Zero;
		private ADXIEModule module;
		private IntPtr menuHandle = IntPtr.Zero;
		private readonly SortedList menuItems = new SortedList();

		public ADXIEAdvancedBarsManager()
		{
			this.bars = new ADXIEAdvancedBarItemCollection(this);
		}

		public ADXIEAdvancedBarsManager(IContainer container) : this()
		{
			container.Add(this);
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ADXIEAdvancedBarItemCollection Bars
		{
			get { return this.bars; }
		}

		public LayoutInfo ActiveTopLayout
		{
			get { return this.activeTopLayout; }
			set { this.activeTopLayout = value; }
		}

		public LayoutInfo ActiveBottomLayout
		{
			get { return this.activeBottomLayout; }
			set { this.activeBottomLayout = value; }
		}

		public LayoutInfo ActiveLeftLayout
		{
			get { return this.activeLeftLayout; }
			set { this.activeLeftLayout = value; }
		}

		public LayoutInfo ActiveRightLayout
		{
			get { return this.activeRightLayout; }
			set { this.activeRightLayout = value; }
		}

		[Browsable(false)]
		public tagREADYSTATE BrowserState
		{
			get { return this.browserState; }
			set { this.browserState = value; }
		}

		[Browsable(false)]
		public bool IsKeyboardLayoutChanging
		{
			get { return this.isKeyboardLayoutChanging; }
			set { this.isKeyboardLayoutChanging = value; }
		}

		[DefaultValue(true)]
		public bool KeyboardLocked
		{
			get { return this.keyboardLocked; }
			set { this.keyboardLocked = value; }
		}

		[DefaultValue(false)]
		public bool SplitterModeActive
		{
			get { return this.splitterModeActive; }
			set { this.splitterModeActive = value; }
		}

		/// <summary>
		/// Connects the manager to the tab that its module attached to; each bar's id is entered in
		/// the layout of its side if the designed layouts do not hold it yet.
		/// </summary>
		internal void Initialize(IntPtr hwndTabWindow, ADXIEModule module)
		{
			this.hwndTabWindow = hwndTabWindow;
			this.module = module;
			for (int i = 0; i < this.bars.Count; i++)
			{
				ADXIEAdvancedBarItem item = this.bars[i];
				if (FindLayout(item.Id) == null)
					MoveBar(item, item.Layout, item.Layout);
				UpdateBar(item);
			}
		}

		/// <summary>
		/// Shows or hides the item's bar once the manager is connected to its module. The bar is
		/// created from the item's BarType (in the module's assembly) the first time the item is
		/// shown, connected to the module and put into the browser's tab window.
		/// </summary>
		internal void UpdateBar(ADXIEAdvancedBarItem item)
		{
			if (this.module == null)
				return;
			ADXIEAdvancedBar bar = item.BarObj as ADXIEAdvancedBar;
			if (bar == null && item.Visible && !string.IsNullOrEmpty(item.BarType))
			{
				try
				{
					Type type = this.module.GetType().Assembly.GetType(item.BarType, true);
					bar = (ADXIEAdvancedBar)Activator.CreateInstance(type);
					bar.ConnectTo(this.module, item);
					item.BarObj = bar;
					if (this.hwndTabWindow != IntPtr.Zero)
						Win32.SetParent(bar.Handle, this.hwndTabWindow);
				}
				catch (Exception ex)
				{
					this.module.DoError(this, ex);
					return;
				}
			}
			if (bar != null)
				bar.Visible = item.Visible;
		}

		/// <summary>
		/// True while a bar of the manager is shown.
		/// </summary>
		internal bool IsActive
		{
			get
			{
				for (int i = 0; i < this.bars.Count; i++)
				{
					if (this.bars[i].Visible)
						return true;
				}
				return false;
			}
		}

		/// <summary>
		/// True once Initialize connected the manager to a tab.
		/// </summary>
		internal bool IsConnected
		{
			get { return this.module != null && this.hwndTabWindow != IntPtr.Zero; }
		}

		internal LayoutInfo GetLayout(ADXIEAdvancedBarLayout layout)
		{
			switch (layout)
			{
				case ADXIEAdvancedBarLayout.ablTop:
					return this.activeTopLayout;
				case ADXIEAdvancedBarLayout.ablBottom:
					return this.activeBottomLayout;
				case ADXIEAdvancedBarLayout.ablRight:
					return this.activeRightLayout;
				default:
					return this.activeLeftLayout;
			}
		}

		private LayoutInfo FindLayout(string barId)
		{
			foreach (LayoutInfo info in new LayoutInfo[] { this.activeTopLayout, this.activeBottomLayout, this.activeLeftLayout, this.activeRightLayout })
			{
				if (Array.IndexOf(info.BarIds, barId) >= 0)
					return info;
			}
			return null;
		}

		/// <summary>
		/// Takes the bar's id out of the layout of its old side and appends it to the new side's.
		/// </summary>
		internal void MoveBar(ADXIEAdvancedBarItem item, ADXIEAdvancedBarLayout oldLayout, ADXIEAdvancedBarLayout newLayout)
		{
			LayoutInfo from = FindLayout(item.Id);
			if (from != null)
			{
				ArrayList ids = new ArrayList(from.BarIds);
				ids.Remove(item.Id);
				from.BarIds = (string[])ids.ToArray(typeof(string));
			}
			LayoutInfo to = GetLayout(newLayout);
			ArrayList newIds = new ArrayList(to.BarIds);
			newIds.Add(item.Id);
			to.BarIds = (string[])newIds.ToArray(typeof(string));
		}

		/// <summary>
		/// Posts a bar change to the message windows of the module's other tabs (ids 11833 layout,
		/// 11840 visibility), where the module applies it without sending it back.
		/// </summary>
		internal void PostToOtherTabs(int message, int index, int value)
		{
			if (this.module == null || index < 0)
				return;
			foreach (ADXIEModule other in this.module.GetModulesByTypeName(this.module.GetType().FullName))
			{
				IntPtr hwnd = other.NativeWindowHandle;
				if (other != this.module && hwnd != IntPtr.Zero)
					Win32.PostMessage(hwnd, message, (IntPtr)index, (IntPtr)value);
			}
		}

		/// <summary>
		/// A bar value that another tab changed: valueId 5 is Visible. The change is not sent back;
		/// the bar raises no event for it, so raiseEvents changes nothing.
		/// </summary>
		void IRemoteHelper.SetItemValue(int index, int valueId, bool value, bool raiseEvents)
		{
			if (index < 0 || index >= this.bars.Count || valueId != 5)
				return;
			ADXIEAdvancedBarItem item = this.bars[index];
			bool lastRemoteState = item.lockRemoteChanges;
			item.lockRemoteChanges = true;
			try
			{
				item.SetVisible(value);
			}
			finally
			{
				item.lockRemoteChanges = lastRemoteState;
			}
		}

		/// <summary>
		/// Adds a checked entry per bar shown in the menu (checked while the bar is visible, grayed
		/// while it is disabled) to the browser's menu at position; ids follow nextId. The entries
		/// are plain strings, so the owner-drawn mode of the menu does not apply to them.
		/// </summary>
		internal void CreateMenuItems(long hMenu, SortedList activeMenuItems, bool ownerDraw, ref int position, ref uint nextId)
		{
			this.menuItems.Clear();
			this.menuHandle = (IntPtr)hMenu;
			for (int i = 0; i < this.bars.Count; i++)
			{
				ADXIEAdvancedBarItem item = this.bars[i];
				if (!item.ShowInMenu)
					continue;
				Win32.MENUITEMINFO info = new Win32.MENUITEMINFO();
				info.cbSize = (uint)Marshal.SizeOf(typeof(Win32.MENUITEMINFO));
				info.fMask = Win32.MIIM_ID | Win32.MIIM_STATE | Win32.MIIM_STRING | Win32.MIIM_FTYPE;
				info.fType = Win32.MFT_STRING;
				info.fState = (item.Visible ? Win32.MFS_CHECKED : 0) | (item.Enabled ? Win32.MFS_ENABLED : Win32.MFS_GRAYED);
				info.wID = ++nextId;
				IntPtr text = Marshal.StringToHGlobalAuto(item.MenuText);
				try
				{
					info.dwTypeData = text;
					info.cch = (uint)item.MenuText.Length;
					if (Win32.InsertMenuItem((IntPtr)hMenu, (uint)position, true, ref info))
					{
						position++;
						this.menuItems[info.wID] = item;
					}
				}
				finally
				{
					Marshal.FreeHGlobal(text);
				}
			}
		}

		/// <summary>
		/// Removes the entries that CreateMenuItems put into that menu.
		/// </summary>
		internal void ReleaseMenuItems(long hMenu)
		{
			if (this.menuHandle != (IntPtr)hMenu)
				return;
			foreach (uint id in this.menuItems.Keys)
			{
				int position = Win32.GetMenuPosFromID(this.menuHandle, id);
				if (position >= 0)
					Win32.RemoveMenu(this.menuHandle, (uint)position, Win32.MF_BYPOSITION);
			}
			this.menuItems.Clear();
			this.menuHandle = IntPtr.Zero;
		}

		/// <summary>
		/// A click on a bar's menu entry shows or hides the bar; false when the id is not one of the
		/// manager's entries.
		/// </summary>
		internal bool DoOnClickMenuItem(uint itemId)
		{
			ADXIEAdvancedBarItem item = this.menuItems[itemId] as ADXIEAdvancedBarItem;
			if (item == null)
				return false;
			if (item.Enabled)
			{
				item.changedViaUI = true;
				try
				{
					item.Visible = !item.Visible;
				}
				finally
				{
					item.changedViaUI = false;
				}
			}
			return true;
		}
	}

	/// <summary>
	/// The side of the browser window an advanced bar is docked at.
	/// </summary>
	[ComVisible(false)]
	public enum ADXIEAdvancedBarLayout
	{
		ablLeft = 1,
		ablRight = 2,
		ablTop = 3,
		ablBottom = 4
	}
}
