using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace ObroVik.IE
{
	/// <summary>
	/// The add-on's menus on the browser's menu bar: one menu-bar button per item, whose drop-down
	/// the item fills when it opens.
	/// </summary>
	[ToolboxItem(true), DesignTimeVisible(true), ComVisible(false)]
	public sealed class ADXIEMainMenu : Component
	{
		private readonly ADXIEMainMenuItemCollection items;

		public ADXIEMainMenu()
		{
			this.items = new ADXIEMainMenuItemCollection(this);
		}

		public ADXIEMainMenu(IContainer container) : this()
		{
			container.Add(this);
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Editor(typeof(ADXIEMainMenuCollectionEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public ADXIEMainMenuItemCollection Items
		{
			get { return this.items; }
		}

		/// <summary>
		/// Adds a menu-bar button for each item, with ids counted on from startId, and hands each
		/// item its module and button id.
		/// </summary>
		internal void InitializeMenu(IRemoteModule module, IntPtr hwndMenuBar, ref uint startId)
		{
			foreach (ADXIEMainMenuItem item in this.items)
			{
				item.IEModule = module;
				item.CommandId = startId++;
				if (hwndMenuBar == IntPtr.Zero)
					continue;
				IntPtr text = Marshal.StringToHGlobalUni(item.Caption);
				IntPtr button = IntPtr.Zero;
				try
				{
					if (IntPtr.Size == 4)
					{
						Win32.TBBUTTON_x86 tb = new Win32.TBBUTTON_x86();
						tb.iBitmap = -2;
						tb.idCommand = (int)item.CommandId;
						tb.fsState = (byte)Win32.TBSTATE_ENABLED;
						tb.fsStyle = (byte)(Win32.BTNS_AUTOSIZE | Win32.BTNS_SHOWTEXT | Win32.BTNS_WHOLEDROPDOWN);
						tb.iString = text;
						button = Marshal.AllocHGlobal(Marshal.SizeOf(tb));
						Marshal.StructureToPtr(tb, button, false);
					}
					else
					{
						Win32.TBBUTTON_x64 tb = new Win32.TBBUTTON_x64();
						tb.iBitmap = -2;
						tb.idCommand = (int)item.CommandId;
						tb.fsState = (byte)Win32.TBSTATE_ENABLED;
						tb.fsStyle = (byte)(Win32.BTNS_AUTOSIZE | Win32.BTNS_SHOWTEXT | Win32.BTNS_WHOLEDROPDOWN);
						tb.iString = text;
						button = Marshal.AllocHGlobal(Marshal.SizeOf(tb));
						Marshal.StructureToPtr(tb, button, false);
					}
					int count = Win32.SendMessage(hwndMenuBar, Win32.TB_BUTTONCOUNT, IntPtr.Zero, IntPtr.Zero);
					Win32.SendMessage(hwndMenuBar, Win32.TB_INSERTBUTTONW, (IntPtr)count, button);
				}
				finally
				{
					if (button != IntPtr.Zero)
						Marshal.FreeHGlobal(button);
					Marshal.FreeHGlobal(text);
				}
			}
		}

		/// <summary>
		/// The item whose menu-bar button has this id, or null.
		/// </summary>
		internal ADXIEMainMenuItem GetMainItemById(uint commandId)
		{
			foreach (ADXIEMainMenuItem item in this.items)
			{
				if (item.CommandId == commandId)
					return item;
			}
			return null;
		}
	}

	public class ADXIEMainMenuItemCollection : CollectionBase
	{
		private readonly ADXIEMainMenu owner;

		public ADXIEMainMenuItemCollection(ADXIEMainMenu owner)
		{
			this.owner = owner;
		}

		public ADXIEMainMenu Owner
		{
			get { return this.owner; }
		}

		public ADXIEMainMenuItem this[int index]
		{
			get { return (ADXIEMainMenuItem)this.List[index]; }
		}

		public int Add(ADXIEMainMenuItem item)
		{
			return this.List.Add(item);
		}

		public void Remove(ADXIEMainMenuItem item)
		{
			this.List.Remove(item);
		}

		public ADXIEMainMenuItemCollection Copy()
		{
			ADXIEMainMenuItemCollection result = new ADXIEMainMenuItemCollection(this.owner);
			foreach (ADXIEMainMenuItem item in this.List)
				result.Add(item);
			return result;
		}

		/// <summary>
		/// Disposes the items and empties the list.
		/// </summary>
		public void Dispose()
		{
			ArrayList items = new ArrayList(this.List);
			this.Clear();
			foreach (ADXIEMainMenuItem item in items)
				item.Dispose();
		}

		protected override void OnValidate(object value)
		{
			if (!(value is ADXIEMainMenuItem))
				throw new ArgumentException("The collection holds main menu items only.");
		}

		protected override void OnInsertComplete(int index, object value)
		{
			((ADXIEMainMenuItem)value).SetCollection(this);
		}

		protected override void OnRemoveComplete(int index, object value)
		{
			this.Release(value);
		}

		protected override void OnClear()
		{
			foreach (object item in this.List)
				this.Release(item);
		}

		// An item already moved to a copy keeps the copy as its collection.
		private void Release(object value)
		{
			ADXIEMainMenuItem item = value as ADXIEMainMenuItem;
			if (item != null && item.Collection == this)
				item.SetCollection(null);
		}
	}
}
