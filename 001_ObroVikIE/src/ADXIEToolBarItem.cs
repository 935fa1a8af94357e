using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ObroVik.IE
{
	/// <summary>
	/// Describes one toolbar of the add-on: the toolbar class (ToolBarType, an ADXIEToolbar in the
	/// module's assembly) and how the browser shows it. The module creates the toolbar object from
	/// ToolBarType once it is attached.
	/// </summary>
	[ToolboxItem(false), DesignTimeVisible(false), ComVisible(false)]
	[Designer(typeof(ADXIEToolBarItemDesigner))]
	public sealed class ADXIEToolBarItem : Component
	{
		private bool disposed;
		private ADXIEToolBarItemCollection collection;
		private ADXIEToolbar toolBarObj;
		private string toolBarType = string.Empty;
		private string title = string.Empty;
		private string menuText = string.Empty;
		private string helpText = string.Empty;
		private bool loadAtStartup = true;
		private bool resetToolbarLayout;
		private ADXIEToolBarPosition position = ADXIEToolBarPosition.tbpDefault;

		public ADXIEToolBarItem()
		{
		}

		public ADXIEToolBarItem(IContainer container) : this()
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

		/// <summary>
		/// The full name of the toolbar class, a class derived from ADXIEToolbar.
		/// </summary>
		[DefaultValue("")]
		public string ToolBarType
		{
			get { return this.toolBarType; }
			set { this.toolBarType = value == null ? string.Empty : value; }
		}

		[DefaultValue("")]
		public string Title
		{
			get { return this.title; }
			set { this.title = value == null ? string.Empty : value; }
		}

		[DefaultValue("")]
		public string MenuText
		{
			get { return this.menuText; }
			set { this.menuText = value == null ? string.Empty : value; }
		}

		[DefaultValue("")]
		public string HelpText
		{
			get { return this.helpText; }
			set { this.helpText = value == null ? string.Empty : value; }
		}

		[DefaultValue(true)]
		public bool LoadAtStartup
		{
			get { return this.loadAtStartup; }
			set { this.loadAtStartup = value; }
		}

		[DefaultValue(false)]
		public bool ResetToolbarLayout
		{
			get { return this.resetToolbarLayout; }
			set { this.resetToolbarLayout = value; }
		}

		public ADXIEToolBarPosition Position
		{
			get { return this.position; }
			set { this.position = value; }
		}

		/// <summary>
		/// The toolbar object, once the module has created it.
		/// </summary>
		[Browsable(false)]
		public ADXIEToolbar ToolBarObj
		{
			get { return this.toolBarObj; }
		}

		[Browsable(false)]
		public ADXIEToolBarItemCollection Collection
		{
			get { return this.collection; }
		}

		internal void SetCollection(ADXIEToolBarItemCollection collection)
		{
			this.collection = collection;
		}

		internal void SetToolBarObj(ADXIEToolbar toolBar)
		{
			this.toolBarObj = toolBar;
		}
	}

	public class ADXIEToolBarItemCollection : CollectionBase
	{
		private readonly ADXIEModule owner;

		public ADXIEToolBarItemCollection(ADXIEModule owner)
		{
			this.owner = owner;
		}

		public ADXIEModule Owner
		{
			get { return this.owner; }
		}

		public ADXIEToolBarItem this[int index]
		{
			get { return (ADXIEToolBarItem)this.List[index]; }
		}

		public int Add(ADXIEToolBarItem item)
		{
			return this.List.Add(item);
		}

		public void Remove(ADXIEToolBarItem item)
		{
			this.List.Remove(item);
		}

		/// <summary>
		/// The index of the first toolbar whose ToolBarType is toolBarType (case ignored), or -1.
		/// </summary>
		public int IndexOf(string toolBarType)
		{
			for (int i = 0; i < this.Count; i++)
			{
				if (Globals.CompareOBDELIXStrings(this[i].ToolBarType, toolBarType))
					return i;
			}
			return -1;
		}

		protected override void OnValidate(object value)
		{
			if (!(value is ADXIEToolBarItem))
				throw new ArgumentException("The collection holds toolbar items only.");
		}

		protected override void OnInsertComplete(int index, object value)
		{
			((ADXIEToolBarItem)value).SetCollection(this);
		}

		protected override void OnRemoveComplete(int index, object value)
		{
			((ADXIEToolBarItem)value).SetCollection(null);
		}
	}

	/// <summary>
	/// The base of an add-on's toolbar: a user control that the module creates from its
	/// ADXIEToolBarItem and connects to itself, so that it sees the module's browser and events.
	/// </summary>
	[ComVisible(false)]
	public class ADXIEToolbar : UserControl
	{
		private ADXIEModule module;

		public event ADXIEConnect_EventHandler OnConnect;
		public event ADXIESendMessage_EventHandler OnSendMessage;
		public event ADXIENavigateComplete2_EventHandler NavigateComplete2;
		public event ADXIEDownloadBegin_EventHandler DownloadBegin;
		public event ADXIEDownloadComplete_EventHandler DownloadComplete;

		/// <summary>
		/// Occurs when the toolbar is about to be shown.
		/// </summary>
		public event EventHandler OnBeforeShow;

		public ADXIEToolbar()
		{
		}

		/// <summary>
		/// The constructor that the add-ons' toolbars chain to besides the parameterless one; the
		/// module creates toolbars with the parameterless constructor, so mode changes nothing.
		/// </summary>
		public ADXIEToolbar(int mode) : this()
		{
		}

		/// <summary>
		/// Raises OnBeforeShow before the toolbar is shown: the first time, when its window does
		/// not exist yet, and each time it goes from hidden to shown.
		/// </summary>
		protected override void SetVisibleCore(bool value)
		{
			if (value && (!this.IsHandleCreated || !this.Visible) && this.OnBeforeShow != null)
			{
				try
				{
					this.OnBeforeShow(this, EventArgs.Empty);
				}
				catch (Exception ex)
				{
					if (this.module == null)
						throw;
					this.module.DoError(this, ADXIEExternalException.Wrap(ex));
				}
			}
			base.SetVisibleCore(value);
		}

		/// <summary>
		/// The container of the toolbar's components; a toolbar with components overrides it.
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

		[Browsable(false)]
		public IntPtr ParentHandle
		{
			get { return this.module != null ? this.module.ParentHandle : IntPtr.Zero; }
		}

		public void SendMessageToAll(int message, IntPtr wParam, IntPtr lParam)
		{
			if (this.module != null)
				this.module.SendMessageToAll(message, wParam, lParam);
		}

		/// <summary>
		/// Lays the toolbar out again. ADXIECommandBar.Refresh calls it by name on the command bar's
		/// host object when that host is a toolbar.
		/// </summary>
		public virtual void RefreshToolbar()
		{
			this.PerformLayout();
			this.Invalidate(true);
		}

		/// <summary>
		/// Connects the toolbar to its module: from here on the module's events reach it, and
		/// OnConnect is raised with the module's thread id.
		/// </summary>
		internal void ConnectTo(ADXIEModule module)
		{
			if (this.module != null)
				Disconnect();
			this.module = module;
			module.OnSendMessage += this.ModuleSendMessage;
			module.NavigateComplete2 += this.ModuleNavigateComplete2;
			module.DownloadBegin += this.ModuleDownloadBegin;
			module.DownloadComplete += this.ModuleDownloadComplete;
			if (this.OnConnect != null)
			{
				try
				{
					this.OnConnect(this, module.ThreadID);
				}
				catch (Exception ex)
				{
					module.DoError(this, ADXIEExternalException.Wrap(ex));
				}
			}
		}

		internal void Disconnect()
		{
			ADXIEModule connected = this.module;
			if (connected == null)
				return;
			connected.OnSendMessage -= this.ModuleSendMessage;
			connected.NavigateComplete2 -= this.ModuleNavigateComplete2;
			connected.DownloadBegin -= this.ModuleDownloadBegin;
			connected.DownloadComplete -= this.ModuleDownloadComplete;
			this.module = null;
		}

		private void ModuleSendMessage(ADXIESendMessageEventArgs e)
		{
			if (this.OnSendMessage != null)
				this.OnSendMessage(e);
		}

		private void ModuleNavigateComplete2(ADXIENavigateComplete2EventArgs e)
		{
			if (this.NavigateComplete2 != null)
				this.NavigateComplete2(e);
		}

		private void ModuleDownloadBegin()
		{
			if (this.DownloadBegin != null)
				this.DownloadBegin();
		}

		private void ModuleDownloadComplete()
		{
			if (this.DownloadComplete != null)
				this.DownloadComplete();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				Disconnect();
			base.Dispose(disposing);
		}
	}
}
