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

		[Description("Occurs when Visible changes.")]
		public event EventHandler VisibleChanged;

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
			set
			{
				if (this.visible == value)
					return;
				this.visible = value;
				if (this.VisibleChanged != null)
					this.VisibleChanged(this, EventArgs.Empty);
			}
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

		public void Remove(ADXIEAdvancedBarItem item)
		{
			this.List.Remove(item);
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
	public sealed class ADXIEAdvancedBarsManager : Component
	{
		/// <summary>
		/// The bars docked at one side of the browser window, in order, and the side's size.
		/// </summary>
		[Serializable]
		public class LayoutInfo
		{
			public string[] BarIds = new string[0];
			public int Size;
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
	}
}
