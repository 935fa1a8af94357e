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

		protected override void OnValidate(object value)
		{
			if (!(value is ADXIEMainMenuItem))
				throw new ArgumentException("The collection holds main menu items only.");
		}
	}
}
