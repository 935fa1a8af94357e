using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ObroVik.IE
{
	/// <summary>
	/// The base of an add-on's Explorer bar: a user control that the module creates from its
	/// ADXIEBarItem and connects to itself, so that it sees the module's browser.
	/// </summary>
	[ComVisible(false)]
	public class ADXIEBar : UserControl
	{
		private ADXIEModule module;

		public ADXIEBar()
		{
		}

		/// <summary>
		/// The constructor that the add-ons' bars chain to besides the parameterless one; the
		/// module creates bars with the parameterless constructor, so mode changes nothing.
		/// </summary>
		public ADXIEBar(int mode) : this()
		{
		}

		/// <summary>
		/// The container of the bar's components; a bar with components overrides it.
		/// </summary>
		public virtual IContainer GetContainer()
		{
			return null;
		}

		[Browsable(false)]
		public ADXIEModule Module
		{
			get { return this.module; }
		}

		[Browsable(false)]
		public object IEObj
		{
			get { return this.module != null ? this.module.IEObj : null; }
		}

		[Browsable(false)]
		public object HTMLDocumentObj
		{
			get { return this.module != null ? this.module.HTMLDocumentObj : null; }
		}

		internal void ConnectTo(ADXIEModule module)
		{
			this.module = module;
		}
	}

	public class ADXIEBarCollection : CollectionBase
	{
		private readonly ADXIEModule owner;

		public ADXIEBarCollection(ADXIEModule owner)
		{
			this.owner = owner;
		}

		public ADXIEModule Owner
		{
			get { return this.owner; }
		}

		public ADXIEBarItem this[int index]
		{
			get { return (ADXIEBarItem)this.List[index]; }
		}

		public int Add(ADXIEBarItem item)
		{
			return this.List.Add(item);
		}

		public void Remove(ADXIEBarItem item)
		{
			this.List.Remove(item);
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
			if (!(value is ADXIEBarItem))
				throw new ArgumentException("The collection holds bar items only.");
		}

		protected override void OnInsertComplete(int index, object value)
		{
			((ADXIEBarItem)value).SetCollection(this);
		}

		protected override void OnRemoveComplete(int index, object value)
		{
			((ADXIEBarItem)value).SetCollection(null);
		}
	}
}
