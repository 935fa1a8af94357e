using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ObroVik.IE
{
	/// <summary>
	/// One entry of a command bar: a toolbar button with its id.
	/// </summary>
	[ToolboxItem(false), DesignTimeVisible(false), ComVisible(false)]
	internal abstract class ADXIECommandBarControl : Component
	{
		private int id;

		/// <summary>
		/// The id of the entry's toolbar button.
		/// </summary>
		public int Id
		{
			get { return this.id; }
			set { this.id = value; }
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

		protected override void OnValidate(object value)
		{
			if (!(value is ADXIECommandBarControl))
				throw new ArgumentException("The collection holds command bar controls only.");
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
