/*
 * Inserts a separator into a native Win32 popup menu and later removes it again, acting as one
 * context-menu command item. DoCreateMenuItem chooses the insert position and lets
 * OnCreateMenuItem subscribers move or cancel the item. It then takes the next command id from the
 * caller's shared nextId counter and registers itself in activeMenuItems under that id. The menu
 * handle and id it keeps are what GetHMenu, GetItemId and DoReleaseMenuItem use afterwards, so a
 * release only acts after a successful create on the same menu.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using System.Collections;

namespace ObroVik.IE
{
	[ToolboxItem(false), DesignTimeVisible(false), ComVisible(false),
	Designer(typeof(ADXIEContextMenuSeparatorItemDesigner))]
	public sealed class ADXIEContextMenuSeparatorItem : ADXIECustomContextMenuCommandItem
	{
		[Description("")]
		public event ADXIECreateMenuItem_EventHandler OnCreateMenuItem;

		private bool disposed = false;
		
		private short itemId;
		
		private IntPtr menuHandle = IntPtr.Zero;

		public ADXIEContextMenuSeparatorItem(IContainer container)
		{
			container.Add(this);			
			InitializeComponent();
		}
		
		public ADXIEContextMenuSeparatorItem()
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
		/// <summary>
		/// Separators have no children: reads always return null and assignments are ignored.
		/// </summary>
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
		#endregion

		#region Internal members
		internal override bool DoCreateMenuItem(IntPtr hMenu, int defPosition, ADXIEMenuContexts currentContexts, ADXIEExtendedMenuContexts currentExtendedContexts, Point menuLocation, SortedList activeMenuItems, bool useOwnerDraw, bool compatibleMode, ref uint nextId)
		{
			if (hMenu != IntPtr.Zero)
			{
				try
				{
					bool Cancel = false;

					// Position can only move the item earlier. With defPosition 5, Position 2
					// inserts at 2, while Position 7 or -1 leaves it at 5.
					if (this.Position >= 0 && this.Position <= defPosition)
					{
						defPosition = this.Position;
					}

					if (this.OnCreateMenuItem != null)
					{
						try
						{				
							ADXIECreateMenuItemEventArgs e = new ADXIECreateMenuItemEventArgs(hMenu, defPosition, currentContexts, currentExtendedContexts, menuLocation, Cancel);
							this.OnCreateMenuItem(this, e);
							defPosition = e.Position;
							Cancel = e.Cancel;
						}
						catch (Exception Ex)
						{
							// If a handler throws, the error is reported and creation goes on with
							// the position and Cancel value held before the call, because
							// e.Position and e.Cancel are never read back.
							IEModule.DoError(this, ADXIEExternalException.Wrap(Ex));
						}
					}

					if (!(Cancel) && this.Visible)
					{
                        Win32.MENUITEMINFO menuInfo = new Win32.MENUITEMINFO();
						menuInfo.cbSize = (uint)Marshal.SizeOf(typeof(Win32.MENUITEMINFO));
						// Pre-increment: with nextId at 100 the separator gets id 101 and the
						// caller's counter is left at 101. An id is consumed only when the item is
						// neither cancelled nor hidden, but it is consumed even if the insert
						// below fails.
						menuInfo.wID = ++nextId;
						
						menuInfo.fMask = Win32.MIIM_FTYPE | Win32.MIIM_ID;
						menuInfo.fMask |= Win32.MIIM_DATA;
						menuInfo.fType = Win32.MFT_SEPARATOR;                        
						// The separator is owner-drawn when themed owner drawing is requested
						// outside compatible mode, or whenever the item's own OwnerDraw is set.
						if ((useOwnerDraw && IEModule.IsThemed && !compatibleMode) || this.OwnerDraw) 
						{
							menuInfo.fType |= Win32.MFT_OWNERDRAW;
						}
						this.mdata.fType = menuInfo.fType;
						this.mdata.ownerDraw = this.OwnerDraw;
						
						// Passing true makes defPosition a position rather than a command id. On
						// failure nothing is recorded and the method falls through to return
						// false.
						if (Win32.InsertMenuItem(hMenu, (uint)defPosition, true, ref menuInfo))
						{
							this.itemId = (short)menuInfo.wID;
							this.menuHandle = hMenu;
							activeMenuItems[menuInfo.wID] = this;
							return true;
						}
					}
				}
				catch (Exception Ex)
				{
					IEModule.DoError(this, Ex);
				}
			}
			return false;
		}

		internal override short GetItemId()
		{
			return this.itemId;
		}

		internal override IntPtr GetHMenu()
		{
			return this.menuHandle;
		}

		internal override bool GetEnabled()
		{
			return false;
		}

		internal override MenuItemTypes GetItemType()
		{
			return MenuItemTypes.mitSeparator;
		}

		internal override bool DoReleaseMenuItem(IntPtr lpHMenu, ADXIEMenuContexts currentContexts, ADXIEExtendedMenuContexts currentExtendedContexts)
		{
			// Only the menu this item was inserted into is touched; any other handle, or an item
			// that was never inserted, returns false.
			if ((lpHMenu != IntPtr.Zero) && (this.menuHandle != IntPtr.Zero) && (lpHMenu == this.menuHandle))
			{
				try
				{
					// Flag 0 is MF_BYCOMMAND, so removal goes by the stored command id. An id of 0
					// means there is nothing to remove.
					if (this.itemId > 0)
						Win32.RemoveMenu(lpHMenu, (uint)this.itemId, 0);
				}
				catch (Exception Ex)
				{
					IEModule.DoError(this, Ex);
				}
				finally
				{
					// State is cleared even when removal throws, and true is still returned; a
					// second release on the same menu therefore returns false.
					this.itemId = 0;
					this.menuHandle = IntPtr.Zero;
				}
				return true;
			}
			return false;
		}

		#endregion
	}
}
