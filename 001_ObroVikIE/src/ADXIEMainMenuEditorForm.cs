/*
 * Implements a designer collection editor that shows an ADXIEMainMenu and its nested menu items as
 * a tree, where the user can add, delete, reorder and drag items with a toolbar, a context menu
 * and drag-and-drop. OnEditValueChanged builds the tree from the edited menu. Each node's Tag
 * holds a ListItem that wraps the component it shows, and every later operation reads the selected
 * node's ListItem to find that component and the collection that owns it. Edits change the tree
 * and the component collections together, then copy the top-level nodes back into Items so the
 * base editor sees the new list. UpdateEnabled, menuItem_Click and menuItem_DrawItem all address
 * toolbar buttons and context-menu entries by position, so the two lists must keep the same order.
 */
namespace ObroVik.IE
{
  #region Using directives

  using System;
  using System.Collections;
  using System.ComponentModel;
  using System.ComponentModel.Design;
  using System.Windows.Forms;
  using ObroVik.IE;

  #endregion

  #region Add-in Express - IE MainMenu Editor Form
  /// <summary>
  /// Relies on the base form for the tree (listBox), the property grid, the dirty flag and the
  /// originalItems and createdItems lists that this form fills.
  /// </summary>
  internal class ADXIEMainMenuEditorForm : ADXIECustomTreeViewCollectionEditor.ADXIECustomCollectionForm
  {
    /// <summary>
    /// Shared by the toolbar, the tree nodes and the owner-drawn context menu; SetImage and the
    /// buttons' ImageIndex values are indices into it.
    /// </summary>
    private System.Windows.Forms.ImageList imageList1;
    /// <summary>
    /// Entries are in the same order as topToolBar's buttons, separators included (0 main menu
    /// item, 2 menu item, 3 separator, 4 popup, 6 delete, 8 up, 9 down), so an entry's Index
    /// selects its matching button.
    /// </summary>
    private System.Windows.Forms.ContextMenu contextMenu;
    private System.Windows.Forms.MenuItem commandMenuItem;
    private System.Windows.Forms.MenuItem comboMenuItem;
    private System.Windows.Forms.MenuItem deleteMenuItem;
    private System.Windows.Forms.MenuItem upMenuItem;
    private System.Windows.Forms.MenuItem downMenuItem;
    private System.Windows.Forms.MenuItem menuItem1;
    private System.Windows.Forms.MenuItem menuItem2;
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
    private System.Windows.Forms.ContextMenu styleContextMenu;
    private System.Windows.Forms.MenuItem menuItem3;
    private System.Windows.Forms.MenuItem menuItem4;
    private System.Windows.Forms.MenuItem menuItem7;
    private System.Windows.Forms.ToolBarButton styleButton;
    private System.Windows.Forms.ToolBarButton styleSepButton;
    private System.ComponentModel.IContainer components;
    /// <summary>
    /// Position 1 to 3 in styleContextMenu, advanced with wrap-around by the toolbar's "style"
    /// command in topToolBar_ButtonClick.
    /// </summary>
    private int currentStyle = 1;

    /// <summary>
    /// Builds the controls without an editor; only the constructor that takes an editor also lays
    /// out the table panel and the toolbar.
    /// </summary>
    public ADXIEMainMenuEditorForm()
    {
      InitializeComponent();
    }

    public ADXIEMainMenuEditorForm(ADXIECustomTreeViewCollectionEditor editor)
      : base(editor)
    {
      InitializeComponent();
      // Moves the table panel's top to just below topPanel plus originalTableShift and changes its
      // height by the same amount, so its bottom edge stays put. For example, Top 40, panel height
      // 28 and shift 4 give diff 8, a new Top of 32 and 8 more pixels of height; a negative diff
      // shrinks it instead.
      int diff = this.overArchingTableLayoutPanel.Top - (this.topPanel.Height + this.originalTableShift);
      this.overArchingTableLayoutPanel.Top = this.topPanel.Height + this.originalTableShift;
      this.overArchingTableLayoutPanel.Height = this.overArchingTableLayoutPanel.Height + diff;
      // InitializeComponent docks the toolbar Bottom inside topPanel; this constructor moves it to
      // the top.
      this.topToolBar.Dock = DockStyle.Top;
    }

    /// <summary>
    /// components owns the image list created in InitializeComponent, so disposing it releases the
    /// images too.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (this.components != null))
      {
        this.components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ADXIEMainMenuEditorForm));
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
      // dropdownMenuItem
      // 
      this.dropdownMenuItem.Enabled = false;
      this.dropdownMenuItem.Index = 0;
      this.dropdownMenuItem.OwnerDraw = true;
      this.dropdownMenuItem.Text = "Main Menu Item";
      this.dropdownMenuItem.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.menuItem_DrawItem);
      this.dropdownMenuItem.Click += new System.EventHandler(this.menuItem_Click);
      this.dropdownMenuItem.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.menuItem_MeasureItem);
      // 
      // menuItem6
      // 
      this.menuItem6.Index = 1;
      this.menuItem6.Text = "-";
      // 
      // itemMenuItem
      // 
      this.itemMenuItem.Enabled = false;
      this.itemMenuItem.Index = 2;
      this.itemMenuItem.OwnerDraw = true;
      this.itemMenuItem.Text = "Menu Item";
      this.itemMenuItem.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.menuItem_DrawItem);
      this.itemMenuItem.Click += new System.EventHandler(this.menuItem_Click);
      this.itemMenuItem.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.menuItem_MeasureItem);
      // 
      // menusepMenuItem
      // 
      this.menusepMenuItem.Enabled = false;
      this.menusepMenuItem.Index = 3;
      this.menusepMenuItem.OwnerDraw = true;
      this.menusepMenuItem.Text = "Menu Separator";
      this.menusepMenuItem.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.menuItem_DrawItem);
      this.menusepMenuItem.Click += new System.EventHandler(this.menuItem_Click);
      this.menusepMenuItem.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.menuItem_MeasureItem);
      // 
      // menuMenuItem
      // 
      this.menuMenuItem.Enabled = false;
      this.menuMenuItem.Index = 4;
      this.menuMenuItem.OwnerDraw = true;
      this.menuMenuItem.Text = "Popup Menu";
      this.menuMenuItem.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.menuItem_DrawItem);
      this.menuMenuItem.Click += new System.EventHandler(this.menuItem_Click);
      this.menuMenuItem.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.menuItem_MeasureItem);
      // 
      // menuItem1
      // 
      this.menuItem1.Index = 5;
      this.menuItem1.Text = "-";
      // 
      // deleteMenuItem
      // 
      this.deleteMenuItem.Enabled = false;
      this.deleteMenuItem.Index = 6;
      this.deleteMenuItem.OwnerDraw = true;
      this.deleteMenuItem.Shortcut = System.Windows.Forms.Shortcut.Del;
      this.deleteMenuItem.Text = "Delete";
      this.deleteMenuItem.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.menuItem_DrawItem);
      this.deleteMenuItem.Click += new System.EventHandler(this.menuItem_Click);
      this.deleteMenuItem.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.menuItem_MeasureItem);
      // 
      // menuItem2
      // 
      this.menuItem2.Index = 7;
      this.menuItem2.Text = "-";
      // 
      // upMenuItem
      // 
      this.upMenuItem.Enabled = false;
      this.upMenuItem.Index = 8;
      this.upMenuItem.OwnerDraw = true;
      this.upMenuItem.Text = "Move Up";
      this.upMenuItem.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.menuItem_DrawItem);
      this.upMenuItem.Click += new System.EventHandler(this.menuItem_Click);
      this.upMenuItem.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.menuItem_MeasureItem);
      // 
      // downMenuItem
      // 
      this.downMenuItem.Enabled = false;
      this.downMenuItem.Index = 9;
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
      // dropdownButton
      // 
      this.dropdownButton.ImageIndex = 0;
      this.dropdownButton.ToolTipText = "ADXIEMainMenuItem";
      // 
      // toolBarButton4
      // 
      this.toolBarButton4.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
      // 
      // itemButton
      // 
      this.itemButton.ImageIndex = 1;
      this.itemButton.ToolTipText = "ADXIEMenuItem";
      // 
      // menusepButton
      // 
      this.menusepButton.ImageIndex = 3;
      this.menusepButton.ToolTipText = "ADXIESeparatorMenuItem";
      // 
      // menuButton
      // 
      this.menuButton.ImageIndex = 2;
      this.menuButton.ToolTipText = "ADXIEPopupMenuItem";
      // 
      // toolBarButton15
      // 
      this.toolBarButton15.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
      // 
      // deleteButton
      // 
      this.deleteButton.ImageIndex = 5;
      this.deleteButton.ToolTipText = "Delete";
      // 
      // toolBarButton1
      // 
      this.toolBarButton1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
      this.toolBarButton1.Visible = false;
      // 
      // moveupButton
      // 
      this.moveupButton.ImageIndex = 6;
      this.moveupButton.ToolTipText = "Move Up";
      this.moveupButton.Visible = false;
      // 
      // movedownButton
      // 
      this.movedownButton.ImageIndex = 7;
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
      // ADXIEMainMenuEditorForm
      // 
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.Name = "ADXIEMainMenuEditorForm";
      this.Load += new System.EventHandler(this.OBDELIXTreeViewEditorForm_Load);
      this.topPanel.ResumeLayout(false);
      this.ResumeLayout(false);

    }
    #endregion

    /// <summary>
    /// Only shows the toolbar panel; no separate designer object is built here.
    /// </summary>
    internal override void CreateDesigner()
    {
      this.topPanel.Visible = true;
    }

    internal override String DesignerID()
    {
      return "IEMainMenuDesigner";
    }

    internal override void DestroyDesigner()
    {
    }

    /// <summary>
    /// Only the window size is restored; no other saved settings are read here.
    /// </summary>
    protected override void RestoreSettings()
    {
      this.RestoreSize();
    }

    /// <summary>
    /// Adds one tree node per child under parent and recurses into children that are parents with
    /// at least one item, so the whole nested menu appears. Each component is also appended to
    /// originalItems, which ComponentChanged scans to decide whether an edit touches loaded data.
    /// </summary>
    private void ProcessSubNodes(TreeNode parent, ADXIEMenuItemCollection children)
    {
      for (int i = 0; i < children.Count; i++)
      {
        TreeNode node;
        ListItem item;
        ADXIECustomMenuItem menuItem = children[i];
        node = new TreeNode();
        item = new ListItem(menuItem);
        node.Tag = item;
        node.ImageIndex = this.SetImage(menuItem);
        node.SelectedImageIndex = node.ImageIndex;
        // Ampersands are removed for display, so "&File" shows as "File"; an empty caption falls
        // back to the component's site name.
        if (menuItem.GetCaption() != string.Empty)
        {
          node.Text = menuItem.GetCaption().Replace("&", string.Empty);
        }
        else
        {
          node.Text = menuItem.Site.Name;
        }
        parent.Nodes.Add(node);
        this.originalItems.Add(menuItem);
        if (menuItem.IsParent && (menuItem.GetItems().Count > 0))
        {
          this.ProcessSubNodes(node, menuItem.GetItems());
        }
      }
    }

    /// <summary>
    /// Rebuilds the whole tree for the value being edited. The root node stands for the
    /// ADXIEMainMenu in Context.Instance, its children are the top-level items from Items, and
    /// ProcessSubNodes expands each of those.
    /// </summary>
    protected override void OnEditValueChanged()
    {
      // originalItems is created on first use and emptied on every rebuild, so it lists only the
      // components of the current value.
      this.collectionUpdated = false;
      if (this.originalItems == null)
      {
        this.originalItems = new ArrayList();
      }
      this.originalItems.Clear();
      this.listBox.Nodes.Clear();
      if (this.EditValue != null)
      {
        TreeNode node, parentNode = null;
        ListItem item;
        ADXIEMainMenu bar = null;
        ADXIEMainMenuItem menuItem = null;
        try
        {
          // Paired with EndUpdate in the finally block, so the tree repaints even if building it
          // throws.
          this.listBox.BeginUpdate();
          if (this.Context.Instance is ADXIEMainMenu)
          {
            this.Text = "ADXIEMainMenu Items Collection";
          }
          this.propertyBrowser.Site = new PropertyGridSite(this.Context, this.propertyBrowser);
          parentNode = new TreeNode();
          // The root node wraps the main menu itself and is not added to originalItems, so only
          // changes to loaded menu items set dirty in ComponentChanged.
          bar = this.Context.Instance as ADXIEMainMenu;
          item = new ListItem(bar);
          parentNode.Tag = item;
          parentNode.ImageIndex = this.SetImage(bar);
          parentNode.SelectedImageIndex = parentNode.ImageIndex;
          parentNode.Text = bar.Site.Name;
          this.listBox.Nodes.Add(parentNode);
          foreach (object obj in this.Items)
          {
            // Every entry of Items is handled as an ADXIEMainMenuItem; the text rules are the same
            // as in ProcessSubNodes.
            menuItem = obj as ADXIEMainMenuItem;
            node = new TreeNode();
            item = new ListItem(menuItem);
            node.Tag = item;
            node.ImageIndex = this.SetImage(menuItem);
            node.SelectedImageIndex = node.ImageIndex;
            if (menuItem.Caption != string.Empty)
            {
              node.Text = menuItem.Caption.Replace("&", string.Empty);
            }
            else
            {
              node.Text = menuItem.Site.Name;
            }
            parentNode.Nodes.Add(node);
            this.originalItems.Add(menuItem);
            if (menuItem.Items.Count > 0)
            {
              this.ProcessSubNodes(node, menuItem.Items);
            }
          }
        }
        finally
        {
          this.listBox.EndUpdate();
        }
        // Selecting the root before UpdateEnabled leaves only the add-main-menu-item command
        // available at first.
        this.listBox.SelectedNode = parentNode;
        this.listBox.ExpandAll();
        this.UpdateEnabled();
      }
      // Runs even when EditValue is null, after the tree has been cleared.
      this.AdjustListBoxItemHeight();
    }

    /// <summary>
    /// Maps a component to its imageList1 index: 0 main menu item, 1 menu item, 2 popup, 3
    /// separator, 4 main menu, and -1 for anything else. The first matching test wins.
    /// </summary>
    private int SetImage(object control)
    {
      if (control is ADXIEMainMenuItem)
      {
        return 0;
      }
      if (control is ADXIEMenuItem)
      {
        return 1;
      }
      if (control is ADXIEPopupMenuItem)
      {
        return 2;
      }
      if (control is ADXIESeparatorMenuItem)
      {
        return 3;
      }
      if (control is ADXIEMainMenu)
      {
        return 4;
      }
      return -1;
    }

    /// <summary>
    /// Removal follows the delete button, which UpdateEnabled turns off for the root node, when
    /// nothing is selected and when the collection is not editable.
    /// </summary>
    protected override bool IsRemoveItemAllowed()
    {
      return this.deleteButton.Enabled;
    }

    /// <summary>
    /// Disables every toolbar button and context entry, then turns on only those allowed for the
    /// selected node's component type, each also gated by CollectionEditable. The numbers are
    /// positions in the parallel toolbar and context-menu lists.
    /// </summary>
    protected override void UpdateEnabled()
    {
      bool select = (this.listBox.SelectedNode != null) && this.CollectionEditable;
      this.propertyBrowser.Enabled = select;
      for (int i = 0; i < this.topToolBar.Buttons.Count; i++)
      {
        this.topToolBar.Buttons[i].Enabled = false;
      }
      for (int i = 0; i < this.contextMenu.MenuItems.Count; i++)
      {
        this.contextMenu.MenuItems[i].Enabled = false;
      }
      this.upButton.Enabled = false;
      this.downButton.Enabled = false;
      if (select)
      {
        // Move up needs a previous sibling and move down a next sibling, and the root has neither.
        // upButton and downButton belong to the base form; the toolbar's own move buttons stay
        // hidden and disabled, while context entries 8 and 9 follow the same rule.
        if (this.listBox.SelectedNode.PrevNode != null)
        {
          this.upButton.Enabled = true;
          this.contextMenu.MenuItems[8].Enabled = true;
        }
        if (this.listBox.SelectedNode.NextNode != null)
        {
          this.downButton.Enabled = true;
          this.contextMenu.MenuItems[9].Enabled = true;
        }
        object item;
        item = ((ListItem)this.listBox.SelectedNode.Tag).Value;
        if (item is ADXIEMainMenu)
        {
          // The root only accepts new main menu items (button 0) and cannot be deleted.
          topToolBar.Buttons[0].Enabled = this.CollectionEditable;
          this.contextMenu.MenuItems[0].Enabled = this.CollectionEditable;
        }
        else if (item is ADXIEMainMenuItem)
        {
          // Main menu items and popups can receive menu items, separators and popups (2, 3, 4) and
          // can be deleted (6).
          this.topToolBar.Buttons[2].Enabled = this.CollectionEditable;
          this.topToolBar.Buttons[3].Enabled = this.CollectionEditable;
          this.topToolBar.Buttons[4].Enabled = this.CollectionEditable;
          this.contextMenu.MenuItems[2].Enabled = this.CollectionEditable;
          this.contextMenu.MenuItems[3].Enabled = this.CollectionEditable;
          this.contextMenu.MenuItems[4].Enabled = this.CollectionEditable;
          this.topToolBar.Buttons[6].Enabled = this.CollectionEditable;
          this.contextMenu.MenuItems[6].Enabled = this.CollectionEditable;
        }
        else if ((item is ADXIEMenuItem) || (item is ADXIESeparatorMenuItem))
        {
          // Plain items and separators take no children, so delete is the only command offered.
          this.topToolBar.Buttons[6].Enabled = this.CollectionEditable;
          this.contextMenu.MenuItems[6].Enabled = this.CollectionEditable;
        }
        else if (item is ADXIEPopupMenuItem)
        {
          this.topToolBar.Buttons[2].Enabled = this.CollectionEditable;
          this.topToolBar.Buttons[3].Enabled = this.CollectionEditable;
          this.topToolBar.Buttons[4].Enabled = this.CollectionEditable;
          this.contextMenu.MenuItems[2].Enabled = this.CollectionEditable;
          this.contextMenu.MenuItems[3].Enabled = this.CollectionEditable;
          this.contextMenu.MenuItems[4].Enabled = this.CollectionEditable;
          this.topToolBar.Buttons[6].Enabled = this.CollectionEditable;
          this.contextMenu.MenuItems[6].Enabled = this.CollectionEditable;
        }
        else
        {
          // Any other item type can only be deleted.
          this.topToolBar.Buttons[6].Enabled = this.CollectionEditable;
          this.contextMenu.MenuItems[6].Enabled = this.CollectionEditable;
        }
      }
      base.UpdateEnabled();
    }

    /// <summary>
    /// The Tags set here drive dispatch in topToolBar_ButtonClick and menuItem_Click: a Type tag
    /// creates a component of that type, and a string tag names a command.
    /// </summary>
    private void OBDELIXTreeViewEditorForm_Load(object sender, System.EventArgs e)
    {
      this.listBox.ImageList = this.imageList1;
      this.listBox.ContextMenu = this.contextMenu;

      this.dropdownButton.Tag = typeof(ADXIEMainMenuItem);
      this.menuButton.Tag = typeof(ADXIEPopupMenuItem);
      this.itemButton.Tag = typeof(ADXIEMenuItem);
      this.menusepButton.Tag = typeof(ADXIESeparatorMenuItem);
      this.deleteButton.Tag = "remove";
      this.moveupButton.Tag = "up";
      this.movedownButton.Tag = "down";
    }

    private void menuItem_Click(object sender, System.EventArgs e)
    {
      MenuItem mi = (MenuItem)sender;
      // Looks up the toolbar button at the same position as the clicked entry and acts on its Tag;
      // for example, "Delete" at Index 6 maps to deleteButton with Tag "remove".
      ToolBarButton button = this.topToolBar.Buttons[mi.Index];

      if (button.Tag is string)
      {
        if (Globals.CompareOBDELIXStrings((string)button.Tag, "remove"))
        {
          this.RemoveButtonClick(button, EventArgs.Empty);
        }
        else if (Globals.CompareOBDELIXStrings((string)button.Tag, "up"))
        {
          // Up and down go through the overridden handlers below, passing the base form's buttons
          // as sender.
          this.UpButtonClick(this.upButton, EventArgs.Empty);
        }
        else if (Globals.CompareOBDELIXStrings((string)button.Tag, "down"))
        {
          this.DownButtonClick(this.downButton, EventArgs.Empty);
        }
      }
      else if (button.Tag is Type)
      {
        this.CreateAndAddInstance((Type)button.Tag);
      }
    }

    private void menuItem_DrawItem(object sender, DrawItemEventArgs e)
    {
      MenuItem mi = (MenuItem)sender;
      // Owner-draws the entry with MenuHelper, borrowing the image of the toolbar button at the
      // same position.
      MenuHelper helper = new MenuHelper(mi, e.Graphics, this.imageList1);

      bool isSelected = ((e.State & DrawItemState.Selected) > 0);

      helper.DrawBackground(e.Bounds, isSelected);

      // Separators get only their background and separator line, with no text or image.
      if (helper.IsSeperator())
      {
        helper.DrawSeperator(e.Bounds);
        return;
      }

      int imageIndex = -1;

      // An entry whose Index is past the button count keeps -1 as its image index.
      if (mi.Index < this.topToolBar.Buttons.Count)
      {
        ToolBarButton button = this.topToolBar.Buttons[mi.Index];
        imageIndex = button.ImageIndex;
      }

      helper.DrawMenu(e.Bounds, isSelected, imageIndex);
    }

    private void menuItem_MeasureItem(object sender, MeasureItemEventArgs e)
    {
      MenuItem mi = (MenuItem)sender;
      // Sizes come from MenuHelper with the same entry and image list used for drawing, so
      // measuring and drawing agree.
      MenuHelper helper = new MenuHelper(mi, e.Graphics, this.imageList1);

      e.ItemHeight = helper.CalcHeight();
      e.ItemWidth = helper.CalcWidth();
    }

    /// <summary>
    /// Asks for confirmation, removes the selected component and its node, then selects a
    /// neighbour.
    /// </summary>
    protected override void RemoveButtonClick(Object sender, EventArgs e)
    {
      TreeNode parentnode = null;
      TreeNode prevnode = null;
      TreeNode nextnode = null;
      if (this.listBox.SelectedNode != null)
      {
        object parentobj = null;
        ListItem itemtored = ((ListItem)this.listBox.SelectedNode.Tag);
        if (MessageBox.Show("Would you like to delete the '" + GetDisplayShortText(itemtored) + "' control?",
          "Add-in Express .NET", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
        {
          return;
        }
        this.dirty = true;
        // The parent, the previous sibling and the next visible node are read before removal,
        // because the selected node is gone afterwards. They decide the new selection in that
        // order of preference.
        parentnode = this.listBox.SelectedNode.Parent;
        if (parentnode != null)
        {
          parentobj = ((ListItem)parentnode.Tag).Value;
        }
        prevnode = this.listBox.SelectedNode.PrevNode;
        nextnode = this.listBox.SelectedNode.NextVisibleNode;
        try
        {
          this.listBox.BeginUpdate();
          // Components added directly under the root in this session (see CreateAndAddInstance)
          // are destroyed and dropped from createdItems without the CanRemoveInstance check.
          if (this.createdItems != null && this.createdItems.Contains(itemtored.Value))
          {
            this.DestroyInstance(itemtored.Value);
            this.createdItems.Remove(itemtored.Value);
            this.listBox.SelectedNode.Remove();
            this.listBox.SelectedNode = null;
          }
          else
          {
            try
            {
              // A refusal is raised as an exception, so the catch below shows it through
              // DisplayError and DestroyInstance is not called.
              if (!this.CanRemoveInstance(itemtored.Value))
              {
                throw new Exception("The collection editor can't remove the '" + GetDisplayText(itemtored) + "' item.");
              }
              this.DestroyInstance(itemtored.Value);
              // With the main menu as parent nothing more is done here. For a menu item parent,
              // its Items property is set through its property descriptor to a copy of its
              // collection, and the old collection is then cleared and disposed.
              if (parentobj is ADXIEMainMenu)
              {
              }
              else if (parentobj is ADXIEMainMenuItem)
              {
                ADXIEMenuItemCollection items = (parentobj as ADXIEMainMenuItem).Items;
                TypeDescriptor.GetProperties(parentobj)["Items"].SetValue(parentobj, items.Copy());
                ((IList)items).Clear();
                items.Dispose();
              }
              else if (parentobj is ADXIECustomMenuItem)
              {
                ADXIEMenuItemCollection items = (parentobj as ADXIECustomMenuItem).GetItems();
                TypeDescriptor.GetProperties(parentobj)["Items"].SetValue(parentobj, items.Copy());
                ((IList)items).Clear();
                items.Dispose();
              }
              this.listBox.SelectedNode.Remove();
              this.listBox.SelectedNode = null;
              // Items is rebuilt from the root's child nodes in tree order, so the base editor
              // gets the current top-level list.
              object[] items2 = new object[this.listBox.Nodes[0].Nodes.Count];
              for (int i = 0; i < items2.Length; i++)
              {
                items2[i] = (((ListItem)this.listBox.Nodes[0].Nodes[i].Tag).Value);
              }
              this.Items = items2;
            }
            catch (Exception ex)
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
      if (prevnode != null)
      {
        this.listBox.SelectedNode = prevnode;
      }
      else if (parentnode != null)
      {
        this.listBox.SelectedNode = parentnode;
      }
      else if (nextnode != null)
      {
        this.listBox.SelectedNode = nextnode;
      }
      base.RemoveButtonClick(sender, e);
    }

    /// <summary>
    /// Moves the selected node one place up by removing it and inserting a clone at the previous
    /// sibling's position, with the same move in the parent's component collection. For example,
    /// with A, B, C and C selected, B is at index 1, so C is removed and reinserted at 1, giving A,
    /// C, B in both the tree and the collection.
    /// </summary>
    protected override void UpButtonClick(Object sender, EventArgs e)
    {
      // Expects the selected node to have a parent; moving up requires a previous sibling, which
      // the root never has.
      TreeNode parent = this.listBox.SelectedNode.Parent;
      ListItem parentitem = (ListItem)parent.Tag;
      CollectionBase items = null;
      if (parentitem.Value is ADXIEMainMenu)
      {
        items = (parentitem.Value as ADXIEMainMenu).Items;
      }
      else if (parentitem.Value is ADXIEMainMenuItem)
      {
        items = (parentitem.Value as ADXIEMainMenuItem).Items;
      }
      else if (parentitem.Value is ADXIECustomMenuItem)
      {
        items = (parentitem.Value as ADXIECustomMenuItem).GetItems();
      }
      if (items != null && this.listBox.SelectedNode.PrevNode != null)
      {
        TreeNode node = this.listBox.SelectedNode.PrevNode;
        ListItem item = (ListItem)node.Tag;
        int index = ((IList)items).IndexOf(item.Value);
        // Nothing moves if the previous sibling's component is not in the collection.
        if (index > -1)
        {
          object val = null;
          this.dirty = true;
          // The expanded state is read before removal and reapplied to the clone with ExpandAll.
          bool expand = this.listBox.SelectedNode.IsExpanded;
          TreeNode draggedNode = this.listBox.SelectedNode.Clone() as TreeNode;
          ListItem draggedItem = ((ListItem)draggedNode.Tag);
          val = draggedItem.Value;
          this.listBox.SelectedNode.Remove();
          this.listBox.SelectedNode = null;
          if (items is ADXIEMainMenuItemCollection)
          {
            (items as ADXIEMainMenuItemCollection).Remove(val as ADXIEMainMenuItem);
          }
          else if (items is ADXIEMenuItemCollection)
          {
            (items as ADXIEMenuItemCollection).Remove(val as ADXIECustomMenuItem);
          }
          parent.Nodes.Insert(node.Index, draggedNode);
          ((IList)items).Insert(index, val);
          // A collection owned by a menu item is written back through the Items property as a
          // copy, as in RemoveButtonClick; the main menu's collection is changed in place.
          if (!(parentitem.Value is ADXIEMainMenu))
          {
            ADXIEMenuItemCollection attr;
            attr = items as ADXIEMenuItemCollection;
            TypeDescriptor.GetProperties(parentitem.Value)["Items"].SetValue(parentitem.Value, attr.Copy());
            ((IList)attr).Clear();
            attr.Dispose();
          }
          this.listBox.SelectedNode = draggedNode;
          if (expand)
          {
            this.listBox.SelectedNode.ExpandAll();
          }
        }
      }
      base.UpButtonClick(sender, e);
    }

    /// <summary>
    /// Moves the selected node down by taking its next sibling out and reinserting that sibling at
    /// the selected node's position. For example, with A, B, C and B selected, C is removed and
    /// inserted at index 1, giving A, C, B, and B stays selected.
    /// </summary>
    protected override void DownButtonClick(Object sender, EventArgs e)
    {
      TreeNode parent = this.listBox.SelectedNode.Parent;
      ListItem parentitem = (ListItem)parent.Tag;
      CollectionBase items = null;
      if (parentitem.Value is ADXIEMainMenu)
      {
        items = (parentitem.Value as ADXIEMainMenu).Items;
      }
      else if (parentitem.Value is ADXIEMainMenuItem)
      {
        items = (parentitem.Value as ADXIEMainMenuItem).Items;
      }
      else if (parentitem.Value is ADXIECustomMenuItem)
      {
        items = (parentitem.Value as ADXIECustomMenuItem).GetItems();
      }
      if (items != null && this.listBox.SelectedNode.NextNode != null)
      {
        TreeNode node = this.listBox.SelectedNode;
        ListItem item = (ListItem)node.Tag;
        int index = ((IList)items).IndexOf(item.Value);
        if (index > -1)
        {
          object val = null;
          this.dirty = true;
          // The expanded state kept is that of the sibling being moved, not of the selection.
          bool expand = this.listBox.SelectedNode.NextNode.IsExpanded;
          TreeNode draggedNode = this.listBox.SelectedNode.NextNode.Clone() as TreeNode;
          ListItem draggedItem = ((ListItem)draggedNode.Tag);
          val = draggedItem.Value;
          this.listBox.SelectedNode.NextNode.Remove();
          this.listBox.SelectedNode = null;
          if (items is ADXIEMainMenuItemCollection)
          {
            (items as ADXIEMainMenuItemCollection).Remove(val as ADXIEMainMenuItem);
          }
          else if (items is ADXIEMenuItemCollection)
          {
            (items as ADXIEMenuItemCollection).Remove(val as ADXIECustomMenuItem);
          }
          parent.Nodes.Insert(node.Index, draggedNode);
          ((IList)items).Insert(index, val);
          if (!(parentitem.Value is ADXIEMainMenu))
          {
            ADXIEMenuItemCollection attr;
            attr = items as ADXIEMenuItemCollection;
            TypeDescriptor.GetProperties(parentitem.Value)["Items"].SetValue(parentitem.Value, attr.Copy());
            ((IList)attr).Clear();
            attr.Dispose();
          }
          this.listBox.SelectedNode = node;
          if (expand)
          {
            draggedNode.ExpandAll();
          }
        }
      }
      base.DownButtonClick(sender, e);
    }

    /// <summary>
    /// Marks the editor dirty when the changed component was among the items loaded by
    /// OnEditValueChanged, then refreshes the selected node's text after a caption or name change.
    /// </summary>
    protected override void ComponentChanged(ComponentChangedEventArgs e)
    {
      if (!this.dirty)
      {
        foreach (object item in this.originalItems)
        {
          if (item == e.Component)
          {
            this.dirty = true;
            break;
          }
        }
      }
      if (e.Member != null)
      {
        if (e.Component is ADXIEMainMenuItem)
        {
          // Expects the changed component to be the selected one, because the new text is read
          // from the selected node's component rather than from e.Component.
          if (Globals.CompareOBDELIXStrings(e.Member.Name, "Caption") || Globals.CompareOBDELIXStrings(e.Member.Name, "Name") || Globals.CompareOBDELIXStrings(e.Member.Name, "BuiltInMenu"))
          {
            if (this.listBox.SelectedNode != null)
            {
              ADXIEMainMenuItem item = ((ListItem)this.listBox.SelectedNode.Tag).Value as ADXIEMainMenuItem;
              if (item.Caption != string.Empty)
              {
                this.listBox.SelectedNode.Text = item.Caption.Replace("&", string.Empty);
              }
              else
              {
                this.listBox.SelectedNode.Text = item.Site.Name;
              }
            }
          }
        }
        else if (e.Component is ADXIECustomMenuItem)
        {
          if (Globals.CompareOBDELIXStrings(e.Member.Name, "Caption") || Globals.CompareOBDELIXStrings(e.Member.Name, "Name"))
          {
            if (this.listBox.SelectedNode != null)
            {
              ADXIECustomMenuItem item = ((ListItem)this.listBox.SelectedNode.Tag).Value as ADXIECustomMenuItem;
              // Separators always show their site name, whatever their caption.
              if (item is ADXIESeparatorMenuItem) 
              {
                this.listBox.SelectedNode.Text = item.Site.Name;
                return;
              }
              if (item.GetCaption() != string.Empty)
              {
                this.listBox.SelectedNode.Text = item.GetCaption().Replace("&", string.Empty);
              }
              else
              {
                this.listBox.SelectedNode.Text = item.Site.Name;
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// Builds a node for a newly created component and appends it to nodes. Unlike the load path,
    /// this uses the caption with its ampersands kept.
    /// </summary>
    private TreeNode AddInstance(TreeNodeCollection nodes, IComponent control)
    {
      ListItem item = new ListItem(control);

      TreeNode node = new TreeNode();
      node.Tag = item;
      node.ImageIndex = this.SetImage(control);
      node.SelectedImageIndex = node.ImageIndex;
      if (control is ADXIEMainMenuItem)
      {
        string s = (control as ADXIEMainMenuItem).Caption;
        if (s != string.Empty)
        {
          node.Text = s;
        }
        else
        {
          node.Text = control.Site.Name;
        }
      }
      else if (control is ADXIECustomMenuItem)
      {
        string s = (control as ADXIECustomMenuItem).GetCaption();
        if (s != string.Empty)
        {
          node.Text = s;
        }
        else
        {
          node.Text = control.Site.Name;
        }
      }
      nodes.Add(node);

      return node;
    }

    /// <summary>
    /// Creates a component of the given type and adds it as the last child of the selected item, in
    /// both its collection and the tree. Nothing happens when no node is selected, and any
    /// exception is shown through DisplayError.
    /// </summary>
    private void CreateAndAddInstance(Type type)
    {
      TreeNode parent = null;
      TreeNode TNode = null;
      object obj = null;
      object parentItem = null;
      object selItem = null;
      try
      {
        if (this.listBox.SelectedNode != null)
        {
          parent = this.listBox.SelectedNode.Parent;
          if (parent != null)
          {
            parentItem = ((ListItem)parent.Tag).Value;
          }
          selItem = ((ListItem)this.listBox.SelectedNode.Tag).Value;
        }
        if (selItem != null)
        {
          obj = this.CreateInstance(type);
          if (obj != null)
          {
            this.dirty = true;
            if (this.createdItems == null)
            {
              this.createdItems = new ArrayList();
            }

            CollectionBase items = null;
            if (selItem is ADXIEMainMenu)
            {
              items = (selItem as ADXIEMainMenu).Items;
            }
            else if (selItem is ADXIEMainMenuItem)
            {
              items = (selItem as ADXIEMainMenuItem).Items;
            }
            else if (selItem is ADXIECustomMenuItem)
            {
              items = (selItem as ADXIECustomMenuItem).GetItems();
            }
            if (items != null)
            {
              if (items is ADXIEMainMenuItemCollection)
              {
                ADXIEMainMenuItemCollection items2; 
                items2 = items as ADXIEMainMenuItemCollection;
                items2.Add(obj as ADXIEMainMenuItem);
                // When the selected item is not the root, its Items property is set to a copy of
                // the enlarged collection, and the old collection is cleared and disposed; the
                // root's collection keeps the new item in place.
                if (parentItem != null)
                {
                  TypeDescriptor.GetProperties(selItem)["Items"].SetValue(selItem, items2.Copy());
                  ((IList)items2).Clear();
                  items2.Dispose();
                }
              }
              else if (items is ADXIEMenuItemCollection)
              { 
                ADXIEMenuItemCollection items2; 
                items2 = items as ADXIEMenuItemCollection;
                items2.Add(obj as ADXIECustomMenuItem);
                if (parentItem != null)
                {
                  TypeDescriptor.GetProperties(selItem)["Items"].SetValue(selItem, items2.Copy());
                  ((IList)items2).Clear();
                  items2.Dispose();
                }
              }
              try
              {
                this.listBox.BeginUpdate();
                TNode = this.AddInstance(this.listBox.SelectedNode.Nodes, obj as IComponent);
                // Only items added directly under the edited main menu are recorded in
                // createdItems, which lets RemoveButtonClick destroy them without the usual
                // checks.
                if (this.Context.Instance.Equals(selItem))
                {
                  this.createdItems.Add(obj);
                }
              }
              finally
              {
                this.listBox.EndUpdate();
              }
            }
            // The selection stays on the node that was selected, which is now the parent, and is
            // expanded so the new child shows.
            TNode.Parent.Expand();
            this.listBox.SelectedNode = TNode.Parent;
            this.listBox.Invalidate();
            // Items is rebuilt from the root's children, as after a removal.
            object[] items3 = new object[this.listBox.Nodes[0].Nodes.Count];
            for (int i = 0; i < items3.Length; i++)
            {
              items3[i] = (((ListItem)this.listBox.Nodes[0].Nodes[i].Tag).Value);
            }
            this.Items = items3;
            this.UpdateEnabled();
          }
        }
      }
      catch (Exception ex)
      {
        this.DisplayError(ex);
      }
    }

    /// <summary>
    /// Gives the base form the image list used by the tree.
    /// </summary>
    protected override ImageList GetImages()
    {
      return this.imageList1;
    }

    /// <summary>
    /// Sets a Move effect only for drops the nested structure can hold; otherwise e.Effect is left
    /// as it was. The root can never be dragged. A main menu item can go onto the root, or onto a
    /// main menu item that has a parent but a null Items collection. An ADXIECustomMenuItem can go
    /// onto any item whose item collection is not null, or onto a custom item without one when that
    /// item has a parent.
    /// </summary>
    protected override void DragOverCondition(TreeNode dropNode, DragEventArgs e)
    {
      object dragItemValue = ((ListItem)this.dragNode.Tag).Value;
      if (!(dragItemValue is ADXIEMainMenu))
      {
        object dropItemValue = ((ListItem)dropNode.Tag).Value;
        object dropItemParentValue = null;
        if (dropNode.Parent != null)
        {
          dropItemParentValue = ((ListItem)dropNode.Parent.Tag).Value;
        }
        CollectionBase items = null;
        if (dropItemValue is ADXIEMainMenu)
        {
          items = (dropItemValue as ADXIEMainMenu).Items;
          if (dragItemValue is ADXIEMainMenuItem)
          {
            e.Effect = DragDropEffects.Move;
          }
        }
        else if (dropItemValue is ADXIEMainMenuItem)
        {
          items = (dropItemValue as ADXIEMainMenuItem).Items;
          if (items != null)
          {
            if (dragItemValue is ADXIECustomMenuItem)
            {
              e.Effect = DragDropEffects.Move;
            }
          }
          else if (dropItemParentValue != null)
          {
            if (dragItemValue is ADXIEMainMenuItem)
            {
              e.Effect = DragDropEffects.Move;
            }
          }
        }
        else if (dropItemValue is ADXIECustomMenuItem)
        {
          items = (dropItemValue as ADXIECustomMenuItem).GetItems();
          if (items != null)
          {
            if (dragItemValue is ADXIECustomMenuItem)
            {
              e.Effect = DragDropEffects.Move;
            }
          }
          else if (dropItemParentValue != null)
          {
            if (dragItemValue is ADXIECustomMenuItem)
            {
              e.Effect = DragDropEffects.Move;
            }
          }
        }
      }
    }

    /// <summary>
    /// Detaches the dragged node and component from their old parent, then attaches them to the
    /// drop target. They are appended under the root, a main menu item or a custom item that is a
    /// parent; otherwise they are inserted just before the drop node in the drop node's parent. For
    /// example, dropping onto Z among X, Y, Z uses Z's index 2, giving X, Y, item, Z.
    /// </summary>
    protected override void DragDropCondition(TreeNode dropNode, DragEventArgs e)
    {
      this.dirty = true;

      object dragItemValue = ((ListItem)this.dragNode.Tag).Value;

      // Expects the dragged node to have a parent, which holds because DragOverCondition never
      // lets the root move.
      TreeNode dragItemParentNode = this.dragNode.Parent;
      object dragItemParentValue = ((ListItem)dragItemParentNode.Tag).Value;
      if (dragItemParentValue is ADXIEMainMenu)
      {
        ADXIEMainMenuItemCollection items = (dragItemParentValue as ADXIEMainMenu).Items;
        dragItemParentNode.Nodes.Remove(this.dragNode);
        items.Remove(dragItemValue as ADXIEMainMenuItem);
      }
      else if (dragItemParentValue is ADXIEMainMenuItem)
      {
        ADXIEMenuItemCollection items = (dragItemParentValue as ADXIEMainMenuItem).Items;
        dragItemParentNode.Nodes.Remove(this.dragNode);
        items.Remove(dragItemValue as ADXIECustomMenuItem);
      }
      else if (dragItemParentValue is ADXIECustomMenuItem)
      {
        ADXIEMenuItemCollection items = (dragItemParentValue as ADXIECustomMenuItem).GetItems();
        dragItemParentNode.Nodes.Remove(this.dragNode);
        items.Remove(dragItemValue as ADXIECustomMenuItem);
      }

      object dropValue = ((ListItem)dropNode.Tag).Value;

      if (dropValue is ADXIEMainMenu)
      {
        ADXIEMainMenuItemCollection items = (dropValue as ADXIEMainMenu).Items;
        dropNode.Nodes.Add(this.dragNode);
        items.Add(dragItemValue as ADXIEMainMenuItem);
      }
      else if (dropValue is ADXIEMainMenuItem)
      {
        ADXIEMainMenuItem property = dropValue as ADXIEMainMenuItem;
        ADXIEMenuItemCollection items = property.Items;
        dropNode.Nodes.Add(this.dragNode);
        items.Add(dragItemValue as ADXIECustomMenuItem);
        TypeDescriptor.GetProperties(dropValue)["Items"].SetValue(dropValue, items.Copy());
        ((IList)items).Clear();
        items.Dispose();
      }
      else if (dropValue is ADXIECustomMenuItem)
      {
        ADXIECustomMenuItem property = dropValue as ADXIECustomMenuItem;
        if (property.IsParent)
        {
          ADXIEMenuItemCollection items = property.GetItems();
          dropNode.Nodes.Add(this.dragNode);
          items.Add(dragItemValue as ADXIECustomMenuItem);
          TypeDescriptor.GetProperties(dropValue)["Items"].SetValue(dropValue, items.Copy());
          ((IList)items).Clear();
          items.Dispose();
        }
        else
        {
          TreeNode dropParentNode = dropNode.Parent;
          object dropParentValue = ((ListItem)dropParentNode.Tag).Value;
          if (dropParentValue is ADXIEMainMenuItem)
          {
            ADXIEMenuItemCollection items = (dropParentValue as ADXIEMainMenuItem).Items;
            // IndexOf runs after the dragged item has been removed, so when it came from the same
            // parent the index already accounts for its absence.
            int dropIndex = items.IndexOf(dropValue as ADXIECustomMenuItem);
            if (dropIndex > -1)
            {
              dropParentNode.Nodes.Insert(dropNode.Index, this.dragNode);
              ((IList)items).Insert(dropIndex, dragItemValue);
              TypeDescriptor.GetProperties(dropParentValue)["Items"].SetValue(dropParentValue, items.Copy());
              ((IList)items).Clear();
              items.Dispose();
            }
          }
          else if (dropParentValue is ADXIECustomMenuItem)
          {
            ADXIEMenuItemCollection items = (dropParentValue as ADXIECustomMenuItem).GetItems();
            int dropIndex = items.IndexOf(dropValue as ADXIECustomMenuItem);
            if (dropIndex > -1)
            {
              dropParentNode.Nodes.Insert(dropNode.Index, this.dragNode);
              ((IList)items).Insert(dropIndex, dragItemValue);
              TypeDescriptor.GetProperties(dropParentValue)["Items"].SetValue(dropParentValue, items.Copy());
              ((IList)items).Clear();
              items.Dispose();
            }
          }
        }
      }
    }

    /// <summary>
    /// Toolbar clicks dispatch on the button Tag set in the Load handler: "remove" deletes, and a
    /// Type creates a component of that type.
    /// </summary>
    private void topToolBar_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
    {
      if (e.Button.Tag is string)
      {
        if (Globals.CompareOBDELIXStrings((string)e.Button.Tag, "remove"))
        {
          this.RemoveButtonClick(e.Button, EventArgs.Empty);
        }
        else if (Globals.CompareOBDELIXStrings((string)e.Button.Tag, "style"))
        {
          // For example, currentStyle 3 becomes 4 and wraps to 1, so styleContextMenu entry 0 is
          // passed to styleMenu_Click.
          this.currentStyle++;
          if (this.currentStyle > 3)
          {
            this.currentStyle = 1;
          }
          this.styleMenu_Click(this.styleContextMenu.MenuItems[this.currentStyle - 1], EventArgs.Empty);
        }
      }
      else if (e.Button.Tag is Type)
      {
        this.CreateAndAddInstance(e.Button.Tag as Type);
      }
    }

    private void styleMenu_Click(object sender, System.EventArgs e)
    {
      
    }
  }
  #endregion
}
