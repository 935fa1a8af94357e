using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ObroVik.IE
{
	/// <summary>
	/// The base of a button on IE's Commands toolbar; from IE 8 on the commands are also menu items.
	/// </summary>
	[ToolboxItem(false), DesignTimeVisible(false), ComVisible(false)]
	public abstract class ADXIECustomCommand : Component, IMenuItem
	{
		internal MenuItemData mdata = new MenuItemData();
		private ADXIECommandsControlCollection collection;
		private IRemoteModule ieModule;
		private string caption = string.Empty;
		private string toolTip = string.Empty;
		private bool enabled = true;
		private bool visible = true;
		private bool pressed;
		private int normalImage = -1;
		private int largeImage = -1;
		private int commandId;
		private bool compatibleMode;
		private ImageList imageList;
		private ADXIECommandStyle style;

		[Description("Occurs when the user clicks the command.")]
		public event EventHandler OnClick;

		protected ADXIECustomCommand(ADXIECommandStyle style)
		{
			this.style = style;
		}

		[DefaultValue(""), Localizable(true), Description("The caption of the command.")]
		public string Caption
		{
			get { return this.caption; }
			set { this.caption = value == null ? string.Empty : value; }
		}

		[DefaultValue(""), Localizable(true), Description("The tooltip of the command; the status bar shows it for the menu item.")]
		public string ToolTip
		{
			get { return this.toolTip; }
			set { this.toolTip = value == null ? string.Empty : value; }
		}

		[DefaultValue(true)]
		public bool Enabled
		{
			get { return this.enabled; }
			set { this.enabled = value; }
		}

		[DefaultValue(true)]
		public bool Visible
		{
			get { return this.visible; }
			set { this.visible = value; }
		}

		[DefaultValue(-1), TypeConverter(typeof(ADXIENormalImageIndexConverter)),
		Description("The index of the 16x16 image in the NormalImages list of the commands component; -1 for none.")]
		public int NormalImage
		{
			get { return this.normalImage; }
			set { this.normalImage = value; }
		}

		[DefaultValue(-1), TypeConverter(typeof(ADXIELargeImageIndexConverter)),
		Description("The index of the 24x24 image in the LargeImages list of the commands component; -1 for none.")]
		public int LargeImage
		{
			get { return this.largeImage; }
			set { this.largeImage = value; }
		}

		[TypeConverter(typeof(ADXIECommandStyleConvertor)), Description("How the button behaves when clicked.")]
		public ADXIECommandStyle Style
		{
			get { return this.style; }
			set { this.style = value; }
		}

		[Browsable(false)]
		public virtual ADXIEMenuItemCollection Items
		{
			get { return null; }
			set { }
		}

		[Browsable(false)]
		public ADXIECommandsControlCollection Collection
		{
			get { return this.collection; }
		}

		[Browsable(false)]
		public bool IsParent
		{
			get { return this.Items != null && this.Items.Count > 0; }
		}

		internal int CommandId
		{
			get { return this.commandId; }
		}

		internal IRemoteModule IEModule
		{
			get { return this.ieModule; }
			set { this.ieModule = value; }
		}

		internal void SetCollection(ADXIECommandsControlCollection value)
		{
			this.collection = value;
		}

		internal void SetCommandId(int id)
		{
			this.commandId = id;
		}

		internal void SetImageList(ImageList images)
		{
			this.imageList = images;
		}

		internal void SetCompatibleMode(bool value)
		{
			this.compatibleMode = value;
		}

		internal ADXIEMenuItemCollection GetItems()
		{
			return this.Items;
		}

		internal byte GetState()
		{
			int state = 0;
			if (this.enabled)
				state |= Win32.TBSTATE_ENABLED;
			if (!this.visible)
				state |= Win32.TBSTATE_HIDDEN;
			if (this.pressed)
				state |= Win32.TBSTATE_CHECKED;
			return (byte)state;
		}

		internal byte GetStyle()
		{
			switch (this.style)
			{
				case ADXIECommandStyle.csToggleButton:
					return (byte)Win32.BTNS_CHECK;
				case ADXIECommandStyle.csDropDown:
					return (byte)Win32.TBSTYLE_DROPDOWN;
				case ADXIECommandStyle.csWholeDropDown:
					return (byte)Win32.TBSTYLE_WHOLEDROPDOWN;
			}
			return (byte)Win32.BTNS_BUTTON;
		}

		internal bool GetHasImage()
		{
			return this.imageList != null && this.normalImage > -1 && this.normalImage < this.imageList.Images.Count;
		}

		/// <summary>
		/// The command as a menu item: caption, checked and enabled state, the normal image (owner
		/// drawn) and, for a drop-down, a new popup for its items.
		/// </summary>
		internal Win32.MENUITEMINFO GetMenuItemInfo(uint id, bool useOwnerDraw)
		{
			Win32.MENUITEMINFO mii = new Win32.MENUITEMINFO();
			mii.cbSize = (uint)Marshal.SizeOf(typeof(Win32.MENUITEMINFO));
			mii.fMask = Win32.MIIM_ID | Win32.MIIM_STATE | Win32.MIIM_FTYPE | Win32.MIIM_STRING | Win32.MIIM_DATA;
			mii.wID = id;
			mii.dwItemData = (IntPtr)id;
			mii.dwTypeData = Marshal.StringToHGlobalAuto(this.caption);
			mii.cch = (uint)this.caption.Length;
			this.mdata.itemText = this.caption;
			this.mdata.description = this.toolTip;
			if (this.mdata.image != null)
			{
				this.mdata.image.Dispose();
				this.mdata.image = null;
			}
			if (this.GetHasImage())
				this.mdata.image = this.imageList.Images[this.normalImage].Clone() as Bitmap;
			if ((useOwnerDraw && !this.compatibleMode) || this.GetHasImage())
				mii.fType |= Win32.MFT_OWNERDRAW;
			if (this.pressed)
				mii.fState |= Win32.MFS_CHECKED;
			mii.fState |= this.enabled ? Win32.MFS_ENABLED : Win32.MFS_DISABLED;
			if (this.IsParent)
			{
				mii.fMask |= Win32.MIIM_SUBMENU;
				mii.hSubMenu = Win32.CreatePopupMenu();
			}
			this.mdata.fType = mii.fType;
			return mii;
		}

		/// <summary>
		/// A click that did not come through the toolbar (menu or shortcut) also flips a toggle
		/// button, which the toolbar does by itself.
		/// </summary>
		internal void DoOnClick(bool changeState)
		{
			if (changeState && this.style == ADXIECommandStyle.csToggleButton)
				this.pressed = !this.pressed;
			if (this.OnClick != null)
				this.OnClick(this, EventArgs.Empty);
		}

		string IMenuItem.Description
		{
			get { return this.toolTip; }
		}

		bool IMenuItem.IsRadioCheck
		{
			get { return false; }
		}

		/// <summary>
		/// A disposed command leaves its collection, as the editors' removal of a command expects.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.mdata.image != null)
			{
				this.mdata.image.Dispose();
				this.mdata.image = null;
			}
			if (disposing && this.collection != null)
				this.collection.Remove(this);
			base.Dispose(disposing);
		}
	}

	/// <summary>
	/// A button, or a toggle button, on the Commands toolbar.
	/// </summary>
	[ToolboxItem(false), DesignTimeVisible(false), ComVisible(false)]
	public sealed class ADXIECommandButton : ADXIECustomCommand
	{
		public ADXIECommandButton() : base(ADXIECommandStyle.csButton)
		{
		}

		public ADXIECommandButton(IContainer container) : this()
		{
			container.Add(this);
		}
	}

	/// <summary>
	/// A drop-down button on the Commands toolbar with a menu of items; a split button also
	/// has a part that clicks.
	/// </summary>
	[ToolboxItem(false), DesignTimeVisible(false), ComVisible(false)]
	public sealed class ADXIECommandDropDown : ADXIECustomCommand
	{
		private ADXIEMenuItemCollection items;

		public ADXIECommandDropDown() : base(ADXIECommandStyle.csWholeDropDown)
		{
			this.items = new ADXIEMenuItemCollection(this);
		}

		public ADXIECommandDropDown(IContainer container) : this()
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

		[DefaultValue(false), Description("True if the button has a part that clicks beside the arrow.")]
		public bool SplitButton
		{
			get { return this.Style == ADXIECommandStyle.csDropDown; }
			set { this.Style = value ? ADXIECommandStyle.csDropDown : ADXIECommandStyle.csWholeDropDown; }
		}

		/// <summary>
		/// Shows the items under the button and runs the one chosen.
		/// </summary>
		internal void ShowPopup()
		{
			IntPtr toolbar = this.Collection != null && this.Collection.Owner != null ? this.Collection.Owner.Handle : IntPtr.Zero;
			IntPtr hMenu = Win32.CreatePopupMenu();
			try
			{
				SortedList active = new SortedList(), clickItems = new SortedList(), popups = new SortedList();
				uint nextId = (uint)this.CommandId;
				bool ownerDraw = false;
				ADXIECustomMenuItem.InsertItems(this.items, hMenu, this.IEModule, active, clickItems, popups, false, true, ref nextId, ref ownerDraw);
				Win32.RECT rect = new Win32.RECT();
				Win32.SendMessage(toolbar, Win32.TB_GETRECT, (IntPtr)this.CommandId, ref rect);
				POINT pt = new POINT();
				pt.x = rect.Left;
				pt.y = rect.Bottom;
				Win32.ClientToScreen(toolbar, ref pt);
				uint chosen = (uint)Win32.TrackPopupMenuEx(hMenu, Win32.TPM_LEFTALIGN | Win32.TPM_RETURNCMD | Win32.TPM_NONOTIFY, pt.x, pt.y, toolbar, IntPtr.Zero);
				ADXIECustomMenuItem item = clickItems[chosen] as ADXIECustomMenuItem;
				if (item != null)
					item.DoOnClick(null, null);
			}
			finally
			{
				Win32.DestroyMenu(hMenu);
			}
		}
	}

	/// <summary>
	/// The commands of an ADXIECommands component, in toolbar order.
	/// </summary>
	[ComVisible(false)]
	public class ADXIECommandsControlCollection : CollectionBase, IDisposable
	{
		private readonly ADXIECommands owner;

		public ADXIECommandsControlCollection(ADXIECommands owner)
		{
			this.owner = owner;
		}

		public ADXIECommands Owner
		{
			get { return this.owner; }
		}

		public ADXIECustomCommand this[int index]
		{
			get { return (ADXIECustomCommand)this.List[index]; }
			set { this.List[index] = value; }
		}

		public int Add(ADXIECustomCommand command)
		{
			return this.List.Add(command);
		}

		public void Remove(ADXIECustomCommand command)
		{
			this.List.Remove(command);
		}

		public int IndexOf(ADXIECustomCommand command)
		{
			return this.List.IndexOf(command);
		}

		public ADXIECommandsControlCollection Copy()
		{
			ADXIECommandsControlCollection result = new ADXIECommandsControlCollection(this.owner);
			foreach (ADXIECustomCommand command in this.List)
				result.Add(command);
			return result;
		}

		/// <summary>
		/// Disposes the commands and empties the list.
		/// </summary>
		public void Dispose()
		{
			ArrayList commands = new ArrayList(this.List);
			this.Clear();
			foreach (ADXIECustomCommand command in commands)
				command.Dispose();
		}

		protected override void OnValidate(object value)
		{
			if (!(value is ADXIECustomCommand))
				throw new ArgumentException("The collection holds commands only.");
		}

		protected override void OnInsertComplete(int index, object value)
		{
			((ADXIECustomCommand)value).SetCollection(this);
		}

		protected override void OnSetComplete(int index, object oldValue, object newValue)
		{
			this.Release(oldValue);
			((ADXIECustomCommand)newValue).SetCollection(this);
		}

		protected override void OnRemoveComplete(int index, object value)
		{
			this.Release(value);
		}

		protected override void OnClear()
		{
			foreach (object command in this.List)
				this.Release(command);
		}

		private void Release(object value)
		{
			ADXIECustomCommand command = value as ADXIECustomCommand;
			if (command != null && command.Collection == this)
				command.SetCollection(null);
		}
	}

	/// <summary>
	/// What the Commands toolbar of one browser window shows for one command.
	/// </summary>
	internal class ADXIECommandInfo
	{
		public string tooltip;
		public int defaultImageIndex = -1;
		public int normalImage = -1;
		public int largeImage = -1;
		public Win32.TBBUTTON_x86 btn_x86;
		public Win32.TBBUTTON_x64 btn_x64;
	}

	/// <summary>
	/// The Commands toolbar data that the add-ins of one browser window share, by the window
	/// handle in CurrentInstance: the buttons by command id and the 16 and 24 pixel bitmaps.
	/// </summary>
	internal class MainThreadWindows
	{
		public static readonly Hashtable CurrentInstance = Hashtable.Synchronized(new Hashtable());

		public readonly SortedList CommandsInfo = new SortedList();
		public readonly ArrayList ImageList16 = new ArrayList();
		public readonly ArrayList ImageList24 = new ArrayList();

		/// <summary>
		/// The browser window's Commands toolbar (IE 7 and later), once a module with commands
		/// connected.
		/// </summary>
		public IntPtr hwndCommands = IntPtr.Zero;

		/// <summary>
		/// The id that tells this browser window's connection apart from the others of the process.
		/// </summary>
		public IntPtr lpSubClassID = IntPtr.Zero;

		private static int lastSubClassID;

		/// <summary>
		/// Connects a module's message window to the browser window: finds the Commands toolbar
		/// (CommandBarClass > ToolbarWindow32) for a module with commands, and returns the window
		/// that draws the tab row (DirectUIHWND) when tabs are shown, or zero. The module's window
		/// and its shortcut flag are not kept.
		/// </summary>
		public IntPtr ConnectToMainWindow(IntPtr hwndMain, IntPtr hwndModule, bool tabbedBrowsing, bool quickTabs, bool handleShortcuts, bool hasCommands, int ieVersion)
		{
			if (this.lpSubClassID == IntPtr.Zero)
				this.lpSubClassID = (IntPtr)System.Threading.Interlocked.Increment(ref lastSubClassID);
			if (hasCommands && ieVersion >= 7 && this.hwndCommands == IntPtr.Zero)
				this.hwndCommands = FindDescendant(FindDescendant(hwndMain, "CommandBarClass"), "ToolbarWindow32");
			if (tabbedBrowsing && (quickTabs || ieVersion >= 8))
				return FindDescendant(hwndMain, "DirectUIHWND");
			return IntPtr.Zero;
		}

		private static IntPtr FindDescendant(IntPtr parent, string className)
		{
			IntPtr found = IntPtr.Zero;
			if (parent == IntPtr.Zero)
				return found;
			Win32.EnumChildWindows(parent, (hwnd, param) =>
			{
				if (Globals.CompareOBDELIXStrings(Globals.GetWindowClassName(hwnd), className))
				{
					found = hwnd;
					return false;
				}
				return true;
			}, IntPtr.Zero);
			return found;
		}
	}
}
