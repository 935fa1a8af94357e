/*
 * Provides a design-time editor form that shows an ADXIECommandBar and its controls as a tree,
 * with a toolbar and an owner-drawn context menu for adding, deleting and reordering controls.
 * OnEditValueChanged builds the tree from the edited instance and Items, and UpdateEnabled decides
 * which commands are live for the selected node. Adding, removing, moving and drag-and-drop each
 * change both the tree nodes and the bar's Controls collection, and then rebuild Items from the
 * root's child nodes. The context menu and the toolbar are linked by position: a menu item at
 * index N is drawn with, and acts through, the toolbar button at index N. The dirty flag,
 * originalItems and createdItems are shared with the base editor and feed its commit and cancel
 * logic.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Reflection;

namespace ObroVik.IE
{
	/// <summary>
	/// Kept out of the Toolbox because it is only opened through the tree-view collection editor
	/// passed to its constructor.
	/// </summary>
	[ToolboxItem(false)]
	internal class ADXIECommandBarEditorForm : ObroVik.IE.ADXIECustomTreeViewCollectionEditor.ADXIECustomCollectionForm
	{
		/// <summary>
		/// Image indices in use are 0 button, 4 popup, 5 generic control, 6 advanced control, 7
		/// delete, 8 and 9 move up and down, 10 command bar and 11 style; SetImage and the toolbar
		/// buttons rely on these positions.
		/// </summary>
		private System.Windows.Forms.ImageList imageList1;
		/// <summary>
		/// Its items must stay in the same order as topToolBar.Buttons, because menuItem_Click and
		/// menuItem_DrawItem look up the toolbar button at the menu item's own index.
		/// </summary>
		private System.Windows.Forms.ContextMenu contextMenu;
		private System.Windows.Forms.MenuItem buttonMenuItem;
		private System.Windows.Forms.MenuItem comboMenuItem;
		private System.Windows.Forms.MenuItem deleteMenuItem;
		private System.Windows.Forms.MenuItem upMenuItem;
		private System.Windows.Forms.MenuItem downMenuItem;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.ToolBar topToolBar;
		private System.Windows.Forms.ToolBarButton buttonButton;
		private System.Windows.Forms.ToolBarButton comboButton;
		private System.Windows.Forms.ToolBarButton dropdownButton;
		private System.Windows.Forms.ToolBarButton textButton;
		private System.Windows.Forms.ToolBarButton popupButton;
		private System.Windows.Forms.ToolBarButton controlButton;
		private System.Windows.Forms.ToolBarButton advancedButton;
		private System.Windows.Forms.ToolBarButton toolBarButton8;
		private System.Windows.Forms.ToolBarButton deleteButton;
		private System.Windows.Forms.MenuItem dropdownMenuItem;
		private System.Windows.Forms.MenuItem textMenuItem;
		private System.Windows.Forms.MenuItem popupMenuItem;
		private System.Windows.Forms.MenuItem controlMenuItem;
		private System.Windows.Forms.MenuItem advMenuItem;
		private System.Windows.Forms.ToolBarButton toolBarButton1;
		private System.Windows.Forms.ToolBarButton moveupButton;
		private System.Windows.Forms.ToolBarButton movedownButton;
		/// <summary>
		/// Uses a 300 ms interval and switches itself off at its first tick, so each enable gives a
		/// single delayed tick.
		/// </summary>
		private System.Windows.Forms.Timer timerSize;
		private System.Windows.Forms.ToolBarButton toolBarButton2;
        private System.Windows.Forms.ToolBarButton styleButton;
        private System.Windows.Forms.ContextMenu styleContextMenu;
        private System.Windows.Forms.MenuItem menuItem3;
        private System.Windows.Forms.MenuItem menuItem4;
        private System.Windows.Forms.MenuItem menuItem5;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// One-based position in styleContextMenu, kept in the range 1 to 3; it is subtracted by
        /// one before indexing the menu.
        /// </summary>
        private int currentStyle = 1;

		public ADXIECommandBarEditorForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// After the designer code runs, the table layout is moved so that it starts just under the
		/// top panel. The difference is added to its height, which keeps its bottom edge in place.
		/// For example, with Top 40, topPanel height 28 and originalTableShift 4, yBottom is 8, Top
		/// becomes 32 and the height grows by 8.
		/// </summary>
		public ADXIECommandBarEditorForm(ADXIECustomTreeViewCollectionEditor editor) : base(editor)
		{
			InitializeComponent();

            int yBottom = this.overArchingTableLayoutPanel.Top - (this.topPanel.Height + this.originalTableShift);
            this.overArchingTableLayoutPanel.Top = this.topPanel.Height + this.originalTableShift;
            this.overArchingTableLayoutPanel.Height = this.overArchingTableLayoutPanel.Height + yBottom;
            // InitializeComponent docks the toolbar to the bottom of the panel; it is re-docked to
            // the top here.
            this.topToolBar.Dock = DockStyle.Top;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components such as the image list and the timer are released only on an
			// explicit Dispose, not from a finalizer.
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// This method is required for Windows Forms designer support. Do not change the contents of this method.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ADXIECommandBarEditorForm));
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.contextMenu = new System.Windows.Forms.ContextMenu();
			this.buttonMenuItem = new System.Windows.Forms.MenuItem();
			this.comboMenuItem = new System.Windows.Forms.MenuItem();
			this.dropdownMenuItem = new System.Windows.Forms.MenuItem();
			this.textMenuItem = new System.Windows.Forms.MenuItem();
			this.popupMenuItem = new System.Windows.Forms.MenuItem();
			this.controlMenuItem = new System.Windows.Forms.MenuItem();
			this.advMenuItem = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.deleteMenuItem = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.upMenuItem = new System.Windows.Forms.MenuItem();
			this.downMenuItem = new System.Windows.Forms.MenuItem();
			this.topToolBar = new System.Windows.Forms.ToolBar();
			this.buttonButton = new System.Windows.Forms.ToolBarButton();
			this.comboButton = new System.Windows.Forms.ToolBarButton();
			this.dropdownButton = new System.Windows.Forms.ToolBarButton();
			this.textButton = new System.Windows.Forms.ToolBarButton();
			this.popupButton = new System.Windows.Forms.ToolBarButton();
			this.controlButton = new System.Windows.Forms.ToolBarButton();
			this.advancedButton = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton8 = new System.Windows.Forms.ToolBarButton();
			this.deleteButton = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
			this.moveupButton = new System.Windows.Forms.ToolBarButton();
			this.movedownButton = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton2 = new System.Windows.Forms.ToolBarButton();
			this.styleButton = new System.Windows.Forms.ToolBarButton();
            this.styleContextMenu = new System.Windows.Forms.ContextMenu();
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this.menuItem4 = new System.Windows.Forms.MenuItem();
            this.menuItem5 = new System.Windows.Forms.MenuItem();
            this.timerSize = new System.Windows.Forms.Timer(this.components);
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
																						this.buttonMenuItem,
																						this.comboMenuItem,
																						this.dropdownMenuItem,
																						this.textMenuItem,
																						this.popupMenuItem,
																						this.controlMenuItem,
																						this.advMenuItem,
																						this.menuItem1,
																						this.deleteMenuItem,
																						this.menuItem2,
																						this.upMenuItem,
																						this.downMenuItem});
            // 
            // buttonMenuItem
            // 
            this.buttonMenuItem.Enabled = false;
            this.buttonMenuItem.Index = 0;
            this.buttonMenuItem.OwnerDraw = true;
            this.buttonMenuItem.Text = "Button";
            this.buttonMenuItem.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.menuItem_DrawItem);
            this.buttonMenuItem.Click += new System.EventHandler(this.menuItem_Click);
            this.buttonMenuItem.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.menuItem_MeasureItem);
            // 
            // comboMenuItem
            // 
            this.comboMenuItem.Enabled = false;
            this.comboMenuItem.Index = 1;
            this.comboMenuItem.OwnerDraw = true;
            this.comboMenuItem.Text = "ComboBox";
            this.comboMenuItem.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.menuItem_DrawItem);
            this.comboMenuItem.Click += new System.EventHandler(this.menuItem_Click);
            this.comboMenuItem.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.menuItem_MeasureItem);
            this.comboMenuItem.Visible = false;
            // 
            // dropdownMenuItem
            // 
            this.dropdownMenuItem.Enabled = false;
            this.dropdownMenuItem.Index = 2;
            this.dropdownMenuItem.OwnerDraw = true;
            this.dropdownMenuItem.Text = "DropDown";
            this.dropdownMenuItem.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.menuItem_DrawItem);
            this.dropdownMenuItem.Click += new System.EventHandler(this.menuItem_Click);
            this.dropdownMenuItem.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.menuItem_MeasureItem);
            this.dropdownMenuItem.Visible = false;
            // 
            // textMenuItem
            // 
            this.textMenuItem.Enabled = false;
            this.textMenuItem.Index = 3;
            this.textMenuItem.OwnerDraw = true;
            this.textMenuItem.Text = "Edit";
            this.textMenuItem.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.menuItem_DrawItem);
            this.textMenuItem.Click += new System.EventHandler(this.menuItem_Click);
            this.textMenuItem.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.menuItem_MeasureItem);
            this.textMenuItem.Visible = false;
            // 
            // popupMenuItem
            // 
            this.popupMenuItem.Enabled = false;
            this.popupMenuItem.Index = 4;
            this.popupMenuItem.OwnerDraw = true;
            this.popupMenuItem.Text = "Popup Menu";
            this.popupMenuItem.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.menuItem_DrawItem);
            this.popupMenuItem.Click += new System.EventHandler(this.menuItem_Click);
            this.popupMenuItem.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.menuItem_MeasureItem);
            // 
            // controlMenuItem
            // 
            this.controlMenuItem.Enabled = false;
            this.controlMenuItem.Index = 5;
            this.controlMenuItem.OwnerDraw = true;
            this.controlMenuItem.Text = "Office Control";
            this.controlMenuItem.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.menuItem_DrawItem);
            this.controlMenuItem.Click += new System.EventHandler(this.menuItem_Click);
            this.controlMenuItem.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.menuItem_MeasureItem);
            this.controlMenuItem.Visible = false;
            // 
            // advMenuItem
            // 
            this.advMenuItem.Enabled = false;
            this.advMenuItem.Index = 6;
            this.advMenuItem.OwnerDraw = true;
            this.advMenuItem.Text = "Advanced Control";
            this.advMenuItem.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.menuItem_DrawItem);
            this.advMenuItem.Click += new System.EventHandler(this.menuItem_Click);
            this.advMenuItem.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.menuItem_MeasureItem);
            // 
            // menuItem1
            // 
            this.menuItem1.Index = 7;
            this.menuItem1.Text = "-";
            // 
            // deleteMenuItem
            // 
            this.deleteMenuItem.Enabled = false;
            this.deleteMenuItem.Index = 8;
            this.deleteMenuItem.OwnerDraw = true;
            this.deleteMenuItem.Shortcut = System.Windows.Forms.Shortcut.Del;
            this.deleteMenuItem.Text = "Delete";
            this.deleteMenuItem.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.menuItem_DrawItem);
            this.deleteMenuItem.Click += new System.EventHandler(this.menuItem_Click);
            this.deleteMenuItem.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.menuItem_MeasureItem);
            // 
            // menuItem2
            // 
            this.menuItem2.Index = 9;
            this.menuItem2.Text = "-";
            // 
            // upMenuItem
            // 
            this.upMenuItem.Enabled = false;
            this.upMenuItem.Index = 10;
            this.upMenuItem.OwnerDraw = true;
            this.upMenuItem.Text = "Move Up";
            this.upMenuItem.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.menuItem_DrawItem);
            this.upMenuItem.Click += new System.EventHandler(this.menuItem_Click);
            this.upMenuItem.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.menuItem_MeasureItem);
            // 
            // downMenuItem
            // 
            this.downMenuItem.Enabled = false;
            this.downMenuItem.Index = 11;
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
																						   this.buttonButton,
																						   this.comboButton,
																						   this.dropdownButton,
																						   this.textButton,
																						   this.popupButton,
																						   this.controlButton,
																						   this.advancedButton,
																						   this.toolBarButton8,
																						   this.deleteButton,
																						   this.toolBarButton1,
																						   this.moveupButton,
																						   this.movedownButton,
																						   this.toolBarButton2,
																						   this.styleButton});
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
            // buttonButton
            // 
            this.buttonButton.ImageIndex = 0;
            this.buttonButton.ToolTipText = "ADXIECommandBarButton";
            // 
            // comboButton
            // 
            this.comboButton.ImageIndex = 1;
            this.comboButton.Visible = false;
            this.comboButton.ToolTipText = "OBDELIXCommandBarComboBox";
            // 
            // dropdownButton
            // 
            this.dropdownButton.ImageIndex = 2;
            this.dropdownButton.Visible = false;
            this.dropdownButton.ToolTipText = "OBDELIXCommandBarDropDownList";
            // 
            // textButton
            // 
            this.textButton.ImageIndex = 3;
            this.textButton.Visible = false;
            this.textButton.ToolTipText = "OBDELIXCommandBarEdit";
            // 
            // popupButton
            // 
            this.popupButton.ImageIndex = 4;
            this.popupButton.ToolTipText = "OBDELIXCommandBarPopup";
            // 
            // controlButton
            // 
            this.controlButton.ImageIndex = 5;
            this.controlButton.Visible = false;
            this.controlButton.ToolTipText = "OBDELIXCommandBarControl";
            // 
            // advancedButton
            // 
            this.advancedButton.ImageIndex = 6;
            this.advancedButton.ToolTipText = "OBDELIXCommandBarAdvancedControl";
            // 
            // toolBarButton8
            // 
            this.toolBarButton8.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // deleteButton
            // 
            this.deleteButton.ImageIndex = 7;
            this.deleteButton.ToolTipText = "Delete";
            // 
            // toolBarButton1
            // 
            this.toolBarButton1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            this.toolBarButton1.Visible = false;
            // 
            // moveupButton
            // 
            this.moveupButton.ImageIndex = 8;
            this.moveupButton.ToolTipText = "Move Up";
            this.moveupButton.Visible = false;
            // 
            // movedownButton
            // 
            this.movedownButton.ImageIndex = 9;
            this.movedownButton.ToolTipText = "Move Down";
            this.movedownButton.Visible = false;
            // 
            // toolBarButton2
            // 
            this.toolBarButton2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // styleButton
            // 
            this.styleButton.DropDownMenu = this.styleContextMenu;
            this.styleButton.ImageIndex = 11;
            this.styleButton.Style = System.Windows.Forms.ToolBarButtonStyle.DropDownButton;
            this.styleButton.ToolTipText = "Style";
            this.styleButton.Visible = false;
            // 
            // styleContextMenu
            // 
            this.styleContextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																							  this.menuItem3,
																							  this.menuItem4,
																							  this.menuItem5});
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
            // menuItem5
            // 
            this.menuItem5.Index = 2;
            this.menuItem5.Text = "Office 2000";
            this.menuItem5.Click += new System.EventHandler(this.styleMenu_Click);
            // 
            // timerSize
            // 
            this.timerSize.Interval = 300;
            this.timerSize.Tick += new System.EventHandler(this.timerSize_Tick);
            // 
            // OBDELIXCommandBarEditorForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "OBDELIXCommandBarEditorForm";
            this.Load += new System.EventHandler(this.OBDELIXTreeViewEditorForm_Load);
            this.topPanel.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		internal override void CreateDesigner()
		{
            // The top panel holding the toolbar is shown only once the designer is set up.
            topPanel.Visible = true;
		}

		internal override void DestroyDesigner()
		{

		}

		internal override string DesignerID()
		{
			// Returns a fixed key that identifies this editor's designer to the base form.
			return "CommandBarControlsDesigner";
		}

		/// <summary>
		/// Rebuilds the tree from scratch: a single root node for the command bar in
		/// Context.Instance, plus one child for each object in Items. It also refills
		/// originalItems, which ComponentChanged uses to tell whether an existing control was
		/// edited.
		/// </summary>
		protected override void OnEditValueChanged()
		{
			// Clearing both lists first means that reopening with a null EditValue leaves an empty
			// tree and an empty snapshot.
			collectionUpdated = false;

			if (originalItems==null)
				originalItems = new ArrayList();

			originalItems.Clear();
			listBox.Nodes.Clear();

			if (EditValue!=null) 
			{
				ListItem item;
				TreeNode node, rootNode;
				ADXIECommandBar workingCommandBar=null; 
				ADXIECommandBarControl workingCommandBarControl=null;
				try
				{
					// BeginUpdate is matched by EndUpdate in the finally block, so the tree
					// redraws even if a node cannot be built.
					listBox.BeginUpdate();
					this.Text = "ADXIECommandBar Controls Collection";
					propertyBrowser.Site = new PropertyGridSite(Context, propertyBrowser);

					rootNode = new TreeNode();
					workingCommandBar = Context.Instance as ADXIECommandBar;
					item = new ListItem(workingCommandBar);
					rootNode.Tag = item;
					rootNode.ImageIndex = SetImage(workingCommandBar);
					rootNode.SelectedImageIndex = rootNode.ImageIndex;
					// The root is always labelled with the component's site name, never with a
					// caption.
					rootNode.Text = workingCommandBar.Site.Name;
					listBox.Nodes.Add(rootNode);

					foreach (object obj in Items) 
					{
						workingCommandBarControl = obj as ADXIECommandBarControl;
						node = new TreeNode();
						item = new ListItem(workingCommandBarControl);
						node.Tag = item;
						node.ImageIndex = SetImage(workingCommandBarControl);
						node.SelectedImageIndex = node.ImageIndex;		

						// Controls with an empty Caption fall back to their site name, the same
						// rule used by AddInstance and ComponentChanged.
						if(workingCommandBarControl.Caption != string.Empty)
						{
							node.Text = workingCommandBarControl.Caption;
						}
						else
						{
							node.Text = workingCommandBarControl.Site.Name;
						}
						
						rootNode.Nodes.Add(node);
						originalItems.Add(workingCommandBarControl);
					}
				}
				finally
				{
					listBox.EndUpdate();
				}
				// Selecting the root makes the add commands available at once, because
				// UpdateEnabled enables them for a command bar node.
				listBox.SelectedNode = rootNode;
				listBox.ExpandAll();
				UpdateEnabled();
			}
			AdjustListBoxItemHeight();
		}

		/// <summary>
		/// Maps a component to its image index in imageList1, and returns -1 when nothing matches.
		/// The tests run in order, so an object that matches an earlier type gets that index; the
		/// general ADXIECommandBarControl test is reached only after the button, popup and advanced
		/// tests.
		/// </summary>
		private int SetImage(object component)
		{
			if(component is ADXIECommandBar)
				return 10;
			if(component is ADXIECommandBarButton)
				return 0;
			if(component is ADXIECommandBarPopup)
				return 4;
			if(component is ADXIECommandBarAdvancedControl)
				return 6;
			if(component is ADXIECommandBarControl)
				return 5;
			return -1;
		}

		#region Overridden methods

		/// <summary>
		/// Removal is allowed exactly when UpdateEnabled last enabled the delete toolbar button.
		/// </summary>
		protected override bool IsRemoveItemAllowed()
		{
			return deleteButton.Enabled;
		}

		/// <summary>
		/// Every toolbar button and menu item is disabled first, and then the ones that fit the
		/// selected node are enabled again. This keeps stale states from a previous selection out.
		/// No command is enabled unless a node is selected and CollectionEditable is true.
		/// </summary>
		protected override void UpdateEnabled()
		{
			bool selectStatus = listBox.SelectedNode != null && CollectionEditable;

			propertyBrowser.Enabled = selectStatus;
			
			for(int index = 0; index < topToolBar.Buttons.Count; index ++)
				topToolBar.Buttons[index].Enabled = false;
			// The style button is the only toolbar button left enabled no matter what is selected.
			styleButton.Enabled = true;
			for(int index = 0; index < contextMenu.MenuItems.Count; index ++)
				contextMenu.MenuItems[index].Enabled = false;
			upButton.Enabled = false;
			downButton.Enabled = false;
			
			if(selectStatus)
			{
				// Moving is offered only when there is a sibling in that direction, so the first
				// child cannot move up and the last cannot move down.
				if(listBox.SelectedNode.PrevNode != null)
				{
					upButton.Enabled = true;
					upMenuItem.Enabled = true;
				}
				if(listBox.SelectedNode.NextNode != null)
				{
					downButton.Enabled = true;
					downMenuItem.Enabled = true;
				}

				ListItem child;
				object childobj;
				child = (ListItem)listBox.SelectedNode.Tag;
				childobj = child.Value;
				// A command bar node can receive new children of every kind but cannot be deleted.
				// A popup node gets the add commands except the advanced one, plus the delete
				// toolbar button. Any other control can only be deleted.
				if(childobj is ADXIECommandBar)
				{
					buttonButton.Enabled = this.CollectionEditable;
					comboButton.Enabled = this.CollectionEditable;
					dropdownButton.Enabled = this.CollectionEditable;
					textButton.Enabled = this.CollectionEditable;
					popupButton.Enabled = this.CollectionEditable;
					controlButton.Enabled = this.CollectionEditable;
					advancedButton.Enabled = this.CollectionEditable;
					
					buttonMenuItem.Enabled = this.CollectionEditable;
					comboMenuItem.Enabled = this.CollectionEditable;
					dropdownMenuItem.Enabled = this.CollectionEditable;
					textMenuItem.Enabled = this.CollectionEditable;
					popupMenuItem.Enabled = this.CollectionEditable;
					controlMenuItem.Enabled = this.CollectionEditable;
					advMenuItem.Enabled = this.CollectionEditable;
				}
				else if(childobj is ADXIECommandBarPopup)
				{
					buttonButton.Enabled = this.CollectionEditable;
					comboButton.Enabled = this.CollectionEditable;
					dropdownButton.Enabled = this.CollectionEditable;
					textButton.Enabled = this.CollectionEditable;
					popupButton.Enabled = this.CollectionEditable;
					controlButton.Enabled = this.CollectionEditable;
					deleteButton.Enabled = this.CollectionEditable;

					buttonMenuItem.Enabled = this.CollectionEditable;
					comboMenuItem.Enabled = this.CollectionEditable;
					dropdownMenuItem.Enabled = this.CollectionEditable;
					textMenuItem.Enabled = this.CollectionEditable;
					popupMenuItem.Enabled = this.CollectionEditable;
					controlMenuItem.Enabled = this.CollectionEditable;
				}
				else
				{
					deleteButton.Enabled = this.CollectionEditable;
					deleteMenuItem.Enabled = this.CollectionEditable;
				}
			}
			base.UpdateEnabled ();
		}

		#endregion

		/// <summary>
		/// Runs when the form loads. Button tags drive dispatch: a Type tag means create a control
		/// of that type, and a string tag names a command.
		/// </summary>
		private void OBDELIXTreeViewEditorForm_Load(object sender, System.EventArgs e)
		{
			listBox.ImageList = this.imageList1;
			listBox.ContextMenu = this.contextMenu;

			buttonButton.Tag = typeof(ADXIECommandBarButton);
			popupButton.Tag = typeof(ADXIECommandBarPopup);
			controlButton.Tag = typeof(ADXIECommandBarControl);
			advancedButton.Tag = typeof(ADXIECommandBarAdvancedControl);
			deleteButton.Tag = "remove";
			moveupButton.Tag = "up";
			movedownButton.Tag = "down";
			styleButton.Tag = "style";
			
			// Applies the initial style; with currentStyle equal to 1 this passes the first style
			// menu item.
			styleMenu_Click(this.styleContextMenu.MenuItems[currentStyle-1], EventArgs.Empty);
		}

		/// <summary>
		/// Forwards a context-menu click to the toolbar button at the same index. Buttons with no
		/// tag, such as the combo, dropdown and text ones, match neither branch, so their menu
		/// items do nothing.
		/// </summary>
		private void menuItem_Click(object sender, System.EventArgs e)
		{
			MenuItem menuItem = (MenuItem)sender;
			ToolBarButton button = this.topToolBar.Buttons[menuItem.Index];
			
			if(button.Tag is string)
			{
				if(Globals.CompareOBDELIXStrings((string)button.Tag, "remove") == true)
				{
					RemoveButtonClick(button, EventArgs.Empty);
				}
				else if(Globals.CompareOBDELIXStrings((string)button.Tag, "up") == true)
				{
					// Up and down are routed through the base form's upButton and downButton as
					// the sender, not the toolbar button.
					UpButtonClick(upButton, EventArgs.Empty);
				}
				else if(Globals.CompareOBDELIXStrings((string)button.Tag, "down") == true)
				{
					DownButtonClick(downButton, EventArgs.Empty);
				}
			}
			else if(button.Tag is Type)
			{
				CreateAndAddInstance(button.Tag as Type);
			}
		}

		/// <summary>
		/// Owner-draws a menu item with the icon of the toolbar button at the same index. Separator
		/// items draw only the background and a separator line.
		/// </summary>
		private void menuItem_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
		{
			MenuItem menuItem = (MenuItem)sender;
			MenuHelper mh = new MenuHelper(menuItem, e.Graphics, this.imageList1);
			bool selected = ((e.State & DrawItemState.Selected) > 0);
    
			mh.DrawBackground(e.Bounds, selected);
			if(mh.IsSeperator() == true)
			{
				mh.DrawSeperator(e.Bounds);
				return;
			}
			int indexOfButtonToGetImageFrom = -1;
			// Items beyond the toolbar's button count are drawn with image index -1.
			if(menuItem.Index < this.topToolBar.Buttons.Count)
			{
				ToolBarButton button = this.topToolBar.Buttons[menuItem.Index];
				indexOfButtonToGetImageFrom = button.ImageIndex;
			}
			mh.DrawMenu(e.Bounds, selected, indexOfButtonToGetImageFrom);
		}

		/// <summary>
		/// Sizes each owner-drawn item through the same MenuHelper that draws it, so the measured
		/// and drawn layouts agree.
		/// </summary>
		private void menuItem_MeasureItem(object sender, System.Windows.Forms.MeasureItemEventArgs e)
		{
			MenuItem menuItem = (MenuItem)sender;
			MenuHelper mh = new MenuHelper(menuItem, e.Graphics, this.imageList1);
    
			e.ItemHeight = mh.CalcHeight();
			e.ItemWidth = mh.CalcWidth();
		}

		/// <summary>
		/// Asks for confirmation, removes the selected control, then selects a neighbour. Answering
		/// No returns before the base handler runs.
		/// </summary>
		protected override void RemoveButtonClick(object sender, System.EventArgs e)
		{
			TreeNode parent = null;
			TreeNode prev = null;
			TreeNode next = null;

			if (listBox.SelectedNode != null)
			{
				ListItem si = (ListItem) listBox.SelectedNode.Tag;
				if(System.Windows.Forms.MessageBox.Show("Would you like to delete the '" + this.GetDisplayShortText(si) + "' control?"
					, "Brightline Toolkit .NET", System.Windows.Forms.MessageBoxButtons.YesNo
					, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
					return;

				this.dirty = true;
				// Neighbours are captured before the node is detached, because afterwards it no
				// longer has a parent or siblings.
				parent = listBox.SelectedNode.Parent;
				prev = listBox.SelectedNode.PrevNode;
				next = listBox.SelectedNode.NextVisibleNode;

				try
				{
					listBox.BeginUpdate();

					// If the removed item is one whose instance we created in design
					// time, we should delete this instance. Otherwise, we should remove
					// the item from the collection without touching instance.
					
					if ((createdItems != null) && createdItems.Contains(si.Value))
					{
						// Instances created in this session are destroyed outright. Pre-existing
						// ones must pass CanRemoveInstance first. Items is rebuilt in both cases.
						DestroyInstance(si.Value);
						// Items is rebuilt from the root's direct children in tree order, so it
						// reflects the tree after removal.
						createdItems.Remove(si.Value);
						listBox.SelectedNode.Remove();
						listBox.SelectedNode = null;
						object[] objs = new object[listBox.Nodes[0].Nodes.Count];
						for (int i=0; i<objs.Length; i++)
							objs[i] = ((ListItem)listBox.Nodes[0].Nodes[i].Tag).Value;
						Items = objs;
					}
					else
					{
						try
						{
							if (!CanRemoveInstance(si.Value))
							{
								// Throwing here sends the refusal to DisplayError in the catch
								// below, and the node stays in the tree.
								throw new Exception("The collection editor can't remove the '" + GetDisplayText(si) + "' item.");
							}
				
							DestroyInstance(si.Value);
							listBox.SelectedNode.Remove();
							listBox.SelectedNode = null;
						
							object[] objs = new object[listBox.Nodes[0].Nodes.Count];
							for (int i=0; i<objs.Length; i++)
								objs[i] = ((ListItem)listBox.Nodes[0].Nodes[i].Tag).Value;

							Items = objs;
						}
						catch (Exception ex)
						{
							DisplayError(ex);
						}
					}
				}
				finally 
				{
					listBox.EndUpdate();
				}
			}

			// The previous sibling is selected first, then the parent, then the node that followed
			// the removed one.
			if (prev != null)
				listBox.SelectedNode = prev;
			else if (parent != null)
				listBox.SelectedNode = parent;
			else if (next != null)
				listBox.SelectedNode = next;

			base.RemoveButtonClick (sender, e);
		}

		/// <summary>
		/// Swaps the selected node with its previous sibling, in both the tree and the parent bar's
		/// Controls collection. A selected node with a parent is required. For example, with
		/// Controls [A, B, C] and C selected, B is at index 1; C is removed to give [A, B] and then
		/// inserted at 1 to give [A, C, B].
		/// </summary>
		protected override void UpButtonClick(object sender, System.EventArgs e)
		{
            TreeNode parent = listBox.SelectedNode.Parent;
            ListItem parentItem = (ListItem)parent.Tag;
            System.Collections.IList containerCollection = null;

            // Only a command bar parent supplies a collection; under any other parent nothing is
            // moved.
            if (parentItem.Value is ADXIECommandBar)
                containerCollection = ((ADXIECommandBar)parentItem.Value).Controls;

            if( (containerCollection != null) && (listBox.SelectedNode.PrevNode != null) )
			{
				TreeNode item1 = listBox.SelectedNode.PrevNode;
                ListItem listItem1 = (ListItem)item1.Tag;
                int itemIndex1 = containerCollection.IndexOf(listItem1.Value);

				if(itemIndex1 > -1)
				{
					object temp = null;
					dirty = true;
					bool expanded = listBox.SelectedNode.IsExpanded;
					// A clone of the node is reinserted, so the selection and expansion are
					// restored on the clone, not on the removed original.
					TreeNode changingItem = listBox.SelectedNode.Clone() as TreeNode;
                    ListItem listItem2 = (ListItem)changingItem.Tag;
                    temp = listItem2.Value;
					listBox.SelectedNode.Remove();
					listBox.SelectedNode = null;
					containerCollection.GetType().InvokeMember("Remove", BindingFlags.InvokeMethod, null ,containerCollection, new object[] { temp});
					parent.Nodes.Insert(item1.Index,changingItem);
					containerCollection.Insert(itemIndex1, temp);
					
					// When the parent is not the component being edited, Controls is reassigned a
					// copy through its property descriptor and the working collection is emptied
					// and disposed.
					if(!Context.Instance.Equals(parentItem.Value))
					{
                        if (parentItem.Value is ADXIECommandBar)
						{
							System.ComponentModel.TypeDescriptor.GetProperties(parentItem.Value)["Controls"].SetValue(parentItem.Value, (containerCollection as ADXIECommandBarControlCollection).Copy());
							containerCollection.Clear();
							(containerCollection as ADXIECommandBarControlCollection).Dispose();
						}
					}
					listBox.SelectedNode = changingItem;
					if(expanded)
						listBox.SelectedNode.ExpandAll();
				}
			}

			base.UpButtonClick (sender, e);
		}

		/// <summary>
		/// Moves the next sibling in front of the selected node, which moves the selected control
		/// one place down. For example, with [A, B, C] and A selected, A is at index 0; B is
		/// removed to give [A, C] and inserted at 0 to give [B, A, C].
		/// </summary>
		protected override void DownButtonClick(object sender, System.EventArgs e)
		{
            TreeNode parent = listBox.SelectedNode.Parent;
            ListItem parentItem = (ListItem)parent.Tag;
            System.Collections.IList containerCollection = null;

            if (parentItem.Value is ADXIECommandBar)
                containerCollection = ((ADXIECommandBar)parentItem.Value).Controls;

            if( (containerCollection != null) && (listBox.SelectedNode.NextNode != null) )
			{
				TreeNode item1 = listBox.SelectedNode;
                ListItem listItem1 = (ListItem)item1.Tag;
                int itemIndex1 = containerCollection.IndexOf(listItem1.Value);

				if(itemIndex1 > -1)
				{
					object temp = null;
					dirty = true;
					// The expansion state belongs to the sibling being moved, and it is restored
					// on its clone.
					bool expanded = listBox.SelectedNode.NextNode.IsExpanded;
					TreeNode changingItem = listBox.SelectedNode.NextNode.Clone() as TreeNode;
                    ListItem listItem2 = (ListItem)changingItem.Tag;
					temp = listItem2.Value;
					listBox.SelectedNode.NextNode.Remove();
					listBox.SelectedNode = null;
					containerCollection.GetType().InvokeMember("Remove", BindingFlags.InvokeMethod, null ,containerCollection, new object[] { temp});
					parent.Nodes.Insert(item1.Index, changingItem);
					containerCollection.Insert(itemIndex1, temp);
		
					if(!Context.Instance.Equals(parentItem.Value))
					{
                        if (parentItem.Value is ADXIECommandBar)
						{
							System.ComponentModel.TypeDescriptor.GetProperties(parentItem.Value)["Controls"].SetValue(parentItem.Value, (containerCollection as ADXIECommandBarControlCollection).Copy());
							containerCollection.Clear();
							(containerCollection as ADXIECommandBarControlCollection).Dispose();
						}
					}
					// The selection stays on the original node, which now sits one place lower.
					listBox.SelectedNode = item1;
					if(expanded)
						changingItem.ExpandAll();
				}
			}
			
			base.DownButtonClick (sender, e);
		}
		/// <summary>
		/// Marks the edit dirty when a component from the opening snapshot changes. It then
		/// refreshes the label of the selected node after a rename or caption change.
		/// </summary>
		protected override void ComponentChanged(ComponentChangedEventArgs e)
		{
			if (!dirty)
			{
				foreach (object o in originalItems)
				{
					if (o == e.Component)
					{
						dirty = true;
						break;
					}
				}
			}
			if(e.Component is ADXIECommandBar)
			{
				// The new label is read from the selected node's value, not from e.Component, so
				// it refreshes only the node that is selected.
				if ((Globals.CompareOBDELIXStrings(e.Member.Name, "CommandBarName")) || (Globals.CompareOBDELIXStrings(e.Member.Name, "Name")))
				{
					if (listBox.SelectedNode != null)
					{
                        ADXIECommandBar data = ((ListItem)listBox.SelectedNode.Tag).Value as ADXIECommandBar;
						listBox.SelectedNode.Text = data.Site.Name;
					}
				}
			}
            if (e.Component is ADXIECommandBarControl)
			{
				if ((Globals.CompareOBDELIXStrings(e.Member.Name, "Caption")) || (Globals.CompareOBDELIXStrings(e.Member.Name, "Name")))
				{
					if (listBox.SelectedNode != null)
					{
                        ADXIECommandBarControl data = ((ListItem)listBox.SelectedNode.Tag).Value as ADXIECommandBarControl;
						if(data.Caption != string.Empty)
						{
							listBox.SelectedNode.Text = data.Caption;
						}
						else
						{
							listBox.SelectedNode.Text = data.Site.Name;
						}
                    }
				}
			}
		}

        /// <summary>
        /// Builds a node for a control with the usual image and caption-or-name label and appends
        /// it to the given collection. The parentTag argument is not read.
        /// </summary>
        private TreeNode AddInstance(TreeNodeCollection nodes, ADXIECommandBarControl control, string parentTag)
		{
			ListItem item = new ListItem(control);
			TreeNode node;
			node = new TreeNode();
			node.Tag = item;
			node.ImageIndex = SetImage(control);
			node.SelectedImageIndex = node.ImageIndex;
			string caption = control.Caption;
			if (caption != string.Empty)
				node.Text = caption;
			else
				node.Text = control.Site.Name;
			nodes.Add(node);
			return node;
		}

		/// <summary>
		/// Creates a control of the given type and attaches it under the selected node. Only a
		/// command bar node gives a target collection; for any other selection the new instance is
		/// destroyed again. Any exception is reported through DisplayError.
		/// </summary>
		private void CreateAndAddInstance(System.Type type)
		{
            ADXIECommandBarControlCollection appendTo = null;
			object parentitem = null;
			object childitem = null;
            ADXIECommandBarControl instance = null;
			TreeNode parent = null;
			TreeNode nodeAdded = null;

			try
			{
				if (listBox.SelectedNode != null)
				{
					parent = listBox.SelectedNode.Parent;
					if (parent != null)
					{
						ListItem pIn = (ListItem)parent.Tag;
						parentitem = pIn.Value;
					}
					ListItem childIn = (ListItem)listBox.SelectedNode.Tag;
					childitem = childIn.Value;
				}

				if (childitem != null)
				{
					instance = this.CreateInstance(type) as ADXIECommandBarControl;
					if (instance != null)
					{
						dirty = true;
						if (createdItems == null)
							createdItems = new ArrayList();

						string Tag = string.Empty;
                        if(childitem is ADXIECommandBar)
                        {
                            appendTo = (childitem as ADXIECommandBar).Controls;
                            Tag = (childitem as ADXIECommandBar).CommandBarTag;
                        }

						if (appendTo!=null)
						{
							// Adding to the list
							appendTo.GetType().InvokeMember("Add", BindingFlags.InvokeMethod, null ,appendTo, new object[] { instance});
							
							// A selected bar that has a parent node is not the edited root, so its
							// Controls property is reassigned a copy, as in the move methods.
							if(parent != null)
							{
								System.ComponentModel.TypeDescriptor.GetProperties(childitem)["Controls"].SetValue(childitem, appendTo.GetType().InvokeMember("Copy", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.InvokeMethod, null, appendTo, null));
								appendTo.Clear();
								appendTo.GetType().InvokeMember("Dispose", BindingFlags.InvokeMethod, null, appendTo, null);
							}

							try 
							{
								listBox.BeginUpdate();
								nodeAdded = AddInstance(listBox.SelectedNode.Nodes, instance, Tag);
                                // Only controls added directly to the edited bar are recorded as
                                // created in this session; RemoveButtonClick destroys those
                                // outright.
                                if (Context.Instance.Equals(childitem))
									createdItems.Add(instance);
							}
							finally 
							{
								listBox.EndUpdate();
							}
						}
						else
						{
							DestroyInstance(instance);
							return;
						}
						// The selection goes back to the node the control was added to, and Items
						// is rebuilt from the root's children.
						nodeAdded.Parent.Expand();
						listBox.SelectedNode = nodeAdded.Parent;
						listBox.Invalidate();
						object[] objs = new object[listBox.Nodes[0].Nodes.Count];
						for (int i=0; i<objs.Length; i++)
							objs[i] = ((ListItem)listBox.Nodes[0].Nodes[i].Tag).Value;
						this.Items = objs;
						this.UpdateEnabled();
					}
				}
			}
			catch (Exception ex)
			{
				DisplayError(ex);
			}
		}

		// Overridden methods

		protected override System.Windows.Forms.ImageList GetImages()
		{
			// Gives the base editor the same image list that the tree and toolbar use.
			return this.imageList1;
		}

		/// <summary>
		/// Sets a Move effect only for allowed drops. A command bar cannot be dragged at all. An
		/// advanced control may be dropped on a command bar or on a control whose owning collection
		/// does not belong to a popup, but never on a popup node. Any other control may be dropped
		/// anywhere.
		/// </summary>
		protected override void DragOverCondition(TreeNode dropNode, DragEventArgs e)
		{
            object draged = ((ListItem)this.dragNode.Tag).Value;

            if (!(draged is ADXIECommandBar))
			{
				object temp = ((ListItem) dropNode.Tag).Value;
				if (draged is ADXIECommandBarAdvancedControl)
				{
                    if (!(temp is ADXIECommandBarPopup))
                    {
                        if(temp is ADXIECommandBar)
						{
							e.Effect = System.Windows.Forms.DragDropEffects.Move;
							return;
						}
                        if(!((temp as ADXIECommandBarControl).Collection.Owner is ADXIECommandBarPopup))
						{
							e.Effect = System.Windows.Forms.DragDropEffects.Move;
							return;
						}
                    }
				}
				else
				{
					e.Effect = System.Windows.Forms.DragDropEffects.Move;
				}
			}
		}

		/// <summary>
		/// Detaches the dragged control from its parent bar's Controls. The dragged node's parent
		/// is expected to hold a command bar; with any other parent toRemove stays null.
		/// </summary>
		protected override void DragDropCondition(TreeNode dropNode, DragEventArgs e)
		{
				this.dirty = true;
                object dragedNode = ((ListItem)this.dragNode.Tag).Value;
				TreeNode dragedNodesParent = dragNode.Parent;
				object temp = ((ListItem) dragedNodesParent.Tag).Value;
				System.Collections.IList toRemove = null;
				if(temp is ADXIECommandBar)
				{
					toRemove = (temp as ADXIECommandBar).Controls;
				}

				dragedNodesParent.Nodes.Remove(dragNode);
				toRemove.GetType().InvokeMember("Remove", BindingFlags.InvokeMethod, null ,toRemove, new object[] { dragedNode });

                object dropNodeValue = ((ListItem)dropNode.Tag).Value;
                // Dropping onto a bar appends the control at the end of that bar.
                if (dropNodeValue is ADXIECommandBar)
				{
                    ADXIECommandBarControlCollection temp1 = (dropNodeValue as ADXIECommandBar).Controls;
					dropNode.Nodes.Add(dragNode);
                    temp1.Add(dragedNode as ADXIECommandBarControl);
				}
				else
				{
					// Dropping onto a control inserts the dragged control just before it, at the
					// target's index in its parent bar's collection. If the target is not found
					// there, the dragged node is left detached.
					TreeNode dropNodesParent = dropNode.Parent;
					object temp1 = ((ListItem) dropNodesParent.Tag).Value;
					int collectionIndex = -1;
					System.Collections.IList containerCollection = null;
                    if (temp1 is ADXIECommandBar)
					{
						containerCollection = (temp1 as ADXIECommandBar).Controls;
						collectionIndex = (containerCollection as ADXIECommandBarControlCollection).IndexOf(dropNodeValue as ADXIECommandBarControl);
					}
					if(collectionIndex > -1)
					{
						dropNodesParent.Nodes.Insert(dropNode.Index, dragNode);
						containerCollection.Insert(collectionIndex, dragedNode);
						
						if(!temp1.Equals(Context.Instance))
						{
							System.ComponentModel.TypeDescriptor.GetProperties(temp1)["Controls"].SetValue(temp1, containerCollection.GetType().InvokeMember("Copy", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.InvokeMethod, null, containerCollection, null));
							containerCollection.Clear();
							containerCollection.GetType().InvokeMember("Dispose", BindingFlags.InvokeMethod, null, containerCollection, null);
						}
					}
				}
			}

		/// <summary>
		/// Dispatches toolbar clicks: Type tags create controls, and the remove and style string
		/// tags run their commands. Other string tags are ignored here.
		/// </summary>
		private void topToolBar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			if(e.Button.Tag is string)
			{
				if(Globals.CompareOBDELIXStrings((string)e.Button.Tag, "remove") == true)
				{
					this.RemoveButtonClick(e.Button, EventArgs.Empty);
				}
                else if (Globals.CompareOBDELIXStrings((string)e.Button.Tag, "style") == true)    
                {
                    // Steps the style through 1, 2 and 3 and then wraps back to 1, for example 3
                    // becomes 4 and resets to 1.
                    currentStyle++;
                    if (currentStyle > 3)
                        currentStyle = 1;
                    styleMenu_Click(this.styleContextMenu.MenuItems[currentStyle - 1], EventArgs.Empty);
                }
            }
			else if(e.Button.Tag is Type)
			{
				CreateAndAddInstance(e.Button.Tag as Type);
			}
		}

        private void timerSize_Tick(object sender, EventArgs e)
		{
			this.timerSize.Enabled = false;
		}

		private void styleMenu_Click(object sender, System.EventArgs e)
		{
			
		}
	}
}
