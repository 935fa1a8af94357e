using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace ObroVik.IE
{
	/// <summary>
	/// A button of the add-on on the browser's command bar (and, by ShowInMenu, in its Tools
	/// menu). Registration writes it under the browser's Extensions key by CommandGuid; a click
	/// reaches the module as a command and raises OnClick with the page's document.
	/// </summary>
	[ToolboxItem(false), DesignTimeVisible(false), ComVisible(false)]
	[Designer(typeof(ADXIECommandItemDesigner))]
	public sealed class ADXIECommandItem : Component
	{
		private bool disposed;
		private ADXIECommandItemCollection collection;
		private string caption = string.Empty;
		private string commandGuid = string.Empty;
		private string activeIcon = string.Empty;
		private string helpText = string.Empty;
		private bool showInToolbar = true;
		private ADXIECommandMenuType showInMenu = ADXIECommandMenuType.OBDELIXMenuNone;

		public event ADXIECommandClick_EventHandler OnClick;

		public ADXIECommandItem()
		{
		}

		public ADXIECommandItem(IContainer container) : this()
		{
			container.Add(this);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && !disposed)
			{
				disposed = true;
				if (collection != null)
					collection.Remove(this);
			}
			base.Dispose(disposing);
		}

		[DefaultValue("")]
		public string Caption
		{
			get { return this.caption; }
			set { this.caption = value == null ? string.Empty : value; }
		}

		/// <summary>
		/// The class id of the button, "{…}".
		/// </summary>
		[DefaultValue("")]
		public string CommandGuid
		{
			get { return this.commandGuid; }
			set { this.commandGuid = value == null ? string.Empty : value; }
		}

		/// <summary>
		/// The name of the icon resource the button shows.
		/// </summary>
		[DefaultValue("")]
		public string ActiveIcon
		{
			get { return this.activeIcon; }
			set { this.activeIcon = value == null ? string.Empty : value; }
		}

		[DefaultValue("")]
		public string HelpText
		{
			get { return this.helpText; }
			set { this.helpText = value == null ? string.Empty : value; }
		}

		[DefaultValue(true)]
		public bool ShowInToolbar
		{
			get { return this.showInToolbar; }
			set { this.showInToolbar = value; }
		}

		public ADXIECommandMenuType ShowInMenu
		{
			get { return this.showInMenu; }
			set { this.showInMenu = value; }
		}

		[Browsable(false)]
		public ADXIECommandItemCollection Collection
		{
			get { return this.collection; }
		}

		internal void SetCollection(ADXIECommandItemCollection collection)
		{
			this.collection = collection;
		}

		/// <summary>
		/// Raises OnClick; a handler's exception goes to the module's error handler.
		/// </summary>
		internal void DoOnClick(object htmlDoc)
		{
			if (this.OnClick == null)
				return;
			try
			{
				this.OnClick(this, htmlDoc);
			}
			catch (Exception ex)
			{
				if (this.collection != null && this.collection.Owner != null)
					this.collection.Owner.DoError(this, ADXIEExternalException.Wrap(ex));
				else
					throw;
			}
		}
	}

	public class ADXIECommandItemCollection : CollectionBase
	{
		private readonly ADXIEModule owner;

		public ADXIECommandItemCollection(ADXIEModule owner)
		{
			this.owner = owner;
		}

		public ADXIEModule Owner
		{
			get { return this.owner; }
		}

		public ADXIECommandItem this[int index]
		{
			get { return (ADXIECommandItem)this.List[index]; }
		}

		public int Add(ADXIECommandItem item)
		{
			return this.List.Add(item);
		}

		public void Remove(ADXIECommandItem item)
		{
			this.List.Remove(item);
		}

		/// <summary>
		/// The index of the command whose CommandGuid is commandGuid (case ignored), or -1.
		/// </summary>
		public int IndexOf(string commandGuid)
		{
			for (int i = 0; i < this.Count; i++)
			{
				if (Globals.CompareOBDELIXStrings(this[i].CommandGuid, commandGuid))
					return i;
			}
			return -1;
		}

		protected override void OnValidate(object value)
		{
			if (!(value is ADXIECommandItem))
				throw new ArgumentException("The collection holds command items only.");
		}

		protected override void OnInsertComplete(int index, object value)
		{
			((ADXIECommandItem)value).SetCollection(this);
		}

		protected override void OnRemoveComplete(int index, object value)
		{
			((ADXIECommandItem)value).SetCollection(null);
		}
	}

	/// <summary>
	/// The module's context-menu items, in the order they are added to the browser's menu.
	/// </summary>
	public class ADXIEContextMenuItemCollection : CollectionBase
	{
		private readonly ADXIEModule owner;

		public ADXIEContextMenuItemCollection(ADXIEModule owner)
		{
			this.owner = owner;
		}

		public ADXIECustomContextMenuCommandItem this[int index]
		{
			get { return (ADXIECustomContextMenuCommandItem)this.List[index]; }
		}

		public int Add(ADXIECustomContextMenuCommandItem item)
		{
			return this.List.Add(item);
		}

		protected override void OnValidate(object value)
		{
			if (!(value is ADXIECustomContextMenuCommandItem))
				throw new ArgumentException("The collection holds context menu items only.");
		}

		protected override void OnInsertComplete(int index, object value)
		{
			((ADXIECustomContextMenuCommandItem)value).IEModule = this.owner;
		}
	}
}
