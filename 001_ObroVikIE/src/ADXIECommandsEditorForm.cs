/*
 * Shows a tree-based collection editor for a command host, where the root node is the edited
 * ADXIECommands instance, its children are the commands in Items, and deeper nodes are menu items
 * collected recursively. OnEditValueChanged builds the tree and fills originalItems, and
 * UpdateEnabled then enables only the toolbar buttons and context menu entries that fit the
 * selected node's type. Toolbar buttons and context menu items sit at matching positions, and the
 * Tag set on each button in the Load handler decides what a button click and the matching menu
 * click do: a Type adds a new instance under the selected node, a string removes or moves it.
 * Adds, removes, moves and drag-and-drop change the tree nodes and the backing collections
 * together, rebuild Items from the root's direct children and set dirty. ComponentChanged also
 * sets dirty when a loaded component changes.
 */
namespace ObroVik.IE
{
	/// <summary>
	///   Collection editor form for commands.
	/// </summary>
	internal class ADXIECommandsEditorForm : ADXIECustomTreeViewCollectionEditor.ADXIECustomCollectionForm
	{
	    /// <summary>
	    /// Icons for the toolbar, the tree nodes and the owner-drawn menu items all come from this
	    /// one list, so SetImage and each button's ImageIndex depend on its image order.
	    /// </summary>
	    private System.Windows.Forms.ImageList imageList1;
	    /// <summary>
	    /// Attached to the tree in the Load handler; its eleven entries line up one-to-one with the
	    /// eleven toolbar buttons, and menuItem_Click and menuItem_DrawItem rely on that shared
	    /// index.
	    /// </summary>
	    private System.Windows.Forms.ContextMenu contextMenu;
	    private System.Windows.Forms.MenuItem commandMenuItem;
	    private System.Windows.Forms.MenuItem comboMenuItem;
	    private System.Windows.Forms.MenuItem deleteMenuItem;
	    private System.Windows.Forms.MenuItem upMenuItem;
	    private System.Windows.Forms.MenuItem downMenuItem;
	    private System.Windows.Forms.MenuItem menuItem1;
	    private System.Windows.Forms.MenuItem menuItem2;
	    /// <summary>
	    /// Button positions are hard-coded in UpdateEnabled (0 and 1 add commands, 3 to 5 add menu
	    /// items, 7 deletes, 9 and 10 move), so reordering the buttons means changing those indexes
	    /// too.
	    /// </summary>
	    private System.Windows.Forms.ToolBar topToolBar;
	    private System.Windows.Forms.ToolBarButton deleteButton;
	    private System.Windows.Forms.MenuItem dropdownMenuItem;
	    private System.Windows.Forms.MenuItem menuMenuItem;
	    private System.Windows.Forms.ToolBarButton toolBarButton1;
	    private System.Windows.Forms.ToolBarButton moveupButton;
	    private System.Windows.Forms.ToolBarButton movedownButton;
	    private System.Windows.Forms.ToolBarButton groupButton;
	    private System.Windows.Forms.ToolBarButton boxButton;
	    private System.Windows.Forms.ToolBarButton toolBarButton4;
	    private System.Windows.Forms.ToolBarButton commandButton;
	    private System.Windows.Forms.ToolBarButton splitButton;
	    private System.Windows.Forms.ToolBarButton labelButton;
	    private System.Windows.Forms.ToolBarButton checkboxButton;
	    private System.Windows.Forms.ToolBarButton editboxButton;
	    private System.Windows.Forms.ToolBarButton comboboxButton;
	    private System.Windows.Forms.ToolBarButton dropdownButton;
	    private System.Windows.Forms.ToolBarButton galleryButton;
	    private System.Windows.Forms.ToolBarButton menuButton;
	    private System.Windows.Forms.ToolBarButton toolBarButton15;
	    private System.Windows.Forms.ToolBarButton itemButton;
	    private System.Windows.Forms.ToolBarButton menusepButton;
	    private System.Windows.Forms.ToolBarButton launcherButton;
	    private System.Windows.Forms.ToolBarButton toolBarButton19;
	    private System.Windows.Forms.ToolBarButton buttonGroupButton;
	    private System.Windows.Forms.MenuItem groupMenuItem;
	    private System.Windows.Forms.MenuItem boxMenuItem;
	    private System.Windows.Forms.MenuItem buttonGroupMenuItem;
	    private System.Windows.Forms.MenuItem menuItem6;
	    private System.Windows.Forms.MenuItem splitMenuItem;
	    private System.Windows.Forms.MenuItem labelMenuItem;
	    private System.Windows.Forms.MenuItem checkMenuItem;
	    private System.Windows.Forms.MenuItem editMenuItem;
	    private System.Windows.Forms.MenuItem galleryMenuItem;
	    private System.Windows.Forms.MenuItem menuItem5;
	    private System.Windows.Forms.MenuItem itemMenuItem;
	    private System.Windows.Forms.MenuItem menusepMenuItem;
	    private System.Windows.Forms.MenuItem launcherMenuItem;
	    /// <summary>
	    /// Holds three entries; topToolBar_ButtonClick picks one by currentStyle - 1.
	    /// </summary>
	    private System.Windows.Forms.ContextMenu styleContextMenu;
	    private System.Windows.Forms.MenuItem menuItem3;
	    private System.Windows.Forms.MenuItem menuItem4;
	    private System.Windows.Forms.MenuItem menuItem7;
	    private System.Windows.Forms.ToolBarButton styleButton;
	    private System.Windows.Forms.ToolBarButton styleSepButton;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Cycles through 1, 2 and 3, one-based to match the three entries of styleContextMenu.
		/// </summary>
		private int currentStyle = 1;

		#region Constructors && destructors

		public ADXIECommandsEditorForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <param name="editor">Custom collection editor</param>
		public ADXIECommandsEditorForm(ADXIECustomTreeViewCollectionEditor editor) : base(editor)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Moves the table layout up to sit just below the top panel plus originalTableShift,
			// and grows its height by the same amount so its bottom edge stays put. For example,
			// Top 40, panel height 28 and a shift of 4 give num = 8, so Top becomes 32 and Height
			// grows by 8.
			int num = overArchingTableLayoutPanel.Top - (this.topPanel.Height + originalTableShift);
			overArchingTableLayoutPanel.Top = this.topPanel.Height + originalTableShift;
			overArchingTableLayoutPanel.Height += num;
			// The designer docks the toolbar at the bottom of the top panel; here it is docked at
			// the top when the form is built for an editor.
			this.topToolBar.Dock = System.Windows.Forms.DockStyle.Top;
		}

		/// <summary>Clean up any resources being used.</summary>
		protected override void Dispose( bool disposing )
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#endregion Constructors && destructors

		#region Designer generated code

		/// <summary>Required method for Designer support - do not modify
		/// the contents of this method with the code editor.</summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ADXIECommandsEditorForm));
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.contextMenu = new System.Windows.Forms.ContextMenu();
			this.groupMenuItem = new System.Windows.Forms.MenuItem();
			this.boxMenuItem = new System.Windows.Forms.MenuItem();
			this.buttonGroupMenuItem = new System.Windows.Forms.MenuItem();
			this.menuItem6 = new System.Windows.Forms.MenuItem();
			this.commandMenuItem = new System.Windows.Forms.MenuItem();
			this.splitMenuItem = new System.Windows.Forms.MenuItem();
			this.labelMenuItem = new System.Windows.Forms.MenuItem();
			this.checkMenuItem = new System.Windows.Forms.MenuItem();
			this.editMenuItem = new System.Windows.Forms.MenuItem();
			this.comboMenuItem = new System.Windows.Forms.MenuItem();
			this.dropdownMenuItem = new System.Windows.Forms.MenuItem();
			this.galleryMenuItem = new System.Windows.Forms.MenuItem();
			this.menuMenuItem = new System.Windows.Forms.MenuItem();
			this.menuItem5 = new System.Windows.Forms.MenuItem();
			this.itemMenuItem = new System.Windows.Forms.MenuItem();
			this.menusepMenuItem = new System.Windows.Forms.MenuItem();
			this.launcherMenuItem = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.deleteMenuItem = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.upMenuItem = new System.Windows.Forms.MenuItem();
			this.downMenuItem = new System.Windows.Forms.MenuItem();
			this.topToolBar = new System.Windows.Forms.ToolBar();
			this.groupButton = new System.Windows.Forms.ToolBarButton();
			this.boxButton = new System.Windows.Forms.ToolBarButton();
			this.buttonGroupButton = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton4 = new System.Windows.Forms.ToolBarButton();
			this.commandButton = new System.Windows.Forms.ToolBarButton();
			this.splitButton = new System.Windows.Forms.ToolBarButton();
			this.labelButton = new System.Windows.Forms.ToolBarButton();
			this.checkboxButton = new System.Windows.Forms.ToolBarButton();
			this.editboxButton = new System.Windows.Forms.ToolBarButton();
			this.comboboxButton = new System.Windows.Forms.ToolBarButton();
			this.dropdownButton = new System.Windows.Forms.ToolBarButton();
			this.galleryButton = new System.Windows.Forms.ToolBarButton();
			this.menuButton = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton15 = new System.Windows.Forms.ToolBarButton();
			this.itemButton = new System.Windows.Forms.ToolBarButton();
			this.menusepButton = new System.Windows.Forms.ToolBarButton();
			this.launcherButton = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton19 = new System.Windows.Forms.ToolBarButton();
			this.deleteButton = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
			this.moveupButton = new System.Windows.Forms.ToolBarButton();
			this.movedownButton = new System.Windows.Forms.ToolBarButton();
			this.styleSepButton = new System.Windows.Forms.ToolBarButton();
			this.styleButton = new System.Windows.Forms.ToolBarButton();
			this.styleContextMenu = new System.Windows.Forms.ContextMenu();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.menuItem7 = new System.Windows.Forms.MenuItem();
			this.topPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// addButton
			// 
			this.addButton.Name = "addButton";
			// 
			// cancelButton
			// 
			this.cancelButton.Name = "cancelButton";
			// 
			// addDownButton
			// 
			this.addDownButton.Name = "addDownButton";
			// 
			// listBox
			// 
			this.listBox.Name = "listBox";
			// 
			// propertyBrowser
			// 
			this.propertyBrowser.Name = "propertyBrowser";
			// 
			// downButton
			// 
			this.downButton.Name = "downButton";
			// 
			// okButton
			// 
			this.okButton.Name = "okButton";
			// 
			// helpButton
			// 
			this.helpButton.Name = "helpButton";
			// 
			// membersLabel
			// 
			this.membersLabel.Name = "membersLabel";
			// 
			// propertiesLabel
			// 
			this.propertiesLabel.Name = "propertiesLabel";
			// 
			// upButton
			// 
			this.upButton.Name = "upButton";
			// 
			// removeButton
			// 
			this.removeButton.Name = "removeButton";
			// 
			// groupBox1
			// 
			this.groupBox1.Name = "groupBox1";
			// 
			// topPanel
			// 
			this.topPanel.BackColor = System.Drawing.SystemColors.Control;
			this.topPanel.Controls.Add(this.topToolBar);
			this.topPanel.Name = "topPanel";
			this.topPanel.Size = new System.Drawing.Size(665, 28);
			// 
			// imageList1
			// 
			this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Fuchsia;
			// 
			// contextMenu
			// 
			this.contextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						this.commandMenuItem,
																						this.dropdownMenuItem,
																						this.menuItem6,
																						this.itemMenuItem,
																						this.menusepMenuItem,
																						this.menuMenuItem,
																						this.menuItem1,
																						this.deleteMenuItem,
																						this.menuItem2,
																						this.upMenuItem,
																						this.downMenuItem});
			// 
			// commandMenuItem
			// 
			this.commandMenuItem.Enabled = false;
			this.commandMenuItem.Index = 0;
			this.commandMenuItem.OwnerDraw = true;
			this.commandMenuItem.Text = "Command";
			this.commandMenuItem.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.menuItem_DrawItem);
			this.commandMenuItem.Click += new System.EventHandler(this.menuItem_Click);
			this.commandMenuItem.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.menuItem_MeasureItem);
			// 
			// dropdownMenuItem
			// 
			this.dropdownMenuItem.Enabled = false;
			this.dropdownMenuItem.Index = 1;
			this.dropdownMenuItem.OwnerDraw = true;
			this.dropdownMenuItem.Text = "Drop Down";
			this.dropdownMenuItem.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.menuItem_DrawItem);
			this.dropdownMenuItem.Click += new System.EventHandler(this.menuItem_Click);
			this.dropdownMenuItem.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.menuItem_MeasureItem);
			// 
			// menuItem6
			// 
			this.menuItem6.Index = 2;
			this.menuItem6.Text = "-";
			// 
			// itemMenuItem
			// 
			this.itemMenuItem.Enabled = false;
			this.itemMenuItem.Index = 3;
			this.itemMenuItem.OwnerDraw = true;
			this.itemMenuItem.Text = "Menu Item";
			this.itemMenuItem.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.menuItem_DrawItem);
			this.itemMenuItem.Click += new System.EventHandler(this.menuItem_Click);
			this.itemMenuItem.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.menuItem_MeasureItem);
			// 
			// menusepMenuItem
			// 
			this.menusepMenuItem.Enabled = false;
			this.menusepMenuItem.Index = 4;
			this.menusepMenuItem.OwnerDraw = true;
			this.menusepMenuItem.Text = "Menu Separator";
			this.menusepMenuItem.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.menuItem_DrawItem);
			this.menusepMenuItem.Click += new System.EventHandler(this.menuItem_Click);
			this.menusepMenuItem.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.menuItem_MeasureItem);
			// 
			// menuMenuItem
			// 
			this.menuMenuItem.Enabled = false;
			this.menuMenuItem.Index = 5;
			this.menuMenuItem.OwnerDraw = true;
			this.menuMenuItem.Text = "Popup Menu";
			this.menuMenuItem.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.menuItem_DrawItem);
			this.menuMenuItem.Click += new System.EventHandler(this.menuItem_Click);
			this.menuMenuItem.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.menuItem_MeasureItem);
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 6;
			this.menuItem1.Text = "-";
			// 
			// deleteMenuItem
			// 
			this.deleteMenuItem.Enabled = false;
			this.deleteMenuItem.Index = 7;
			this.deleteMenuItem.OwnerDraw = true;
			this.deleteMenuItem.Shortcut = System.Windows.Forms.Shortcut.Del;
			this.deleteMenuItem.Text = "Delete";
			this.deleteMenuItem.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.menuItem_DrawItem);
			this.deleteMenuItem.Click += new System.EventHandler(this.menuItem_Click);
			this.deleteMenuItem.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.menuItem_MeasureItem);
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 8;
			this.menuItem2.Text = "-";
			// 
			// upMenuItem
			// 
			this.upMenuItem.Enabled = false;
			this.upMenuItem.Index = 9;
			this.upMenuItem.OwnerDraw = true;
			this.upMenuItem.Text = "Move Up";
			this.upMenuItem.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.menuItem_DrawItem);
			this.upMenuItem.Click += new System.EventHandler(this.menuItem_Click);
			this.upMenuItem.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.menuItem_MeasureItem);
			// 
			// downMenuItem
			// 
			this.downMenuItem.Enabled = false;
			this.downMenuItem.Index = 10;
			this.downMenuItem.OwnerDraw = true;
			this.downMenuItem.Text = "Move Down";
			this.downMenuItem.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.menuItem_DrawItem);
			this.downMenuItem.Click += new System.EventHandler(this.menuItem_Click);
			this.downMenuItem.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.menuItem_MeasureItem);
			// 
			// topToolBar
			// 
			this.topToolBar.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.topToolBar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																						  this.commandButton,
																						  this.dropdownButton,
																						  this.toolBarButton4,
																						  this.itemButton,
																						  this.menusepButton,
																						  this.menuButton,
																						  this.toolBarButton15,
																						  this.deleteButton,
																						  this.toolBarButton1,
																						  this.moveupButton,
																						  this.movedownButton});
			this.topToolBar.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.topToolBar.DropDownArrows = true;
			this.topToolBar.ImageList = this.imageList1;
			this.topToolBar.Location = new System.Drawing.Point(0, 0);
			this.topToolBar.Name = "topToolBar";
			this.topToolBar.ShowToolTips = true;
			this.topToolBar.Size = new System.Drawing.Size(665, 28);
			this.topToolBar.TabIndex = 0;
			this.topToolBar.Wrappable = false;
			this.topToolBar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.topToolBar_ButtonClick);
			// 
			// commandButton
			// 
			this.commandButton.ImageIndex = 0;
			this.commandButton.ToolTipText = "ADXIECommandButton";
			// 
			// dropdownButton
			// 
			this.dropdownButton.ImageIndex = 1;
			this.dropdownButton.ToolTipText = "ADXIECommandDropDown";
			// 
			// toolBarButton4
			// 
			this.toolBarButton4.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// itemButton
			// 
			this.itemButton.ImageIndex = 2;
			this.itemButton.ToolTipText = "ADXIEMenuItem";
			// 
			// menusepButton
			// 
			this.menusepButton.ImageIndex = 4;
			this.menusepButton.ToolTipText = "ADXIESeparatorMenuItem";
			// 
			// menuButton
			// 
			this.menuButton.ImageIndex = 3;
			this.menuButton.ToolTipText = "ADXIEPopupMenuItem";
			// 
			// toolBarButton15
			// 
			this.toolBarButton15.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// deleteButton
			// 
			this.deleteButton.ImageIndex = 6;
			this.deleteButton.ToolTipText = "Delete";
			// 
			// toolBarButton1
			// 
			this.toolBarButton1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			this.toolBarButton1.Visible = false;
			// 
			// moveupButton
			// 
			this.moveupButton.ImageIndex = 7;
			this.moveupButton.ToolTipText = "Move Up";
			this.moveupButton.Visible = false;
			// 
			// movedownButton
			// 
			this.movedownButton.ImageIndex = 8;
			this.movedownButton.ToolTipText = "Move Down";
			this.movedownButton.Visible = false;
			// 
			// styleContextMenu
			// 
			this.styleContextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																							 this.menuItem3,
																							 this.menuItem4,
																							 this.menuItem7});
			// 
			// menuItem3
			// 
			this.menuItem3.Index = 0;
			this.menuItem3.Text = "Office 2003";
			this.menuItem3.Click += new System.EventHandler(this.styleMenu_Click);
			// 
			// menuItem4
			// 
			this.menuItem4.Index = 1;
			this.menuItem4.Text = "Office XP";
			this.menuItem4.Click += new System.EventHandler(this.styleMenu_Click);
			// 
			// menuItem7
			// 
			this.menuItem7.Index = 2;
			this.menuItem7.Text = "Office 2000";
			this.menuItem7.Click += new System.EventHandler(this.styleMenu_Click);
			// 
			// ADXIECommandsEditorForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "ADXIECommandsEditorForm";
			this.Load += new System.EventHandler(this.OBDELIXTreeViewEditorForm_Load);
			this.topPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion Designer generated code

		#region Properties

		/// <summary>
		/// The top panel holds the toolbar, so showing it is what makes the add, delete and move
		/// buttons available.
		/// </summary>
		internal override void CreateDesigner()
		{
			this.topPanel.Visible = true;
		}

		internal override string DesignerID()
		{
			return "IECommandsDesigner";
		}

		internal override void DestroyDesigner()
		{
		}

		#endregion
		
		/// <summary>Restore size of the collection editor</summary>
		protected override void RestoreSettings()
		{
            // Only the window size is restored; no other saved setting is applied here.
            RestoreSize();
		}

		/// <summary>
		/// Adds one tree node for each menu item in children under parent, then recurses into any
		/// parent item that has sub-items, so the tree mirrors the full menu hierarchy at any
		/// depth.
		/// </summary>
		private void ProcessSubNodes(System.Windows.Forms.TreeNode parent, ADXIEMenuItemCollection children)
		{
			foreach(ADXIECustomMenuItem subMenuItem in children)
			{
				System.Windows.Forms.TreeNode node = new System.Windows.Forms.TreeNode();
				ListItem item = new ListItem(subMenuItem);
				node.Tag = item;
				node.ImageIndex = this.SetImage(subMenuItem);
				node.SelectedImageIndex = node.ImageIndex;
				// Ampersands are stripped from the caption for display; an empty caption falls
				// back to the component's site name.
				if(subMenuItem.GetCaption() != System.String.Empty)
					node.Text = subMenuItem.GetCaption().Replace("&", System.String.Empty);
				else
					node.Text = subMenuItem.Site.Name;
				parent.Nodes.Add(node);
				// Every item loaded here is recorded in originalItems, which ComponentChanged
				// later checks to decide whether the edit is dirty.
				this.originalItems.Add(subMenuItem);
				if(subMenuItem.IsParent && subMenuItem.GetItems().Count > 0)
					this.ProcessSubNodes(node, subMenuItem.GetItems());	
			}
		}

		/// <summary>
		/// <para>Responds to the EditValueChanged event.</para>
		/// </summary>
		protected override void OnEditValueChanged()
		{
		    // Rebuilds the whole tree from scratch: originalItems is created or emptied, all nodes
		    // are cleared, and then the host is added as root with its commands and their
		    // sub-items under it.
		    this.collectionUpdated = false;
            if (this.originalItems == null)
                this.originalItems = new System.Collections.ArrayList();
            this.originalItems.Clear();
			this.listBox.Nodes.Clear();
			if(this.EditValue != null)
			{
                System.Windows.Forms.TreeNode node, tnParent;
				ListItem lItem;
				ADXIECommands obdelixHost = null;
				ADXIECustomCommand obdelixControl = null;
				try
				{
                    this.listBox.BeginUpdate();
					// The window title is set only when the edited instance is an ADXIECommands;
					// otherwise the title is left as it was.
					if(this.Context.Instance is ADXIECommands)
					{
						this.Text = ("ADXIECommands Controls Collection");
					}
					this.propertyBrowser.Site = new PropertyGridSite(this.Context, this.propertyBrowser);
                    tnParent = new System.Windows.Forms.TreeNode();
					// The root node wraps the context instance itself and gets image 5 from
					// SetImage.
					obdelixHost = this.Context.Instance as ADXIECommands;
					lItem = new ListItem(obdelixHost);
					tnParent.Tag = lItem;
					tnParent.ImageIndex = this.SetImage(obdelixHost);
					tnParent.SelectedImageIndex = tnParent.ImageIndex;
					tnParent.Text = obdelixHost.Site.Name;
					this.listBox.Nodes.Add(tnParent);
					// Each entry of Items is cast to ADXIECustomCommand and becomes a direct child
					// of the root; commands that are parents with items get their menu subtree via
					// ProcessSubNodes.
					foreach(object obj in this.Items)
					{
						obdelixControl = obj as ADXIECustomCommand;
                        node = new System.Windows.Forms.TreeNode();
						lItem = new ListItem(obdelixControl);
						node.Tag = lItem;
						node.ImageIndex = this.SetImage(obdelixControl);
						node.SelectedImageIndex = node.ImageIndex;
						if(obdelixControl.Caption != System.String.Empty)
							node.Text = obdelixControl.Caption.Replace("&", System.String.Empty);
						else
							node.Text = obdelixControl.Site.Name;
						tnParent.Nodes.Add(node);
						this.originalItems.Add(obdelixControl);
						if(obdelixControl.IsParent && obdelixControl.GetItems().Count > 0)
						{
							this.ProcessSubNodes(node, obdelixControl.GetItems());
						}
					}
				}
				finally
				{
					this.listBox.EndUpdate();
				}
				// After the tree is rebuilt, the root is selected and everything is expanded, so
				// UpdateEnabled starts with the root's add-command actions enabled.
				this.listBox.SelectedNode = tnParent;
				this.listBox.ExpandAll();
				this.UpdateEnabled();
			}
		    // Runs even when EditValue is null and the tree was only cleared.
		    this.AdjustListBoxItemHeight();
		}

		/// <summary>
		/// Maps a component to its icon index in imageList1: 0 command button, 1 drop-down, 2 menu
		/// item, 3 popup menu item, 4 separator, 5 the host. Any other object gets -1, which is no
		/// image.
		/// </summary>
		private int SetImage(System.Object control)
		{
			if(control is ADXIECommandButton)
			{
				return 0;
			}
			else if(control is ADXIECommandDropDown)
			{
				return 1;
			}
			else if(control is ADXIEMenuItem)
			{
				return 2;
			}
			else if(control is ADXIEPopupMenuItem)
			{
				return 3;
			}
			else if(control is ADXIESeparatorMenuItem)
			{
				return 4;
			}
			else if(control is ADXIECommands)
			{
				return 5;
			}
			return -1;
		}

		/// <summary>
		/// Mirrors the delete button state that UpdateEnabled last set, so the base class allows
		/// removal exactly when the toolbar does.
		/// </summary>
		protected override bool IsRemoveItemAllowed()
		{
			return this.deleteButton.Enabled;
		}

		/// <summary>
		/// Updates the selected items button and textbox state.
		/// </summary>
		protected override void UpdateEnabled()
		{
			// Everything is disabled first and then re-enabled by the selected node's type, so no
			// state from the previous selection can carry over.
			bool enabled = this.listBox.SelectedNode != null && this.CollectionEditable;
			this.propertyBrowser.Enabled = enabled;

			for(int i = 0; i < this.topToolBar.Buttons.Count; i++)
			{
				this.topToolBar.Buttons[i].Enabled = false;
            }
			for(int i = 0; i < this.contextMenu.MenuItems.Count; i++)
			{
				this.contextMenu.MenuItems[i].Enabled = false;
			}
			this.upButton.Enabled = false;
			this.downButton.Enabled = false;
			if(enabled)
			{
				// Move up and move down depend only on whether the node has a sibling before or
				// after it. Only the base up/down buttons and context entries 9 and 10 are enabled
				// here, because the toolbar's move buttons are hidden.
				if(this.listBox.SelectedNode.PrevNode != null)
				{
					this.upButton.Enabled = true;
					this.contextMenu.MenuItems[9].Enabled = true;
				}
				if(this.listBox.SelectedNode.NextNode != null)
				{
					this.downButton.Enabled = true;
					this.contextMenu.MenuItems[10].Enabled = true;
				}
				if(this.listBox.SelectedNode.Parent != null)
				{
					object tn_Parent = ((ListItem)this.listBox.SelectedNode.Parent.Tag).Value;	
				}
				object value;
				value = value = ((ListItem)this.listBox.SelectedNode.Tag).Value;	
				// Only the host can receive new commands (buttons 0 and 1), and the host itself
				// cannot be deleted.
				if(value is ADXIECommands)
				{
					this.topToolBar.Buttons[0].Enabled = this.CollectionEditable;
					this.topToolBar.Buttons[1].Enabled = this.CollectionEditable;
					this.contextMenu.MenuItems[0].Enabled = this.CollectionEditable;
					this.contextMenu.MenuItems[1].Enabled = this.CollectionEditable;
				}
				else if(value is ADXIECommandButton)
				{
					// A command button has no children, so it can only be deleted.
					this.topToolBar.Buttons[7].Enabled = this.CollectionEditable;
					this.contextMenu.MenuItems[7].Enabled = this.CollectionEditable;
				}
				else if(value is ADXIECommandDropDown)
				{
                    // A drop-down can take menu items, separators and popups (positions 3 to 5)
                    // and can also be deleted.
                    this.topToolBar.Buttons[3].Enabled = this.CollectionEditable;
                    this.topToolBar.Buttons[4].Enabled = this.CollectionEditable;
                    this.topToolBar.Buttons[5].Enabled = this.CollectionEditable;
                    this.contextMenu.MenuItems[3].Enabled = this.CollectionEditable;
					this.contextMenu.MenuItems[4].Enabled = this.CollectionEditable;
					this.contextMenu.MenuItems[5].Enabled = this.CollectionEditable;
                    this.topToolBar.Buttons[7].Enabled = this.CollectionEditable;
                    this.contextMenu.MenuItems[7].Enabled = this.CollectionEditable;
				}
				else if(value is ADXIEMenuItem || value is ADXIESeparatorMenuItem)
				{
					// Plain menu items and separators can only be deleted.
					this.topToolBar.Buttons[7].Enabled = this.CollectionEditable;
					this.contextMenu.MenuItems[7].Enabled = this.CollectionEditable;
				}
				else if(value is ADXIEPopupMenuItem)
				{
					// A popup menu item can hold nested items, so it gets the same add actions as
					// a drop-down.
					this.topToolBar.Buttons[3].Enabled = this.CollectionEditable;
					this.topToolBar.Buttons[4].Enabled = this.CollectionEditable;
					this.topToolBar.Buttons[5].Enabled = this.CollectionEditable;
					this.contextMenu.MenuItems[3].Enabled = this.CollectionEditable;
					this.contextMenu.MenuItems[4].Enabled = this.CollectionEditable;
					this.contextMenu.MenuItems[5].Enabled = this.CollectionEditable;
					this.topToolBar.Buttons[7].Enabled = this.CollectionEditable;
					this.contextMenu.MenuItems[7].Enabled = this.CollectionEditable;
				}
				else
				{
					// Any other node type can still be deleted.
					this.topToolBar.Buttons[7].Enabled = this.CollectionEditable;
					this.contextMenu.MenuItems[7].Enabled = this.CollectionEditable;
				}
			}
			base.UpdateEnabled();
		}

		/// <summary>
		/// Wires the image list and context menu to the tree and sets the button tags that both
		/// click handlers use to dispatch.
		/// </summary>
		private void OBDELIXTreeViewEditorForm_Load(System.Object sender, System.EventArgs e)
		{
			this.listBox.ImageList = this.imageList1;
			this.listBox.ContextMenu = this.contextMenu;

			// A Type tag tells the click handlers to create an instance of that type under the
			// selected node; the string tags select remove, up or down.
			this.commandButton.Tag = typeof(ADXIECommandButton);
			this.dropdownButton.Tag = typeof(ADXIECommandDropDown);
			this.menuButton.Tag = typeof(ADXIEPopupMenuItem);
			this.itemButton.Tag = typeof(ADXIEMenuItem);
			this.menusepButton.Tag = typeof(ADXIESeparatorMenuItem);
			this.deleteButton.Tag = "remove";
			this.moveupButton.Tag = "up";
			this.movedownButton.Tag = "down";
		}

		/// <summary>
		/// Handles all context menu clicks by using the toolbar button at the same index, so menu
		/// and toolbar actions stay the same.
		/// </summary>
		private void menuItem_Click(object sender, System.EventArgs e)
		{
			System.Windows.Forms.MenuItem item = (System.Windows.Forms.MenuItem) sender;
			System.Windows.Forms.ToolBarButton btn = this.topToolBar.Buttons[item.Index];
			if(btn.Tag is System.String)
			{
				if(Globals.CompareOBDELIXStrings((string) btn.Tag, "remove"))
				{
					this.RemoveButtonClick(btn, System.EventArgs.Empty);
				}
				else if(Globals.CompareOBDELIXStrings((string) btn.Tag, "up"))
				{
					// Moving goes through the base up and down buttons rather than the hidden
					// toolbar move buttons.
					this.UpButtonClick(this.upButton, System.EventArgs.Empty);
				}
				else if(Globals.CompareOBDELIXStrings((string) btn.Tag, "down"))
				{
					this.DownButtonClick(this.downButton, System.EventArgs.Empty);
				}
			}
			else if(btn.Tag is System.Type)
			{
				this.CreateAndAddInstance((System.Type) btn.Tag);
			}
		}

		/// <summary>
		/// Owner-draws a context menu entry with MenuHelper, taking the icon from the toolbar
		/// button at the same index; separators are drawn as lines with no icon.
		/// </summary>
		private void menuItem_DrawItem(System.Object sender, System.Windows.Forms.DrawItemEventArgs e)
		{
			System.Windows.Forms.MenuItem item = (System.Windows.Forms.MenuItem) sender;
			
			MenuHelper mh = new MenuHelper(item, e.Graphics, this.imageList1);
			bool selected = ((e.State & System.Windows.Forms.DrawItemState.Selected) != 0);
			mh.DrawBackground(e.Bounds, selected);

			if(mh.IsSeperator())
			{
				mh.DrawSeperator(e.Bounds);
			}
			else
			{
				System.Int32 imgIndex = -1;
				// Guards against a menu that has more entries than the toolbar has buttons; such
				// an entry is drawn with no icon (-1).
				if(item.Index < this.topToolBar.Buttons.Count)
				{
					System.Windows.Forms.ToolBarButton btn = this.topToolBar.Buttons[item.Index];
					imgIndex = btn.ImageIndex;
				}
				mh.DrawMenu(e.Bounds, selected, imgIndex);
			}
		}

		/// <summary>
		/// Lets MenuHelper size each owner-drawn entry so the measured size matches what
		/// menuItem_DrawItem paints.
		/// </summary>
		private void menuItem_MeasureItem(System.Object sender, System.Windows.Forms.MeasureItemEventArgs e)
		{
			System.Windows.Forms.MenuItem item = (System.Windows.Forms.MenuItem) sender;
			MenuHelper mh = new MenuHelper(item, e.Graphics, this.imageList1);
			e.ItemHeight = mh.CalcHeight();
			e.ItemWidth = mh.CalcWidth();

		}

		/// <summary>
		/// <para>Responds to the Remove button being clicked.</para>
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">An <see cref="System.EventArgs">EventArgs</see> that contains the event data.</param>
		protected override void RemoveButtonClick(object sender, System.EventArgs e)
		{
			// Deletes the selected node after the user confirms, then picks a neighbour to select.
			// Answering No returns before the base handler runs.
			System.Windows.Forms.TreeNode parent	= null;
			System.Windows.Forms.TreeNode nextNode	= null;
			System.Windows.Forms.TreeNode prevNode	= null;

			if(this.listBox.SelectedNode != null)
			{
				object tnParent = null;
				ListItem lItem = (ListItem) this.listBox.SelectedNode.Tag;
				if(System.Windows.Forms.MessageBox.Show("Would you like to delete the '" + this.GetDisplayShortText(lItem) + "' control?", "Add-in Express .NET", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
					return;
				this.dirty				= true;
				parent			= this.listBox.SelectedNode.Parent;
				if(parent != null)
				{
					tnParent = ((ListItem)parent.Tag).Value;
				}
				// Neighbours are captured before the node is removed, because afterwards they can
				// no longer be reached from it.
				prevNode		= this.listBox.SelectedNode.PrevNode;
				nextNode		= this.listBox.SelectedNode.NextVisibleNode;
				try
				{
					this.listBox.BeginUpdate();
					// Items created during this editing session go through createdItems; only
					// loaded items are checked with CanRemoveInstance first.
					if(this.createdItems != null && this.createdItems.Contains(lItem.Value))
					{
						this.DestroyInstance(lItem.Value);
						this.createdItems.Remove(lItem.Value);
						this.listBox.SelectedNode.Remove();
						this.listBox.SelectedNode	= null;
						// Items is rebuilt only from the root's direct children, so it always
						// lists the top-level commands in tree order.
						System.Object[] items = new object[this.listBox.Nodes[0].Nodes.Count];
						for (System.Int32 i=0; i < items.Length; i++)
						{
							items[i] = ((ListItem)this.listBox.Nodes[0].Nodes[i].Tag).Value;
						}
						this.Items = items;
					}
					else
					{
						try
						{
							// When removal is refused, the exception is caught below and shown
							// through DisplayError, and the node stays in the tree.
							if(!this.CanRemoveInstance(lItem.Value))
							{
								throw new System.Exception("The collection editor can't remove the '" + this.GetDisplayText(lItem) + "' item.");
							}
							this.DestroyInstance(lItem.Value);
							// When the removed item sat under a command or a menu item, that
							// parent's Items property is set through its property descriptor to a
							// copy of its list, and the old list is then cleared and disposed.
							if(!(tnParent is ADXIECommands))
							{
								if(tnParent is ADXIECustomCommand)
								{
									ADXIEMenuItemCollection children = (tnParent as ADXIECustomCommand).GetItems();
									System.ComponentModel.TypeDescriptor.GetProperties(tnParent)["Items"].SetValue(tnParent, children.Copy());
									((System.Collections.IList) children).Clear();
									children.Dispose();
								}
								else if(tnParent is ADXIECustomMenuItem)
								{
									ADXIEMenuItemCollection children = (tnParent as ADXIECustomMenuItem).GetItems();
									System.ComponentModel.TypeDescriptor.GetProperties(tnParent)["Items"].SetValue(tnParent, children.Copy());
									((System.Collections.IList) children).Clear();
									children.Dispose();
								}
							}
							this.listBox.SelectedNode.Remove();
							this.listBox.SelectedNode	= null;
							System.Object[] items = new object[this.listBox.Nodes[0].Nodes.Count];
							for (System.Int32 i=0; i < items.Length; i++)
							{
								items[i] = ((ListItem)this.listBox.Nodes[0].Nodes[i].Tag).Value;
							}
							this.Items = items;

						}
						catch(System.Exception ex)
						{
							this.DisplayError(ex);
						}
					}
				}
				finally
				{
					this.listBox.EndUpdate();
				}
			}
			// Selection falls back in this order: previous sibling, then parent, then the next
			// visible node.
			if(prevNode != null)
			{
				this.listBox.SelectedNode	= prevNode;
			}
			else if(parent != null)
			{
				this.listBox.SelectedNode	= parent;
			}
			else if(nextNode != null)
			{
				this.listBox.SelectedNode	= nextNode;
			}
			base.RemoveButtonClick(sender, e);
		}
		
		/// <summary>
		/// <para>Responds to the Up button being clicked.</para>
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">An <see cref="System.EventArgs">EventArgs</see> that contains the event data.</param>
		protected override void UpButtonClick(object sender, System.EventArgs e)
		{
			// Assumes the selected node has a parent; the host root never gets the move-up action
			// because it has no previous sibling.
			System.Windows.Forms.TreeNode parent		= this.listBox.SelectedNode.Parent;
			ListItem parentItem			= (ListItem)parent.Tag;
			System.Collections.CollectionBase sourceList	= null;
			if(parentItem.Value is ADXIECommands)
			{
				sourceList = (parentItem.Value as ADXIECommands).Controls;
			}
			else if(parentItem.Value is ADXIECustomCommand)
			{
				sourceList = (parentItem.Value as ADXIECustomCommand).GetItems();
			}
			else if(parentItem.Value is ADXIECustomMenuItem)
			{
				sourceList = (parentItem.Value as ADXIECustomMenuItem).GetItems();
			}
			if(sourceList != null)
			{
				if(this.listBox.SelectedNode.PrevNode != null)
				{
					System.Windows.Forms.TreeNode prevNode = this.listBox.SelectedNode.PrevNode;
					ListItem prevItem				 = (ListItem)prevNode.Tag;
					// The previous sibling's position in the backing list becomes the target
					// index; if it is not found (-1), nothing moves.
					System.Int32 prevInd						 = ((System.Collections.IList) sourceList).IndexOf(prevItem.Value);
					if(prevInd > -1)
					{
						System.Object obj = null;
						this.dirty				= true;
						bool nodeExpanded		= this.listBox.SelectedNode.IsExpanded;
						// The node is cloned, removed and reinserted rather than moved directly;
						// its expanded state is saved first and reapplied afterwards.
						System.Windows.Forms.TreeNode cloneNode	= this.listBox.SelectedNode.Clone() as System.Windows.Forms.TreeNode;
						ListItem	cloneItem	= (ListItem) cloneNode.Tag;
						obj						= cloneItem.Value;

						this.listBox.SelectedNode.Remove();
						this.listBox.SelectedNode = null;
						if(sourceList is ADXIECommandsControlCollection)
						{
							(sourceList as ADXIECommandsControlCollection).Remove(obj as ADXIECustomCommand);
						}
						else if(sourceList is ADXIEMenuItemCollection)
						{
							(sourceList as ADXIEMenuItemCollection).Remove(obj as ADXIECustomMenuItem);
						}
						// With siblings A, B, C and C selected, prevNode B is at index 1, so after
						// C is removed the clone goes in at 1, giving A, C, B, and the object is
						// inserted at prevInd 1 in the list as well.
						parent.Nodes.Insert(prevNode.Index, cloneNode);
						((System.Collections.IList) sourceList).Insert(prevInd, obj);
						// For any parent other than the host, the reordered list is written back
						// through the Items property descriptor as a copy, and the original list
						// is cleared and disposed.
						if(!(parentItem.Value is ADXIECommands))
						{
							ADXIEMenuItemCollection children = sourceList as ADXIEMenuItemCollection;
							System.ComponentModel.TypeDescriptor.GetProperties(parentItem.Value)["Items"].SetValue(parentItem.Value, children.Copy());
							((System.Collections.IList) children).Clear();
							children.Dispose();
						}
						this.listBox.SelectedNode	= cloneNode;
						if(nodeExpanded)
						{
							this.listBox.SelectedNode.ExpandAll();
						}
					}
				}
			}
			base.UpButtonClick(sender, e);
		}

		/// <summary>
		/// <para>Responds to the Down button being clicked.</para>
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">An <see cref="System.EventArgs">EventArgs</see> that contains the event data.</param>
		protected override void DownButtonClick(object sender, System.EventArgs e)
		{
			// Moves the selected node down by taking its next sibling out and reinserting that
			// sibling just before it. Like UpButtonClick, it assumes the node has a parent.
			System.Windows.Forms.TreeNode parent		= this.listBox.SelectedNode.Parent;
			ListItem parentItem			= (ListItem)parent.Tag;
			System.Collections.CollectionBase sourceList	= null;
			if(parentItem.Value is ADXIECommands)
			{
				sourceList = (parentItem.Value as ADXIECommands).Controls;
			}
			else if(parentItem.Value is ADXIECustomCommand)
			{
				sourceList = (parentItem.Value as ADXIECustomCommand).GetItems();
			}
			else if(parentItem.Value is ADXIECustomMenuItem)
			{
				sourceList = (parentItem.Value as ADXIECustomMenuItem).GetItems();
			}
			if(sourceList != null)
			{
				if(this.listBox.SelectedNode.NextNode != null)
				{
					// In this method nextNode is the selected node itself, and nextInd is the
					// selected object's index in the backing list.
					System.Windows.Forms.TreeNode nextNode  = this.listBox.SelectedNode;
					ListItem nextItem				   = (ListItem)nextNode.Tag;
					System.Int32 nextInd						   = ((System.Collections.IList) sourceList).IndexOf(nextItem.Value);
					if(nextInd > -1)
					{
						System.Object obj = null;
						this.dirty				= true;
						bool nodeExpanded		= this.listBox.SelectedNode.NextNode.IsExpanded;
						System.Windows.Forms.TreeNode cloneNode = this.listBox.SelectedNode.NextNode.Clone() as System.Windows.Forms.TreeNode;
						ListItem	cloneItem	= (ListItem)cloneNode.Tag;
						obj						= cloneItem.Value;

						this.listBox.SelectedNode.NextNode.Remove();
						this.listBox.SelectedNode = null;
						if(sourceList is ADXIECommandsControlCollection)
						{
							(sourceList as ADXIECommandsControlCollection).Remove(obj as ADXIECustomCommand);
						}
						else if(sourceList is ADXIEMenuItemCollection)
						{
							(sourceList as ADXIEMenuItemCollection).Remove(obj as ADXIECustomMenuItem);
						}
						// With A, B, C and A selected, B is removed and its clone inserted at A's
						// index 0, giving B, A, C; B's object also goes to list index 0.
						parent.Nodes.Insert(nextNode.Index, cloneNode);
						((System.Collections.IList) sourceList).Insert(nextInd, obj);
						if(!(parentItem.Value is ADXIECommands))
						{
							ADXIEMenuItemCollection children = sourceList as ADXIEMenuItemCollection;
							System.ComponentModel.TypeDescriptor.GetProperties(parentItem.Value)["Items"].SetValue(parentItem.Value, children.Copy());
							((System.Collections.IList) children).Clear();
							children.Dispose();
						}
						// Selection goes back to the node that was selected originally, which is
						// now one place lower.
						this.listBox.SelectedNode	= nextNode;
						if(nodeExpanded)
						{
							cloneNode.ExpandAll();
						}
					}
				}
			}
			base.DownButtonClick(sender, e);
		}

		/// <summary>
		/// <para>Responds to the ComponentChanged event.</para>
		/// </summary>
		/// <param name="e">A <see cref="System.ComponentModel.Design.ComponentChangedEventArgs">ComponentChangedEventArgs</see> that contains the event data.</param>
		protected override void ComponentChanged(System.ComponentModel.Design.ComponentChangedEventArgs e)
		{
			// Any change to a component loaded into the tree marks the edit as dirty; components
			// added in this session already set dirty when they were created.
			if(!this.dirty)
			{
				foreach(object obj in this.originalItems)
				{
					if(obj == e.Component)
					{
						this.dirty = true;
						break;
					}
				}
			}

			// On a Caption or Name change, the label of the selected node is refreshed. The node
			// is not looked up from e.Component.
			if(e.Member != null)
			{
				if(e.Component is ADXIECustomCommand)
				{
					if((Globals.CompareOBDELIXStrings(e.Member.Name, "Caption") 
						|| Globals.CompareOBDELIXStrings(e.Member.Name, "Name")) && 
						this.listBox.SelectedNode != null)
					{
						ADXIECustomCommand cc = (this.listBox.SelectedNode.Tag as ListItem).Value as ADXIECustomCommand;
						if(cc.Caption != System.String.Empty)
							this.listBox.SelectedNode.Text = cc.Caption.Replace("&", System.String.Empty);
						else
							this.listBox.SelectedNode.Text = cc.Site.Name;
					}							
				}
				else if(e.Component is ADXIECustomMenuItem)
				{
					if(Globals.CompareOBDELIXStrings(e.Member.Name, "Caption") 
						|| Globals.CompareOBDELIXStrings(e.Member.Name, "Name"))
					{
						if(this.listBox.SelectedNode != null)
						{
							ADXIECustomMenuItem mi = (this.listBox.SelectedNode.Tag as ListItem).Value as ADXIECustomMenuItem;
							// Separators always show their site name, whatever their caption.
							if(mi is ADXIESeparatorMenuItem)
								this.listBox.SelectedNode.Text = mi.Site.Name;
							else
							{
								if(mi.GetCaption() != System.String.Empty)
									this.listBox.SelectedNode.Text = mi.GetCaption().Replace("&", System.String.Empty);
								else
									this.listBox.SelectedNode.Text = mi.Site.Name;
							}
						}
					}
				}
			}			
		}
		
		/// <summary>
		/// Creates a tree node for a new component under nodes and returns it; the label is the
		/// caption if not empty, otherwise the site name.
		/// </summary>
		private System.Windows.Forms.TreeNode AddInstance(System.Windows.Forms.TreeNodeCollection nodes, System.ComponentModel.IComponent control)
		{
			ListItem	lItem		= new ListItem(control);
			System.Windows.Forms.TreeNode	tnChild	= new System.Windows.Forms.TreeNode();
			tnChild.Tag	= lItem;
			tnChild.ImageIndex = this.SetImage(control);
			tnChild.SelectedImageIndex	= tnChild.ImageIndex;
			if(control is ADXIECustomCommand)
			{
				string cap = (control as ADXIECustomCommand).Caption;
				if(cap != System.String.Empty)
					tnChild.Text = cap;
				else
					tnChild.Text = control.Site.Name;
			}
			else if(control is ADXIECustomMenuItem)
			{
				string cap = (control as ADXIECustomMenuItem).GetCaption();
				if(cap != System.String.Empty)
					tnChild.Text = cap;
				else
					tnChild.Text = control.Site.Name;
			}
			nodes.Add(tnChild);
			return tnChild;
		}

		/// <summary>
		/// Creates an instance of type inside the container at the selected node, adds it to that
		/// container's backing collection and to the tree, then refreshes Items and the enabled
		/// state.
		/// </summary>
		private void CreateAndAddInstance(System.Type type)
		{
			System.Windows.Forms.TreeNode parent	= null;
			System.Windows.Forms.TreeNode parentNode = null;
			System.Object obj				= null;
			System.Object tnParent			= null;
			System.Object nodeObj			= null;
			try
			{
				if(this.listBox.SelectedNode != null)
				{
					parent			= this.listBox.SelectedNode.Parent;
					if(parent != null)
					{
						tnParent = ((ListItem)parent.Tag).Value;
					}
					nodeObj			= ((ListItem)this.listBox.SelectedNode.Tag).Value;
				}
				// Without a selected node nothing is created.
				if(nodeObj != null)
				{
					obj = this.CreateInstance(type);
					if(obj != null)
					{
						this.dirty = true;
						if(this.createdItems == null)
							this.createdItems = new System.Collections.ArrayList();

						System.Collections.CollectionBase classList = null;
						if(nodeObj is ADXIECommands)
						{
							classList = (nodeObj as ADXIECommands).Controls;
						}
						else if(nodeObj is ADXIECustomCommand)
						{
							classList = (nodeObj as ADXIECustomCommand).GetItems();
						}
						else if(nodeObj is ADXIECustomMenuItem)
						{
							classList = (nodeObj as ADXIECustomMenuItem).GetItems();
						}
						if(classList != null)
						{
							if(classList is ADXIECommandsControlCollection)
							{
								ADXIECommandsControlCollection children = classList as ADXIECommandsControlCollection;
								children.Add(obj as ADXIECustomCommand);
								// The host has no parent node, so its Controls list is added to
								// directly; nested containers have their list written back through
								// the property descriptor as a copy.
								if(tnParent != null)
								{
									System.ComponentModel.TypeDescriptor.GetProperties(nodeObj)["Controls"].SetValue(nodeObj, children.Copy());
									((System.Collections.IList) children).Clear();
									children.Dispose();
								}
							}
							else if(classList is ADXIEMenuItemCollection)
							{
								ADXIEMenuItemCollection children = classList as ADXIEMenuItemCollection;
								children.Add(obj as ADXIECustomMenuItem);
								if(tnParent != null)
								{
									System.ComponentModel.TypeDescriptor.GetProperties(nodeObj)["Items"].SetValue(nodeObj, children.Copy());
									((System.Collections.IList) children).Clear();
									children.Dispose();
								}
							}
							try
							{
								this.listBox.BeginUpdate();
								
								parentNode	= this.AddInstance(this.listBox.SelectedNode.Nodes, obj as System.ComponentModel.IComponent);

								// createdItems records only instances added directly under the
								// edited host, which lets RemoveButtonClick take its created-item
								// path for them.
								if(this.Context.Instance.Equals(nodeObj))
								{
									this.createdItems.Add(obj);
								}
							}
							finally
							{
								this.listBox.EndUpdate();
							}
						}
						// The container, not the new child, ends up selected and expanded, so the
						// user can keep adding siblings.
						parentNode.Parent.Expand();
						this.listBox.SelectedNode	= parentNode.Parent;
						this.listBox.Invalidate();
						System.Object[] items = new object[this.listBox.Nodes[0].Nodes.Count];
						for (System.Int32 i=0; i < items.Length; i++)
						{
							items[i] = ((ListItem)this.listBox.Nodes[0].Nodes[i].Tag).Value;
						}
						this.Items = items;
						this.UpdateEnabled();
					}
				}
			}
			catch(System.Exception ex)
			{
				this.DisplayError(ex);
			}
		}

		/// <summary>
		/// Gives the base class the same image list used by the tree and toolbar.
		/// </summary>
		protected override System.Windows.Forms.ImageList GetImages()
		{
			return this.imageList1;
		}

		/// <summary>
		/// Decides whether dragNode may be dropped on dropNode by setting Move. When no rule
		/// matches, e.Effect is left unchanged.
		/// </summary>
		protected override void DragOverCondition(System.Windows.Forms.TreeNode dropNode, System.Windows.Forms.DragEventArgs e)
		{
			object dragObj = (dragNode.Tag as ListItem).Value;
			// The host root can never be dragged.
			if (!(dragObj is ADXIECommands))
			{
				object parentObj			= (dragNode.Parent.Tag as ListItem).Value;
				
				object dropObj				= (dropNode.Tag as ListItem).Value;
				object dropParentObj		= null;
				if(dropNode.Parent != null)
				{
					dropParentObj = (dropNode.Parent.Tag as ListItem).Value;
				}
				System.Collections.CollectionBase dropObjClass	= null;
				
				// The host only accepts commands.
				if(dropObj is ADXIECommands)
				{
					dropObjClass = (dropObj as ADXIECommands).Controls;
					if(dragObj is ADXIECustomCommand)
					{
						e.Effect		= System.Windows.Forms.DragDropEffects.Move;
						return;
					}
				}
				else if(dropObj is ADXIECustomCommand)
				{
					// A command with an item collection accepts menu items; one without accepts
					// commands, provided it has a parent to insert them beside.
					dropObjClass = (dropObj as ADXIECustomCommand).GetItems();
					if(dropObjClass != null)
					{
						if(dragObj is ADXIECustomMenuItem)
						{
							e.Effect = System.Windows.Forms.DragDropEffects.Move;
							return;
						}
					}
					else
					{
						if(dropParentObj != null)
						{
							if(dragObj is ADXIECustomCommand)
							{
								e.Effect = System.Windows.Forms.DragDropEffects.Move;
								return;
							}
						}
					}
				}
				else if(dropObj is ADXIECustomMenuItem)
				{
					// A menu item with an item collection accepts menu items inside it; one
					// without accepts menu items beside it, provided it has a parent.
					dropObjClass = (dropObj as ADXIECustomMenuItem).GetItems();
					if(dropObjClass != null)
					{
						if(dragObj is ADXIECustomMenuItem)
						{
							e.Effect = System.Windows.Forms.DragDropEffects.Move;
							return;
						}
					}
					else
					{
						if(dropParentObj != null)
						{
							if(dragObj is ADXIECustomMenuItem)
							{
								e.Effect = System.Windows.Forms.DragDropEffects.Move;
							}
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Completes a drop by detaching dragNode and its object from the old parent, then
		/// attaching both at the target: appended when the target can hold children, or inserted
		/// before the target in the target's parent otherwise.
		/// </summary>
		protected override void DragDropCondition(System.Windows.Forms.TreeNode dropNode, System.Windows.Forms.DragEventArgs e)
		{
			this.dirty = true;
			object dragObj				= (dragNode.Tag as ListItem).Value;
			bool nodeExpanded			= dragNode.IsExpanded;
			System.Windows.Forms.TreeNode dragParent	= dragNode.Parent;
			object dragParentObj		= (dragParent.Tag as ListItem).Value;
			// Each node and its object are removed together, so the tree and the backing lists
			// keep the same membership.
			if(dragParentObj is ADXIECommands)
			{
				ADXIECommandsControlCollection clist	= (dragParentObj as ADXIECommands).Controls;
				dragParent.Nodes.Remove(dragNode);
				clist.Remove(dragObj as ADXIECustomCommand);
			}
			else if(dragParentObj is ADXIECustomCommand)
			{
				ADXIEMenuItemCollection clist		= (dragParentObj as ADXIECustomCommand).GetItems();
				dragParent.Nodes.Remove(dragNode);
				clist.Remove(dragObj as ADXIECustomMenuItem);
			}
			else if(dragParentObj is ADXIECustomMenuItem)
			{
				ADXIEMenuItemCollection clist		= (dragParentObj as ADXIECustomMenuItem).GetItems();
				dragParent.Nodes.Remove(dragNode);
				clist.Remove(dragObj as ADXIECustomMenuItem);
			}
			object dropObj				= (dropNode.Tag as ListItem).Value;
			if(dropObj is ADXIECommands)
			{
				ADXIECommandsControlCollection clist = (dropObj as ADXIECommands).Controls;
				dropNode.Nodes.Add(dragNode);
				clist.Add(dragObj as ADXIECustomCommand);
			}
			else if(dropObj is ADXIECustomCommand)
			{
				ADXIECustomCommand cc = dropObj as ADXIECustomCommand;
				// A parent command appends the dragged menu item and writes its Items back as a
				// copy.
				if(cc.IsParent)
				{
					ADXIEMenuItemCollection clist = cc.GetItems();
					dropNode.Nodes.Add(dragNode);
					clist.Add(dragObj as ADXIECustomMenuItem);
					System.ComponentModel.TypeDescriptor.GetProperties(dropObj)["Items"].SetValue(dropObj, clist.Copy());
					((System.Collections.IList) clist).Clear();
					clist.Dispose();
				}
				else
				{
					// Dropping on a command that is not a parent inserts the dragged command just
					// before it in the host's Controls; the target's parent is assumed to be the
					// host.
					System.Windows.Forms.TreeNode parentnode = dropNode.Parent;
					ADXIECommands parentnodeObdelix = (parentnode.Tag as ListItem).Value as ADXIECommands;
					ADXIECommandsControlCollection parentClist = parentnodeObdelix.Controls;
					System.Int32 parentInd = parentClist.IndexOf(dropObj as ADXIECustomCommand);
					if(parentInd > -1)
					{
						parentnode.Nodes.Insert(dropNode.Index, dragNode);
						((System.Collections.IList) parentClist).Insert(parentInd, dragObj);
					}
				}
			}
			else if(dropObj is ADXIECustomMenuItem)
			{
				ADXIECustomMenuItem cc = dropObj as ADXIECustomMenuItem;
				// Same two cases for a menu item target; a non-parent target's parent may be a
				// command or a menu item, and its list is written back through Items.
				if(cc.IsParent)
				{
					ADXIEMenuItemCollection clist = cc.GetItems();
					dropNode.Nodes.Add(dragNode);
					clist.Add(dragObj as ADXIECustomMenuItem);
					System.ComponentModel.TypeDescriptor.GetProperties(dropObj)["Items"].SetValue(dropObj, clist.Copy());
					((System.Collections.IList) clist).Clear();
					clist.Dispose();
				}
				else
				{
					System.Windows.Forms.TreeNode parentnode = dropNode.Parent;
					object parentnodeObdelix = (parentnode.Tag as ListItem).Value;
					if(parentnodeObdelix is ADXIECustomCommand)
					{
						ADXIEMenuItemCollection parentClist = (parentnodeObdelix as ADXIECustomCommand).GetItems();
						System.Int32 parentInd = parentClist.IndexOf(dropObj as ADXIECustomMenuItem);
						if(parentInd > -1)
						{
							parentnode.Nodes.Insert(dropNode.Index, dragNode);
							((System.Collections.IList) parentClist).Insert(parentInd, dragObj);
							System.ComponentModel.TypeDescriptor.GetProperties(parentnodeObdelix)["Items"].SetValue(parentnodeObdelix, parentClist.Copy());
							((System.Collections.IList) parentClist).Clear();
							parentClist.Dispose();
						}

					}
					else if(parentnodeObdelix is ADXIECustomMenuItem)
					{
						ADXIEMenuItemCollection parentClist = (parentnodeObdelix as ADXIECustomMenuItem).GetItems();
						System.Int32 parentInd = parentClist.IndexOf(dropObj as ADXIECustomMenuItem);
						if(parentInd > -1)
						{
							parentnode.Nodes.Insert(dropNode.Index, dragNode);
							((System.Collections.IList) parentClist).Insert(parentInd, dragObj);
							System.ComponentModel.TypeDescriptor.GetProperties(parentnodeObdelix)["Items"].SetValue(parentnodeObdelix, parentClist.Copy());
							((System.Collections.IList) parentClist).Clear();
							parentClist.Dispose();
						}
					}
				}
			}
		}

		/// <summary>
		/// Dispatches toolbar clicks by tag: "remove" deletes, "style" advances to the next style,
		/// and a Type tag creates a new instance.
		/// </summary>
		private void topToolBar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			if(e.Button.Tag is System.String)
			{
				if(Globals.CompareOBDELIXStrings((string) e.Button.Tag, "remove"))
				{
					this.RemoveButtonClick(e.Button, System.EventArgs.Empty);
				}
				else if(Globals.CompareOBDELIXStrings((string) e.Button.Tag, "style"))
				{
					// From 3 the value goes to 4 and wraps to 1, which selects style menu entry 0.
					this.currentStyle++;
					if(this.currentStyle > 3)
						this.currentStyle = 1;
					styleMenu_Click(this.styleContextMenu.MenuItems[this.currentStyle - 1], System.EventArgs.Empty);
				}
			}
			else if(e.Button.Tag is System.Type)
			{
				this.CreateAndAddInstance((System.Type) e.Button.Tag);
			}
		}

		private void styleMenu_Click(object sender, System.EventArgs e)
		{
		}
	}
}
