/*
 * Holds the design-time settings for one browser bar: its type name, toolbar icons, texts, docking
 * position, size limits and startup and button flags. Each public property reads or writes its
 * backing field while holding a lock on the item itself. An owning collection links itself in
 * through SetCollection, which also copies that collection's Owner into the module field. A live
 * bar object is attached later through SetBarObj and exposed read-only as BarObj. Disposing the
 * item removes it from its collection.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;

namespace ObroVik.IE
{
	/// <summary>
	/// The item is hidden from the toolbox and from COM, and it is edited through its own designer
	/// instead of standing alone on a design surface.
	/// </summary>
	[ 
	ToolboxItem(false), DesignTimeVisible(false)] 
	[Designer(typeof(ADXIEBarItemDesigner))]
	[ComVisible(false)]

	public sealed class ADXIEBarItem : System.ComponentModel.Component
	{
		/// <summary>
		/// Becomes true on the first managed dispose, so a repeated Dispose(true) call does not try
		/// to remove the item from its collection a second time.
		/// </summary>
		private bool disposed = false;
		private ADXIEBarCollection collection = null;
		/// <summary>
		/// This is only ever set by SetCollection, from the Owner of the collection the item joins.
		/// </summary>
		private ADXIEModule module = null;
		private ADXIEBar barObj = null;
		private System.Drawing.Size integralSize = new System.Drawing.Size(1, 1);

		#region Constructor & Destructor
		/// <summary>
		/// Adding the item to the container lets the container dispose it along with the
		/// container's other components.
		/// </summary>
		public ADXIEBarItem(System.ComponentModel.IContainer container)
		{
			container.Add(this);
			// Required for Windows.Forms Class Composition Designer support
			InitializeComponent();
		}
		
		public ADXIEBarItem()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Removal from the collection happens only on the disposing path, not during finalization.
		/// The flag is set before Remove is called, and base.Dispose runs in every case.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if(disposing && !disposed)
			{
				disposed = true;
				if(collection != null)
					collection.Remove(this);
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Component Designer generated code
		private void InitializeComponent()
		{
		}
		#endregion

		#region Properties

		[ 
		Browsable(true), 
		DefaultValue(""),
		Category("Add-in Express IE Bar"), 
		Editor(@"ObroVik.IE.Design.ADXIEItemTypeEditor, ObroVik.IE.Design", 
				typeof(System.Drawing.Design.UITypeEditor)),
		TypeConverter( "ObroVik.IE.Design.ADXIEForCheckingPurposesConverter, ObroVik.IE.Design" ),
		RefreshProperties(RefreshProperties.Repaint),
		Description("The type name of the bar. Requires Unregister/Register.")
		] 
		public string BarType 
		{
			// Each accessor on this item locks the instance, so a read never overlaps a write made
			// from another thread.
			get{lock(this){return barType;}}
			set{lock(this){barType = value;}}
		}
		private string barType = string.Empty;

		[ 
		Browsable(true), 
		DefaultValue(ADXIESaveSizeMode.Default),
		Category("Add-in Express IE Bar"), 
		Description("Returns or sets an ADXIESaveSizeMode specifying how the size of the IE bar is saved/restored.")
		] 
		public ADXIESaveSizeMode SaveSizeMode 
		{ 
			get{lock(this){return saveSizeMode;}}
			set{lock(this){saveSizeMode = value;}}
		}
		private ADXIESaveSizeMode saveSizeMode = ADXIESaveSizeMode.Default;

		[Browsable(true), 
		Category("Add-in Express IE Bar"),
		Localizable(true),
		Editor(@"ObroVik.IE.Design.OBDELIXIconEditor, ObroVik.IE.Design", typeof(System.Drawing.Design.UITypeEditor)),
		DefaultValue(""),
		Description("REQUIRED. The resource name of an icon for the toolbar button associated with the bar.")
		] 
		public string ToolButtonActiveIcon 
		{
			get{lock(this){return toolButtonActiveIcon;}}
			set{lock(this){toolButtonActiveIcon = value;}}
		}
		private string toolButtonActiveIcon = string.Empty;

		[ Browsable(false), 
		DefaultValue(""),
		Category("Add-in Express IE Bar"), 
		Localizable(true),
		Editor(@"ObroVik.IE.Design.OBDELIXIconEditor, ObroVik.IE.Design", typeof(System.Drawing.Design.UITypeEditor)),
		Description("REQUIRED. The resource name of an icon for the toolbar button associated with the bar."),
		Obsolete("The \'ToolButtonInactiveIcon\' property is deprecated in the current Add-in Express version. Please use the \'ToolButtonActiveIcon\' property instead.")
		] 
		public string ToolButtonInactiveIcon 
		{
			get{lock(this){return toolButtonInactiveIcon;}}
			set{lock(this){toolButtonInactiveIcon = value;}}
		}
		private string toolButtonInactiveIcon = string.Empty;

		[ Browsable(true), 
		DefaultValue(""),
		Category("Add-in Express IE Bar"), 
		Localizable(true),
		Description("Returns or sets the help string which is shown in the status bar when the user selects the menu item associated with the bar.")
		] 
		public string HelpText
		{
			get{lock(this){return helpText;}}
			set{lock(this){helpText = value;}}
		}
		private string helpText = string.Empty;

		[ Browsable(true), 
		DefaultValue(""),
		Category("Add-in Express IE Bar"), 
		Localizable(true),
		Description("REQUIRED. The text for the toolbar button associated with the bar.")
		]
		public string MenuText 
		{
			get{lock(this){return menuText;}}
			set
			{
				lock(this)
				{
					// A null or empty value is ignored and the previous text is kept. For example,
					// setting "Bar" and then "" leaves "Bar", so once the text is set it cannot be
					// cleared through this setter.
					if(!String.IsNullOrEmpty(value))
						menuText = value;
				}
			}
		}
		private string menuText = string.Empty;

		[ Browsable(true), 
		DefaultValue(ADXIEDockPosition.Vertical),
		Category("Add-in Express IE Bar"), 
		Description("The initial docking position of the bar.")
		]
		public ADXIEDockPosition DockPosition 
		{
			get{lock(this){return dockPosition;}}
			set{lock(this){dockPosition = value;}}
		}
		private ADXIEDockPosition dockPosition = ADXIEDockPosition.Vertical;

		[ Browsable(true), 
		DefaultValue(""),
		Category("Add-in Express IE Bar"), 
		Localizable(true),
		Description("REQUIRED. The title of the bar.")
		]
		public string Title 
		{
			get{lock(this){return title;}}
			set{lock(this){title = value;}}
		}
		private string title = string.Empty;

		[ Browsable(true), 
		DefaultValue(-1),
		Category("Add-in Express IE Bar"),
		Description("The minimal size of the bar. For ADXIEDockPosition.Vertical, this property restricts the bar width. For ADXIEDockPosition.Horizontal, this property restricts the bar height. When property value is -1, there is no restriction.")
		]
		public int MinSize
		{
			get{lock(this){return minSize;}}
			set
			{
				lock(this)
				{
					// The value is stored first and then clamped. Anything below -1 becomes -1,
					// which means no restriction. For example, -5 is stored as -1, while 0 and
					// positive values are kept as given. MinSize is not compared with MaxSize.
					minSize = value;
					if(minSize<-1) minSize = -1;
				}
			}
		}
		private int minSize = -1;

		[ Browsable(true), 
		DefaultValue(-1),
		Category("Add-in Express IE Bar"), 
		Description("The maximal size of the bar. For ADXIEDockPosition.Vertical, this property restricts the bar width. For ADXIEDockPosition.Horizontal, this property restricts the bar height. When property value is -1, there is no restriction.")
		]
		public int MaxSize
		{
			get{lock(this){return maxSize;}}
			set
			{
				lock(this)
				{
					// This uses the same clamp as MinSize: -3 becomes -1, and 0 or any larger
					// value is stored unchanged.
					maxSize = value;
					if(maxSize<-1) maxSize = -1;
				}
			}
		}
		private int maxSize = -1;

		[ Browsable(true), 
		DefaultValue(false),
		Category("Add-in Express IE Bar"), 
		Description("If true, the bar is shown when IE starts. If false, the user has to click on the toolbar button associated with the bar (the AddToolButton property is true) or use the View | Explorer Bar | %BarTitle% menu item in IE.")
		] 
		public bool LoadAtStartup 
		{
			get{lock(this){return loadAtStartup;}}
			set{lock(this){loadAtStartup = value;}}
		}
		private bool loadAtStartup = false;

		[ Browsable(true), 
		DefaultValue(true),
		Category("Add-in Express IE Bar"), 
		Description("If true (default), the toolbar button associated with the bar is shown. If false, the user can show or hide the bar using the View | Explorer Bar | %BarTitle% menu item in IE.")
		] 
		public bool AddToolButton 
		{
			get{lock(this){return addToolButton;}}
			set{lock(this){addToolButton = value;}}
		}
		private bool addToolButton = true;

		[ Browsable(true), 
		DefaultValue(true),
		Category("Add-in Express IE Bar"), 
		Description("If true (default), the toolbar button associated with the bar is shown. If false, the user can show or hide the toolbar button associated with the bar using the Customize Command Bar | Add Or Remove Commands context menu item.")
		] 
		public bool ToolButtonDefaultVisible
		{
			get{lock(this){return toolButtonDefaultVisible;}}
			set{lock(this){toolButtonDefaultVisible = value;}}
		}
		private bool toolButtonDefaultVisible = true;

		[ 
		Browsable(true), 
		DefaultValue(true),
		Category("Add-in Express IE Bar"), 
		Description("Returns or sets a Boolean value that specifies if the bar is enabled. Requires Unregister/Register.")
		] 
		public bool Enabled 
		{
			get{lock(this){return enabled;}}
			set{lock(this){enabled = value;}}
		}
		private bool enabled = true;

		[Browsable(false)]
		public ADXIEBar BarObj
		{
			// This stays null until SetBarObj is called, so callers must allow for a missing bar.
			get{lock(this){return barObj;}}
		}

		[Browsable(false)]
		public ADXIEBarCollection Collection
		{
			// This is null while the item belongs to no collection. It is set only through
			// SetCollection.
			get{lock(this){return collection;}}
		}
		#endregion

		#region internal implementation
		/// <summary>
		/// Unlike the property accessors, this method takes no lock. Passing null detaches the item
		/// from its collection but leaves the module from the earlier owner in place.
		/// </summary>
		internal void SetCollection(ADXIEBarCollection collection)
		{
			this.collection = collection;
			// The owner is only looked up when a collection is given, which avoids dereferencing
			// null.
			if(collection != null)
				module = collection.Owner;
		}

		/// <summary>
		/// This replaces any earlier bar reference without a lock. Passing null clears what BarObj
		/// returns.
		/// </summary>
		internal void SetBarObj(ADXIEBar bar)
		{
			barObj = bar;
		}
		#endregion
	}	
}
