namespace ObroVik.IE
{
	using System;
	using System.Collections;
	using System.ComponentModel;
	using System.ComponentModel.Design;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Windows.Forms.Design;
	using Microsoft.Win32;

	/// <summary>
	/// Collection editor whose form shows the edited component, its collection and the items' own
	/// item lists as one tree, with a property grid for the selected node. The designer opens it
	/// from the [Editor] of the collection property; the subclasses name the form.
	/// </summary>
	internal abstract class ADXIECustomTreeViewCollectionEditor : CollectionEditor
	{
		/// <summary>
		/// The context of the edit in progress: the designer's services come from it.
		/// </summary>
		private ITypeDescriptorContext editContext;

		protected ADXIECustomTreeViewCollectionEditor(Type type) : base(type)
		{
		}

		/// <summary>
		/// The form that edits the collection.
		/// </summary>
		protected abstract ADXIECustomCollectionForm CreateTreeViewForm();

		/// <summary>
		/// Shows the form through the designer's editor service inside one designer transaction,
		/// committed on OK and cancelled otherwise. The tree's root is the edited component, so
		/// without one the value comes back unchanged.
		/// </summary>
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			if (context == null || context.Instance == null || provider == null)
				return value;
			IWindowsFormsEditorService edSvc = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
			if (edSvc == null)
				return value;
			this.editContext = context;
			IDesignerHost host = context.GetService(typeof(IDesignerHost)) as IDesignerHost;
			DesignerTransaction trans = null;
			bool ok = false;
			try
			{
				if (host != null)
					trans = host.CreateTransaction("Edit " + (context.PropertyDescriptor != null ? context.PropertyDescriptor.Name : this.CollectionType.Name));
				using (ADXIECustomCollectionForm form = this.CreateTreeViewForm())
				{
					form.Context = context;
					form.EditValue = value;
					ok = edSvc.ShowDialog(form) == DialogResult.OK;
					if (ok)
						value = form.EditValue;
				}
			}
			finally
			{
				if (trans != null)
				{
					if (ok)
						trans.Commit();
					else
						trans.Cancel();
				}
				this.editContext = null;
			}
			return value;
		}

		/// <summary>
		/// A component is created by the designer host, which sites it in the design container
		/// under a new name, and its designer then gives it its defaults.
		/// </summary>
		protected override object CreateInstance(Type itemType)
		{
			IDesignerHost host = this.GetEditService(typeof(IDesignerHost)) as IDesignerHost;
			if (host != null && typeof(IComponent).IsAssignableFrom(itemType))
			{
				IComponent component = host.CreateComponent(itemType);
				IComponentInitializer initializer = host.GetDesigner(component) as IComponentInitializer;
				if (initializer != null)
					initializer.InitializeNewComponent(null);
				return component;
			}
			return base.CreateInstance(itemType);
		}

		/// <summary>
		/// A sited component leaves the design container through the designer host.
		/// </summary>
		protected override void DestroyInstance(object instance)
		{
			IDesignerHost host = this.GetEditService(typeof(IDesignerHost)) as IDesignerHost;
			if (host != null && instance is IComponent)
				host.DestroyComponent((IComponent)instance);
			else
				base.DestroyInstance(instance);
		}

		private object GetEditService(Type serviceType)
		{
			return this.editContext != null ? this.editContext.GetService(serviceType) : null;
		}

		/// <summary>
		/// The editor's form: the tree of the edited component (topPanel holds the form's own
		/// toolbar), the property grid of the selected node, up, down and remove beside the tree,
		/// OK and Cancel below. The subclasses fill the tree and handle adding, removing, moving
		/// and dropping; this form keeps the edit value, the designer services and the settings.
		/// </summary>
		internal class ADXIECustomCollectionForm : Form
		{
			private const string SettingsKey = @"Software\ObroVik\ObroVik.IE\";

			private readonly ADXIECustomTreeViewCollectionEditor editor;
			private ITypeDescriptorContext context;
			private object editValue;
			private IComponentChangeService changeService;

			protected TreeView listBox;
			protected PropertyGrid propertyBrowser;
			protected Panel topPanel;
			protected TableLayoutPanel overArchingTableLayoutPanel;
			protected Label membersLabel;
			protected Label propertiesLabel;
			protected Button upButton;
			protected Button downButton;
			protected Button addButton;
			protected Button addDownButton;
			protected Button removeButton;
			protected Button okButton;
			protected Button cancelButton;
			protected Button helpButton;
			protected GroupBox groupBox1;
			/// <summary>
			/// The gap between the top of the client area, or of topPanel's bottom edge, and the
			/// layout table.
			/// </summary>
			protected int originalTableShift = 4;
			/// <summary>
			/// True once the user has changed something in this session.
			/// </summary>
			protected bool dirty;
			/// <summary>
			/// True once the collection has been written back through Items.
			/// </summary>
			protected bool collectionUpdated;
			protected ArrayList createdItems;
			protected ArrayList originalItems;
			/// <summary>
			/// The node being dragged.
			/// </summary>
			protected TreeNode dragNode;

			public ADXIECustomCollectionForm()
			{
				this.InitializeComponent();
			}

			public ADXIECustomCollectionForm(ADXIECustomTreeViewCollectionEditor editor) : this()
			{
				this.editor = editor;
			}

			private void InitializeComponent()
			{
				this.listBox = new TreeView();
				this.propertyBrowser = new PropertyGrid();
				this.topPanel = new Panel();
				this.overArchingTableLayoutPanel = new TableLayoutPanel();
				this.membersLabel = new Label();
				this.propertiesLabel = new Label();
				this.upButton = new Button();
				this.downButton = new Button();
				this.addButton = new Button();
				this.addDownButton = new Button();
				this.removeButton = new Button();
				this.okButton = new Button();
				this.cancelButton = new Button();
				this.helpButton = new Button();
				this.groupBox1 = new GroupBox();
				FlowLayoutPanel sideButtons = new FlowLayoutPanel();
				FlowLayoutPanel okCancel = new FlowLayoutPanel();
				this.topPanel.SuspendLayout();
				this.overArchingTableLayoutPanel.SuspendLayout();
				this.SuspendLayout();

				this.topPanel.Dock = DockStyle.Top;
				this.topPanel.Height = 28;
				this.topPanel.Visible = false;

				this.membersLabel.AutoSize = true;
				this.membersLabel.Text = "&Members:";
				this.propertiesLabel.AutoSize = true;
				this.propertiesLabel.Text = "&Properties:";

				this.listBox.Dock = DockStyle.Fill;
				this.listBox.HideSelection = false;
				this.listBox.AllowDrop = true;
				this.listBox.AfterSelect += new TreeViewEventHandler(this.listBox_AfterSelect);
				this.listBox.ItemDrag += new ItemDragEventHandler(this.listBox_ItemDrag);
				this.listBox.DragOver += new DragEventHandler(this.listBox_DragOver);
				this.listBox.DragDrop += new DragEventHandler(this.listBox_DragDrop);

				this.propertyBrowser.Dock = DockStyle.Fill;
				this.propertyBrowser.HelpVisible = true;

				this.upButton.Text = "Up";
				this.upButton.Click += new EventHandler(this.upButton_Click);
				this.downButton.Text = "Down";
				this.downButton.Click += new EventHandler(this.downButton_Click);
				this.removeButton.Text = "&Remove";
				this.removeButton.Click += new EventHandler(this.removeButton_Click);
				// The form's toolbar adds items of the type chosen; these two stay hidden.
				this.addButton.Text = "&Add";
				this.addButton.Visible = false;
				this.addDownButton.Text = "";
				this.addDownButton.Visible = false;
				sideButtons.FlowDirection = FlowDirection.TopDown;
				sideButtons.AutoSize = true;
				sideButtons.Controls.AddRange(new Control[] { this.upButton, this.downButton, this.removeButton, this.addButton, this.addDownButton });

				this.groupBox1.Dock = DockStyle.Fill;
				this.groupBox1.Height = 2;

				this.okButton.Text = "OK";
				this.okButton.DialogResult = DialogResult.OK;
				this.okButton.Click += new EventHandler(this.okButton_Click);
				this.cancelButton.Text = "Cancel";
				this.cancelButton.DialogResult = DialogResult.Cancel;
				this.helpButton.Text = "&Help";
				this.helpButton.Visible = false;
				okCancel.FlowDirection = FlowDirection.RightToLeft;
				okCancel.Dock = DockStyle.Fill;
				okCancel.AutoSize = true;
				okCancel.Controls.AddRange(new Control[] { this.helpButton, this.cancelButton, this.okButton });

				this.overArchingTableLayoutPanel.ColumnCount = 3;
				this.overArchingTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 45F));
				this.overArchingTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
				this.overArchingTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 55F));
				this.overArchingTableLayoutPanel.RowCount = 4;
				this.overArchingTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.AutoSize));
				this.overArchingTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
				this.overArchingTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 8F));
				this.overArchingTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.AutoSize));
				this.overArchingTableLayoutPanel.Controls.Add(this.membersLabel, 0, 0);
				this.overArchingTableLayoutPanel.Controls.Add(this.propertiesLabel, 2, 0);
				this.overArchingTableLayoutPanel.Controls.Add(this.listBox, 0, 1);
				this.overArchingTableLayoutPanel.Controls.Add(sideButtons, 1, 1);
				this.overArchingTableLayoutPanel.Controls.Add(this.propertyBrowser, 2, 1);
				this.overArchingTableLayoutPanel.Controls.Add(this.groupBox1, 0, 2);
				this.overArchingTableLayoutPanel.SetColumnSpan(this.groupBox1, 3);
				this.overArchingTableLayoutPanel.Controls.Add(okCancel, 0, 3);
				this.overArchingTableLayoutPanel.SetColumnSpan(okCancel, 3);
				this.overArchingTableLayoutPanel.Location = new Point(4, this.originalTableShift);
				this.overArchingTableLayoutPanel.Size = new Size(657, 460 - this.originalTableShift - 4);
				this.overArchingTableLayoutPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;

				this.AcceptButton = this.okButton;
				this.CancelButton = this.cancelButton;
				this.ClientSize = new Size(665, 460);
				this.Controls.Add(this.overArchingTableLayoutPanel);
				this.Controls.Add(this.topPanel);
				this.MinimizeBox = false;
				this.MaximizeBox = false;
				this.ShowInTaskbar = false;
				this.StartPosition = FormStartPosition.CenterParent;
				this.Text = "Collection Editor";
				this.topPanel.ResumeLayout(false);
				this.overArchingTableLayoutPanel.ResumeLayout(false);
				this.overArchingTableLayoutPanel.PerformLayout();
				this.ResumeLayout(false);
			}

			#region What the editor and the subclasses use

			/// <summary>
			/// The context of the edit: the edited component is its Instance.
			/// </summary>
			protected internal ITypeDescriptorContext Context
			{
				get { return this.context; }
				set { this.context = value; }
			}

			/// <summary>
			/// The collection edited. Setting it rebuilds the form through OnEditValueChanged.
			/// </summary>
			protected internal object EditValue
			{
				get { return this.editValue; }
				set
				{
					this.editValue = value;
					this.OnEditValueChanged();
				}
			}

			/// <summary>
			/// The items of the edited collection. Setting them writes them back to the collection
			/// and tells the designer that the property changed.
			/// </summary>
			protected object[] Items
			{
				get { return this.editor.GetItems(this.editValue); }
				set
				{
					bool canChange = false;
					try
					{
						canChange = this.context.OnComponentChanging();
					}
					catch (Exception ex)
					{
						this.DisplayError(ex);
					}
					if (canChange)
					{
						object newValue = this.editor.SetItems(this.editValue, value);
						this.collectionUpdated = true;
						if (newValue != this.editValue)
							this.EditValue = newValue;
						this.context.OnComponentChanged();
					}
				}
			}

			/// <summary>
			/// True if items can be added and removed: the collection is a list that is not read-only.
			/// </summary>
			protected bool CollectionEditable
			{
				get
				{
					IList list = this.editValue as IList;
					return list != null && !list.IsReadOnly;
				}
			}

			protected object CreateInstance(Type itemType)
			{
				return this.editor.CreateInstance(itemType);
			}

			protected void DestroyInstance(object instance)
			{
				this.editor.DestroyInstance(instance);
			}

			protected bool CanRemoveInstance(object value)
			{
				return this.editor.CanRemoveInstance(value);
			}

			/// <summary>
			/// Shows the error through the designer's UI service, or in a message box.
			/// </summary>
			protected void DisplayError(Exception e)
			{
				IUIService uiService = this.context != null ? this.context.GetService(typeof(IUIService)) as IUIService : null;
				if (uiService != null)
					uiService.ShowError(e);
				else
				{
					string message = e.Message;
					if (message == null || message.Length == 0)
						message = e.ToString();
					MessageBox.Show(this, message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}
			}

			/// <summary>
			/// The item as the collection editor names it.
			/// </summary>
			protected string GetDisplayText(ListItem item)
			{
				return this.editor.GetDisplayText(item.Value);
			}

			/// <summary>
			/// The item's component name, or its display text when it is not sited.
			/// </summary>
			protected string GetDisplayShortText(ListItem item)
			{
				IComponent component = item.Value as IComponent;
				if (component != null && component.Site != null && component.Site.Name != null)
					return component.Site.Name;
				return this.GetDisplayText(item);
			}

			/// <summary>
			/// Makes the rows as high as the text or the node images, whichever is higher.
			/// </summary>
			protected void AdjustListBoxItemHeight()
			{
				ImageList images = this.GetImages();
				int height = this.listBox.Font.Height;
				if (images != null && images.ImageSize.Height > height)
					height = images.ImageSize.Height;
				this.listBox.ItemHeight = height + 2;
			}

			/// <summary>
			/// Gives the form the size it had when it was last closed.
			/// </summary>
			protected void RestoreSize()
			{
				using (RegistryKey key = Registry.CurrentUser.OpenSubKey(SettingsKey + this.DesignerID()))
				{
					if (key == null)
						return;
					object width = key.GetValue("Width");
					object height = key.GetValue("Height");
					if (width is int && height is int)
						this.Size = new Size((int)width, (int)height);
				}
			}

			private void SaveSettings()
			{
				using (RegistryKey key = Registry.CurrentUser.CreateSubKey(SettingsKey + this.DesignerID()))
				{
					key.SetValue("Width", this.Width, RegistryValueKind.DWord);
					key.SetValue("Height", this.Height, RegistryValueKind.DWord);
				}
			}

			#endregion

			#region What the subclasses override

			/// <summary>
			/// Prepares what the form shows beside the tree when it opens.
			/// </summary>
			internal virtual void CreateDesigner()
			{
			}

			internal virtual void DestroyDesigner()
			{
			}

			/// <summary>
			/// The name the form's settings are kept under.
			/// </summary>
			internal virtual string DesignerID()
			{
				return this.GetType().Name;
			}

			protected virtual void OnEditValueChanged()
			{
			}

			protected virtual void RestoreSettings()
			{
				this.RestoreSize();
			}

			protected virtual bool IsRemoveItemAllowed()
			{
				return this.listBox.SelectedNode != null && this.CollectionEditable;
			}

			protected virtual void UpdateEnabled()
			{
				this.removeButton.Enabled = this.IsRemoveItemAllowed();
			}

			protected virtual void RemoveButtonClick(object sender, EventArgs e)
			{
				this.UpdateEnabled();
			}

			protected virtual void UpButtonClick(object sender, EventArgs e)
			{
				this.UpdateEnabled();
			}

			protected virtual void DownButtonClick(object sender, EventArgs e)
			{
				this.UpdateEnabled();
			}

			/// <summary>
			/// A component of the design container changed while the form was open.
			/// </summary>
			protected virtual void ComponentChanged(ComponentChangedEventArgs e)
			{
			}

			protected virtual ImageList GetImages()
			{
				return this.listBox.ImageList;
			}

			/// <summary>
			/// Sets e.Effect when dragNode may be dropped on dropNode.
			/// </summary>
			protected virtual void DragOverCondition(TreeNode dropNode, DragEventArgs e)
			{
			}

			/// <summary>
			/// Moves dragNode, and its item, to dropNode.
			/// </summary>
			protected virtual void DragDropCondition(TreeNode dropNode, DragEventArgs e)
			{
			}

			#endregion

			#region Event handlers

			protected override void OnLoad(EventArgs e)
			{
				base.OnLoad(e);
				this.CreateDesigner();
				this.RestoreSettings();
				this.AdjustListBoxItemHeight();
				this.changeService = this.context != null ? this.context.GetService(typeof(IComponentChangeService)) as IComponentChangeService : null;
				if (this.changeService != null)
					this.changeService.ComponentChanged += new ComponentChangedEventHandler(this.changeService_ComponentChanged);
				this.UpdateEnabled();
			}

			protected override void OnFormClosed(FormClosedEventArgs e)
			{
				if (this.changeService != null)
				{
					this.changeService.ComponentChanged -= new ComponentChangedEventHandler(this.changeService_ComponentChanged);
					this.changeService = null;
				}
				this.SaveSettings();
				this.DestroyDesigner();
				base.OnFormClosed(e);
			}

			private void changeService_ComponentChanged(object sender, ComponentChangedEventArgs e)
			{
				this.ComponentChanged(e);
			}

			private void listBox_AfterSelect(object sender, TreeViewEventArgs e)
			{
				ListItem item = e.Node != null ? e.Node.Tag as ListItem : null;
				this.propertyBrowser.SelectedObject = item != null ? item.Value : null;
				this.UpdateEnabled();
			}

			private void listBox_ItemDrag(object sender, ItemDragEventArgs e)
			{
				this.dragNode = e.Item as TreeNode;
				if (this.dragNode == null || this.dragNode.Parent == null)
					return;
				this.listBox.DoDragDrop(this.dragNode, DragDropEffects.Move);
				this.dragNode = null;
			}

			/// <summary>
			/// The node under the mouse, unless it is the dragged node or lies below it.
			/// </summary>
			private TreeNode GetDropNode(DragEventArgs e)
			{
				if (this.dragNode == null)
					return null;
				TreeNode node = this.listBox.GetNodeAt(this.listBox.PointToClient(new Point(e.X, e.Y)));
				for (TreeNode n = node; n != null; n = n.Parent)
				{
					if (n == this.dragNode)
						return null;
				}
				return node;
			}

			private void listBox_DragOver(object sender, DragEventArgs e)
			{
				e.Effect = DragDropEffects.None;
				TreeNode dropNode = this.GetDropNode(e);
				if (dropNode != null && this.CollectionEditable)
					this.DragOverCondition(dropNode, e);
			}

			private void listBox_DragDrop(object sender, DragEventArgs e)
			{
				TreeNode dropNode = this.GetDropNode(e);
				if (dropNode == null)
					return;
				e.Effect = DragDropEffects.None;
				this.DragOverCondition(dropNode, e);
				if (e.Effect != DragDropEffects.Move)
					return;
				try
				{
					this.listBox.BeginUpdate();
					this.DragDropCondition(dropNode, e);
				}
				catch (Exception ex)
				{
					this.DisplayError(ex);
				}
				finally
				{
					this.listBox.EndUpdate();
				}
				this.listBox.SelectedNode = this.dragNode;
				this.UpdateEnabled();
			}

			private void upButton_Click(object sender, EventArgs e)
			{
				this.UpButtonClick(sender, e);
			}

			private void downButton_Click(object sender, EventArgs e)
			{
				this.DownButtonClick(sender, e);
			}

			private void removeButton_Click(object sender, EventArgs e)
			{
				this.RemoveButtonClick(sender, e);
			}

			/// <summary>
			/// Changes made inside the items' own lists are told to the designer as a change of
			/// the edited property.
			/// </summary>
			private void okButton_Click(object sender, EventArgs e)
			{
				if (this.dirty && this.context != null && this.context.OnComponentChanging())
					this.context.OnComponentChanged();
			}

			#endregion

			/// <summary>
			/// The Tag of a tree node: the collection, component or item it stands for.
			/// </summary>
			protected internal class ListItem
			{
				private readonly object value;

				public ListItem(object value)
				{
					this.value = value;
				}

				public object Value
				{
					get { return this.value; }
				}
			}

			/// <summary>
			/// The site of the property grid: it hands the grid the designer's services of the
			/// edit, so that the items' own editors and converters find them.
			/// </summary>
			protected internal class PropertyGridSite : ISite
			{
				private readonly IServiceProvider serviceProvider;
				private readonly IComponent component;
				private bool inGetService;

				public PropertyGridSite(IServiceProvider serviceProvider, IComponent component)
				{
					this.serviceProvider = serviceProvider;
					this.component = component;
				}

				public IComponent Component
				{
					get { return this.component; }
				}

				public IContainer Container
				{
					get { return null; }
				}

				public bool DesignMode
				{
					get { return false; }
				}

				public string Name
				{
					get { return null; }
					set { }
				}

				public object GetService(Type serviceType)
				{
					// The provider may ask the grid back for the same service.
					if (this.inGetService || this.serviceProvider == null)
						return null;
					try
					{
						this.inGetService = true;
						return this.serviceProvider.GetService(serviceType);
					}
					finally
					{
						this.inGetService = false;
					}
				}
			}
		}
	}

	/// <summary>
	/// The editor of the Commands toolbar's Controls: commands, drop-downs and their menu items.
	/// </summary>
	internal class ADXIECommandsCollectionEditor2 : ADXIECustomTreeViewCollectionEditor
	{
		public ADXIECommandsCollectionEditor2(Type type) : base(type)
		{
		}

		protected override ADXIECustomCollectionForm CreateTreeViewForm()
		{
			return new ADXIECommandsEditorForm(this);
		}
	}

	/// <summary>
	/// The editor of the main menu's Items: the menu-bar menus and their menu items.
	/// </summary>
	internal class ADXIEMainMenuCollectionEditor : ADXIECustomTreeViewCollectionEditor
	{
		public ADXIEMainMenuCollectionEditor(Type type) : base(type)
		{
		}

		protected override ADXIECustomCollectionForm CreateTreeViewForm()
		{
			return new ADXIEMainMenuEditorForm(this);
		}
	}

	/// <summary>
	/// The editor of a command bar's Controls.
	/// </summary>
	internal class ADXIECommandBarCollectionEditor : ADXIECustomTreeViewCollectionEditor
	{
		public ADXIECommandBarCollectionEditor(Type type) : base(type)
		{
		}

		protected override ADXIECustomCollectionForm CreateTreeViewForm()
		{
			return new ADXIECommandBarEditorForm(this);
		}
	}
}
