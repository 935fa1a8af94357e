using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace ObroVik.IE
{
	/// <summary>
	/// The HTML events of the page the add-on's browser shows. The module connects the component
	/// to the page's document each time the page has loaded (its DocumentComplete for the tab's own
	/// browser); SupportedEvents names the objects whose events are followed. OnClick occurs for a
	/// click on them; setting Cancel stops the browser's own action for the click.
	/// </summary>
	[ToolboxItem(true), DesignTimeVisible(true), ComVisible(false)]
	public sealed class ADXIEHTMLDocEvents : Component
	{
		private ADXIEHTMLSupportedEvents supportedEvents = ADXIEHTMLSupportedEvents.seDocument;
		private Connection connection;

		[Description("Occurs when the user clicks the page; Cancel stops the browser's own action.")]
		public event ADXIEHTMLEventObjectEx_EventHandler OnClick;

		public ADXIEHTMLDocEvents()
		{
		}

		public ADXIEHTMLDocEvents(IContainer container) : this()
		{
			container.Add(this);
		}

		[TypeConverter(typeof(ADXIEEventsSetConvertor)), DefaultValue(ADXIEHTMLSupportedEvents.seDocument),
		Description("The objects of the page whose events are followed: the document, the window and kinds of elements.")]
		public ADXIEHTMLSupportedEvents SupportedEvents
		{
			get { return this.supportedEvents; }
			set { this.supportedEvents = value; }
		}

		/// <summary>
		/// Connects the events to the document the module's browser shows; an earlier connection is
		/// dropped first.
		/// </summary>
		internal void ConnectTo(ADXIEModule module, object htmlDocument)
		{
			if (this.connection == null || this.connection.Module != module)
			{
				Disconnect();
				this.connection = new Connection(module, this, ((IRemoteModule)module).GetIEVersion() >= 8);
			}
			if (htmlDocument != null)
				this.connection.ConnectTo(htmlDocument, this.supportedEvents);
		}

		internal void Disconnect()
		{
			if (this.connection != null)
			{
				this.connection.Dispose();
				this.connection = null;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				Disconnect();
			base.Dispose(disposing);
		}

		/// <summary>
		/// The connection to the page; it hands the click to the component.
		/// </summary>
		private sealed class Connection : ADXIEHTMLEvents
		{
			private readonly ADXIEHTMLDocEvents owner;

			public Connection(IRemoteModule module, ADXIEHTMLDocEvents owner, bool ie8support) : base(module, ie8support)
			{
				this.owner = owner;
			}

			public override void OnClick(object pEvtObj, OBDELIXCancelEventArgs e)
			{
				if (this.owner.OnClick != null)
					this.owner.OnClick(this.owner, pEvtObj, e);
			}

			public override void OnLoad(object pEvtObj) { }
			public override void OnUnload(object pEvtObj) { }
			public override void OnHelp(object pEvtObj, OBDELIXCancelEventArgs e) { }
			public override void OnFocus(object pEvtObj) { }
			public override void OnBlur(object pEvtObj) { }
			public override void OnError(string description, string url, int line) { }
			public override void OnResize(object pEvtObj) { }
			public override void OnScroll(object pEvtObj) { }
			public override void OnBeforeUnload(object pEvtObj) { }
			public override void OnBeforePrint(object pEvtObj) { }
			public override void OnAfterPrint(object pEvtObj) { }
			public override void OnDblClick(object pEvtObj, OBDELIXCancelEventArgs e) { }
			public override void OnKeyDown(object pEvtObj) { }
			public override void OnKeyUp(object pEvtObj) { }
			public override void OnKeyPress(object pEvtObj, OBDELIXCancelEventArgs e) { }
			public override void OnMouseDown(object pEvtObj) { }
			public override void OnMouseMove(object pEvtObj) { }
			public override void OnMouseUp(object pEvtObj) { }
			public override void OnMouseOut(object pEvtObj) { }
			public override void OnMouseOver(object pEvtObj) { }
			public override void OnReadyStateChange(object pEvtObj) { }
			public override void OnBeforeUpdate(object pEvtObj, OBDELIXCancelEventArgs e) { }
			public override void OnAfterUpdate(object pEvtObj) { }
			public override void OnRowExit(object pEvtObj, OBDELIXCancelEventArgs e) { }
			public override void OnRowEnter(object pEvtObj) { }
			public override void OnDragStart(object pEvtObj, OBDELIXCancelEventArgs e) { }
			public override void OnSelectStart(object pEvtObj, OBDELIXCancelEventArgs e) { }
			public override void OnErrorUpdate(object pEvtObj, OBDELIXCancelEventArgs e) { }
			public override void OnContextMenu(object pEvtObj, OBDELIXCancelEventArgs e) { }
			public override void OnStop(object pEvtObj, OBDELIXCancelEventArgs e) { }
			public override void OnRowsDelete(object pEvtObj) { }
			public override void OnRowsInserted(object pEvtObj) { }
			public override void OnCellChange(object pEvtObj) { }
			public override void OnPropertyChange(object pEvtObj) { }
			public override void OnDatasetChanged(object pEvtObj) { }
			public override void OnDataAvailable(object pEvtObj) { }
			public override void OnDatasetComplete(object pEvtObj) { }
			public override void OnBeforeEditFocus(object pEvtObj) { }
			public override void OnSelectionChange(object pEvtObj) { }
			public override void OnControlSelect(object pEvtObj, OBDELIXCancelEventArgs e) { }
			public override void OnMouseWheel(object pEvtObj, OBDELIXCancelEventArgs e) { }
			public override void OnFocusIn(object pEvtObj) { }
			public override void OnFocusOut(object pEvtObj) { }
			public override void OnActivate(object pEvtObj) { }
			public override void OnDeactivate(object pEvtObj) { }
			public override void OnBeforeActivate(object pEvtObj, OBDELIXCancelEventArgs e) { }
			public override void OnBeforeDeactivate(object pEvtObj, OBDELIXCancelEventArgs e) { }
			public override void OnFilterChange(object pEvtObj) { }
			public override void OnLoseCapture(object pEvtObj) { }
			public override void OnDrag(object pEvtObj, OBDELIXCancelEventArgs e) { }
			public override void OnDragEnd(object pEvtObj) { }
			public override void OnDragEnter(object pEvtObj, OBDELIXCancelEventArgs e) { }
			public override void OnDragOver(object pEvtObj, OBDELIXCancelEventArgs e) { }
			public override void OnDragLeave(object pEvtObj) { }
			public override void OnDrop(object pEvtObj, OBDELIXCancelEventArgs e) { }
			public override void OnBeforeCut(object pEvtObj, OBDELIXCancelEventArgs e) { }
			public override void OnCut(object pEvtObj, OBDELIXCancelEventArgs e) { }
			public override void OnBeforeCopy(object pEvtObj, OBDELIXCancelEventArgs e) { }
			public override void OnCopy(object pEvtObj, OBDELIXCancelEventArgs e) { }
			public override void OnBeforePaste(object pEvtObj, OBDELIXCancelEventArgs e) { }
			public override void OnPaste(object pEvtObj, OBDELIXCancelEventArgs e) { }
			public override void OnLayoutComplete(object pEvtObj) { }
			public override void OnPage(object pEvtObj) { }
			public override void OnMouseEnter(object pEvtObj) { }
			public override void OnMouseLeave(object pEvtObj) { }
			public override void OnMove(object pEvtObj) { }
			public override void OnMoveStart(object pEvtObj, OBDELIXCancelEventArgs e) { }
			public override void OnMoveEnd(object pEvtObj) { }
			public override void OnResizeStart(object pEvtObj, OBDELIXCancelEventArgs e) { }
			public override void OnResizeEnd(object pEvtObj) { }
		}
	}
}
