/*
 * A separator entry for menus built from ADXIECustomMenuItem items. It has no caption or children
 * and always reports itself disabled and of separator type. GetMenuItemInfo is where the caller's
 * id is recorded, so GetItemId returns 0 until that call has been made.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace ObroVik.IE
{
	[ToolboxItem(false), DesignTimeVisible(false), ComVisible(false),
	Designer(typeof(ADXIESeparatorMenuItemDesigner))]
	public sealed class ADXIESeparatorMenuItem : ADXIECustomMenuItem
	{
		private bool disposed = false;		
		private short itemId;

		public ADXIESeparatorMenuItem(IContainer container)
		{
			container.Add(this);			
			InitializeComponent();
		}

		public ADXIESeparatorMenuItem()
		{			
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing && !(disposed))
			{
				disposed = true;
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		private void InitializeComponent() 
		{

		}
		#endregion


		#region Properties
		[Browsable(false)]
		public override ADXIEMenuItemCollection Items
		{
			set
			{
			}
			get
			{
				return null;
			}
		}

		/// <summary>
		/// The caption always reads empty and ignores assignments.
		/// </summary>
		[Browsable(false)]
		public override string Caption 
		{
			set
			{
			}
			get
			{
				return "";
			}
		}
		#endregion
	
		#region Internal members
		internal override short GetItemId()
		{
			return this.itemId;
		}

		internal override bool GetEnabled()
		{
			return false;
		}

		internal override MenuItemTypes GetItemType()
		{
			return MenuItemTypes.mitSeparator;
		}

		internal override Win32.MENUITEMINFO GetMenuItemInfo(uint id, bool useOwnerDraw, bool compatibleMode)
		{
			// The id is stored before the structure is built, so GetItemId reflects the last id
			// passed here.
			this.itemId = (short)id;
			Win32.MENUITEMINFO	menuInfo = base.GetMenuItemInfo(id, useOwnerDraw, compatibleMode);
			
			// This replaces whatever mask and type the base set. Only the type, id and item-data
			// fields are marked valid, and the type is forced to separator.
			menuInfo.fMask = Win32.MIIM_FTYPE | Win32.MIIM_ID;
			menuInfo.fMask |= Win32.MIIM_DATA;
			menuInfo.fType = Win32.MFT_SEPARATOR;
            // The separator is owner-drawn when themed owner drawing is requested outside
            // compatible mode, or when the item's own OwnerDraw is set.
            if ((useOwnerDraw && IEModule.IsThemed && !compatibleMode) || this.OwnerDraw) 
			{
				menuInfo.fType |= Win32.MFT_OWNERDRAW;
			}
			this.mdata.fType = menuInfo.fType;
			this.mdata.ownerDraw = this.OwnerDraw;
			return menuInfo;			
		}
		#endregion
	}
}
