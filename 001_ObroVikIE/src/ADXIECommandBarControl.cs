using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ObroVik.IE
{
	/// <summary>
	/// One entry of a command bar: a toolbar button with its id and caption.
	/// </summary>
	[ToolboxItem(false), DesignTimeVisible(false), ComVisible(false)]
	internal class ADXIECommandBarControl : Component
	{
		private int id;
		private string caption = string.Empty;
		private ADXIECommandBarControlCollection collection;

		/// <summary>
		/// The id of the entry's toolbar button.
		/// </summary>
		public int Id
		{
			get { return this.id; }
			set { this.id = value; }
		}

		[DefaultValue(""), Localizable(true)]
		public string Caption
		{
			get { return this.caption; }
			set { this.caption = value == null ? string.Empty : value; }
		}

		/// <summary>
		/// The collection that holds the entry; its Owner is the command bar.
		/// </summary>
		[Browsable(false)]
		public ADXIECommandBarControlCollection Collection
		{
			get { return this.collection; }
		}

		internal void SetCollection(ADXIECommandBarControlCollection value)
		{
			this.collection = value;
		}

		/// <summary>
		/// A disposed control leaves its collection, as the editor's removal of a control expects.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.collection != null)
				this.collection.Remove(this);
			base.Dispose(disposing);
		}

		/// <summary>
		/// True when the entry hosts a control that has controls of its own.
		/// </summary>
		public virtual bool HasChildren
		{
			get { return false; }
		}

		/// <summary>
		/// Gives the focus to the entry, to its first or last child in the direction of travel.
		/// </summary>
		internal virtual bool SetFocus(bool forward)
		{
			return false;
		}
	}

	/// <summary>
	/// A button of a command bar.
	/// </summary>
	[ToolboxItem(false), DesignTimeVisible(false), ComVisible(false)]
	internal class ADXIECommandBarButton : ADXIECommandBarControl
	{
	}

	/// <summary>
	/// A command bar entry that opens a popup menu.
	/// </summary>
	[ToolboxItem(false), DesignTimeVisible(false), ComVisible(false)]
	internal class ADXIECommandBarPopup : ADXIECommandBarControl
	{
	}

	/// <summary>
	/// A command bar entry that hosts a Windows Forms control over its separator button.
	/// </summary>
	[ToolboxItem(false), DesignTimeVisible(false), ComVisible(false)]
	internal sealed class ADXIECommandBarAdvancedControl : ADXIECommandBarControl
	{
		private Control control;

		public Control Control
		{
			get { return this.control; }
			set { this.control = value; }
		}

		public override bool HasChildren
		{
			get { return this.control != null && this.control.HasChildren; }
		}

		internal override bool SetFocus(bool forward)
		{
			if (this.control == null)
				return false;
			if (this.control.HasChildren && this.control is ContainerControl)
			{
				ContainerControl container = (ContainerControl)this.control;
				Control next = container.GetNextControl(container.ActiveControl, forward);
				if (next == null)
					return false;
				container.ActiveControl = next;
				return true;
			}
			return this.control.Focus();
		}
	}

	[ComVisible(false)]
	internal class ADXIECommandBarControlCollection : CollectionBase, IDisposable
	{
		private readonly ADXIECustomCommandBar owner;

		public ADXIECommandBarControlCollection(ADXIECustomCommandBar owner)
		{
			this.owner = owner;
		}

		public ADXIECustomCommandBar Owner
		{
			get { return this.owner; }
		}

		public ADXIECommandBarControl this[int index]
		{
			get { return (ADXIECommandBarControl)this.List[index]; }
		}

		public int Add(ADXIECommandBarControl control)
		{
			return this.List.Add(control);
		}

		public void Remove(ADXIECommandBarControl control)
		{
			this.List.Remove(control);
		}

		public int IndexOf(ADXIECommandBarControl control)
		{
			return this.List.IndexOf(control);
		}

		internal ADXIECommandBarControlCollection Copy()
		{
			ADXIECommandBarControlCollection result = new ADXIECommandBarControlCollection(this.owner);
			foreach (ADXIECommandBarControl control in this.List)
				result.Add(control);
			return result;
		}

		protected override void OnValidate(object value)
		{
			if (!(value is ADXIECommandBarControl))
				throw new ArgumentException("The collection holds command bar controls only.");
		}

		protected override void OnInsertComplete(int index, object value)
		{
			((ADXIECommandBarControl)value).SetCollection(this);
		}

		protected override void OnRemoveComplete(int index, object value)
		{
			this.Release(value);
		}

		protected override void OnClear()
		{
			foreach (object control in this.List)
				this.Release(control);
		}

		// A control already moved to a copy keeps the copy as its collection.
		private void Release(object value)
		{
			ADXIECommandBarControl control = value as ADXIECommandBarControl;
			if (control != null && control.Collection == this)
				control.SetCollection(null);
		}

		/// <summary>
		/// Disposes the controls and empties the collection.
		/// </summary>
		public void Dispose()
		{
			ADXIECommandBarControl[] controls = new ADXIECommandBarControl[this.Count];
			this.InnerList.CopyTo(controls);
			this.Clear();
			foreach (ADXIECommandBarControl control in controls)
				control.Dispose();
		}
	}
}
