using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace ObroVik.IE
{
	/// <summary>
	/// A submenu in a drop-down, popup or menu: its Items (menu items, separators and popups)
	/// open from it.
	/// </summary>
	[ToolboxItem(false), DesignTimeVisible(false), ComVisible(false),
	Designer(typeof(ADXIEPopupMenuItemDesigner))]
	public sealed class ADXIEPopupMenuItem : ADXIECustomMenuItem
	{
		private string caption = string.Empty;
		private string description = string.Empty;
		private bool enabled = true;
		private short itemId;

		public ADXIEPopupMenuItem()
		{
		}

		public ADXIEPopupMenuItem(IContainer container) : this()
		{
			container.Add(this);
		}

		[DefaultValue(""), Localizable(true), Description("The caption of the submenu.")]
		public override string Caption
		{
			get { return this.caption; }
			set { this.caption = value == null ? string.Empty : value; }
		}

		[DefaultValue(""), Localizable(true), Description("The text shown in the status bar while the submenu is selected.")]
		public string Description
		{
			get { return this.description; }
			set { this.description = value == null ? string.Empty : value; }
		}

		[DefaultValue(true), Description("True if the submenu can be opened.")]
		public bool Enabled
		{
			get { return this.enabled; }
			set { this.enabled = value; }
		}

		internal override string GetDescription()
		{
			return this.description;
		}

		internal override bool GetEnabled()
		{
			return this.enabled;
		}

		internal override short GetItemId()
		{
			return this.itemId;
		}

		internal override MenuItemTypes GetItemType()
		{
			return MenuItemTypes.mitCommand;
		}

		/// <summary>
		/// The item with its caption and a popup of its own, even while it has no items yet.
		/// </summary>
		internal override Win32.MENUITEMINFO GetMenuItemInfo(uint id, bool useOwnerDraw, bool compatibleMode)
		{
			this.itemId = (short)id;
			Win32.MENUITEMINFO mii = base.GetMenuItemInfo(id, useOwnerDraw, compatibleMode);
			mii.fMask |= Win32.MIIM_STATE | Win32.MIIM_FTYPE | Win32.MIIM_STRING | Win32.MIIM_SUBMENU;
			if (mii.hSubMenu == IntPtr.Zero)
				mii.hSubMenu = Win32.CreatePopupMenu();
			mii.dwTypeData = Marshal.StringToHGlobalAuto(this.caption);
			mii.cch = (uint)this.caption.Length;
			mii.fState |= this.enabled ? Win32.MFS_ENABLED : Win32.MFS_DISABLED;
			this.mdata.itemText = this.caption;
			this.mdata.shortcutText = string.Empty;
			this.mdata.description = this.description;
			if (useOwnerDraw || this.OwnerDraw)
				mii.fType |= Win32.MFT_OWNERDRAW;
			this.mdata.fType = mii.fType;
			this.mdata.ownerDraw = this.OwnerDraw;
			return mii;
		}
	}
}
