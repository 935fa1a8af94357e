using System;
using System.Runtime.InteropServices;

namespace ObroVik.IE
{
	/// <summary>
	/// The HTML window's event interface (HTMLWindowEvents2), with the events ADXIEHTMLEvents handles.
	/// </summary>
	[ComImport, Guid("3050f625-98b5-11cf-bb82-00aa00bdce0b"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface ADXIEHTMLWindowEvents
	{
		[DispId(1003)] void onload(object pEvtObj);
		[DispId(1008)] void onunload(object pEvtObj);
		[DispId(-2147418102)] bool onhelp(object pEvtObj);
		[DispId(-2147418111)] void onfocus(object pEvtObj);
		[DispId(-2147418112)] void onblur(object pEvtObj);
		[DispId(1002)] void onerror(string description, string url, int line);
		[DispId(1016)] void onresize(object pEvtObj);
		[DispId(1014)] void onscroll(object pEvtObj);
		[DispId(1017)] void onbeforeunload(object pEvtObj);
		[DispId(1024)] void onbeforeprint(object pEvtObj);
		[DispId(1025)] void onafterprint(object pEvtObj);
	}

	/// <summary>
	/// The HTML document's event interface (HTMLDocumentEvents2), with the events ADXIEHTMLEvents handles.
	/// </summary>
	[ComImport, Guid("3050f613-98b5-11cf-bb82-00aa00bdce0b"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface ADXIEHTMLDocumentEvents
	{
		[DispId(-2147418102)] bool onhelp(object pEvtObj);
		[DispId(-600)] bool onclick(object pEvtObj);
		[DispId(-601)] bool ondblclick(object pEvtObj);
		[DispId(-602)] void onkeydown(object pEvtObj);
		[DispId(-604)] void onkeyup(object pEvtObj);
		[DispId(-603)] bool onkeypress(object pEvtObj);
		[DispId(-605)] void onmousedown(object pEvtObj);
		[DispId(-606)] void onmousemove(object pEvtObj);
		[DispId(-607)] void onmouseup(object pEvtObj);
		[DispId(-2147418103)] void onmouseout(object pEvtObj);
		[DispId(-2147418104)] void onmouseover(object pEvtObj);
		[DispId(-609)] void onreadystatechange(object pEvtObj);
		[DispId(-2147418108)] bool onbeforeupdate(object pEvtObj);
		[DispId(-2147418107)] void onafterupdate(object pEvtObj);
		[DispId(-2147418106)] bool onrowexit(object pEvtObj);
		[DispId(-2147418105)] void onrowenter(object pEvtObj);
		[DispId(-2147418101)] bool ondragstart(object pEvtObj);
		[DispId(-2147418100)] bool onselectstart(object pEvtObj);
		[DispId(-2147418099)] bool onerrorupdate(object pEvtObj);
		[DispId(1023)] bool oncontextmenu(object pEvtObj);
		[DispId(-2147418080)] void onrowsdelete(object pEvtObj);
		[DispId(-2147418079)] void onrowsinserted(object pEvtObj);
		[DispId(-2147418078)] void oncellchange(object pEvtObj);
		[DispId(-2147418093)] void onpropertychange(object pEvtObj);
		[DispId(-2147418098)] void ondatasetchanged(object pEvtObj);
		[DispId(-2147418097)] void ondataavailable(object pEvtObj);
		[DispId(-2147418096)] void ondatasetcomplete(object pEvtObj);
		[DispId(1036)] bool oncontrolselect(object pEvtObj);
		[DispId(1033)] bool onmousewheel(object pEvtObj);
		[DispId(1048)] void onfocusin(object pEvtObj);
		[DispId(1049)] void onfocusout(object pEvtObj);
		[DispId(1044)] void onactivate(object pEvtObj);
		[DispId(1045)] void ondeactivate(object pEvtObj);
		[DispId(1047)] bool onbeforeactivate(object pEvtObj);
		[DispId(1034)] bool onbeforedeactivate(object pEvtObj);
		[DispId(1026)] bool onstop(object pEvtObj);
		[DispId(1027)] void onbeforeeditfocus(object pEvtObj);
		[DispId(1037)] void onselectionchange(object pEvtObj);
	}

	/// <summary>
	/// The HTML element's event interface (HTMLElementEvents2), with the events ADXIEHTMLEvents handles. The
	/// event interfaces of the other element kinds carry these events under the same dispatch ids.
	/// </summary>
	[ComImport, Guid("3050f60f-98b5-11cf-bb82-00aa00bdce0b"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface ADXIEHTMLElementEvents
	{
		[DispId(-2147418102)] bool onhelp(object pEvtObj);
		[DispId(-600)] bool onclick(object pEvtObj);
		[DispId(-601)] bool ondblclick(object pEvtObj);
		[DispId(-603)] bool onkeypress(object pEvtObj);
		[DispId(-602)] void onkeydown(object pEvtObj);
		[DispId(-604)] void onkeyup(object pEvtObj);
		[DispId(-2147418103)] void onmouseout(object pEvtObj);
		[DispId(-2147418104)] void onmouseover(object pEvtObj);
		[DispId(-606)] void onmousemove(object pEvtObj);
		[DispId(-605)] void onmousedown(object pEvtObj);
		[DispId(-607)] void onmouseup(object pEvtObj);
		[DispId(-2147418100)] bool onselectstart(object pEvtObj);
		[DispId(-2147418095)] void onfilterchange(object pEvtObj);
		[DispId(-2147418101)] bool ondragstart(object pEvtObj);
		[DispId(-2147418108)] bool onbeforeupdate(object pEvtObj);
		[DispId(-2147418107)] void onafterupdate(object pEvtObj);
		[DispId(-2147418099)] bool onerrorupdate(object pEvtObj);
		[DispId(-2147418106)] bool onrowexit(object pEvtObj);
		[DispId(-2147418105)] void onrowenter(object pEvtObj);
		[DispId(-2147418098)] void ondatasetchanged(object pEvtObj);
		[DispId(-2147418097)] void ondataavailable(object pEvtObj);
		[DispId(-2147418096)] void ondatasetcomplete(object pEvtObj);
		[DispId(-2147418094)] void onlosecapture(object pEvtObj);
		[DispId(-2147418093)] void onpropertychange(object pEvtObj);
		[DispId(1014)] void onscroll(object pEvtObj);
		[DispId(-2147418111)] void onfocus(object pEvtObj);
		[DispId(-2147418112)] void onblur(object pEvtObj);
		[DispId(1016)] void onresize(object pEvtObj);
		[DispId(-2147418092)] bool ondrag(object pEvtObj);
		[DispId(-2147418091)] void ondragend(object pEvtObj);
		[DispId(-2147418090)] bool ondragenter(object pEvtObj);
		[DispId(-2147418089)] bool ondragover(object pEvtObj);
		[DispId(-2147418088)] void ondragleave(object pEvtObj);
		[DispId(-2147418087)] bool ondrop(object pEvtObj);
		[DispId(-2147418083)] bool onbeforecut(object pEvtObj);
		[DispId(-2147418086)] bool oncut(object pEvtObj);
		[DispId(-2147418082)] bool onbeforecopy(object pEvtObj);
		[DispId(-2147418085)] bool oncopy(object pEvtObj);
		[DispId(-2147418081)] bool onbeforepaste(object pEvtObj);
		[DispId(-2147418084)] bool onpaste(object pEvtObj);
		[DispId(1023)] bool oncontextmenu(object pEvtObj);
		[DispId(-2147418080)] void onrowsdelete(object pEvtObj);
		[DispId(-2147418079)] void onrowsinserted(object pEvtObj);
		[DispId(-2147418078)] void oncellchange(object pEvtObj);
		[DispId(-609)] void onreadystatechange(object pEvtObj);
		[DispId(1030)] void onlayoutcomplete(object pEvtObj);
		[DispId(1031)] void onpage(object pEvtObj);
		[DispId(1042)] void onmouseenter(object pEvtObj);
		[DispId(1043)] void onmouseleave(object pEvtObj);
		[DispId(1044)] void onactivate(object pEvtObj);
		[DispId(1045)] void ondeactivate(object pEvtObj);
		[DispId(1034)] bool onbeforedeactivate(object pEvtObj);
		[DispId(1047)] bool onbeforeactivate(object pEvtObj);
		[DispId(1048)] void onfocusin(object pEvtObj);
		[DispId(1049)] void onfocusout(object pEvtObj);
		[DispId(1035)] void onmove(object pEvtObj);
		[DispId(1036)] bool oncontrolselect(object pEvtObj);
		[DispId(1038)] bool onmovestart(object pEvtObj);
		[DispId(1039)] void onmoveend(object pEvtObj);
		[DispId(1040)] bool onresizestart(object pEvtObj);
		[DispId(1041)] void onresizeend(object pEvtObj);
		[DispId(1033)] bool onmousewheel(object pEvtObj);
	}

	/// <summary>
	/// The part the sinks share: an event goes to the wrapper's handler, a cancelable one with a
	/// cancel argument whose Cancel the sink returns to the browser as false (the browser's own
	/// action is not taken). A handler's exception goes to the module; the event object is released
	/// after the handler ran, so a handler must not keep it.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	public abstract class ADXIEHTMLEvents_SinkBase : ADXIEHTMLEvents_BaseLogic
	{
		internal ADXIEHTMLEvents_SinkBase(IRemoteModule module, ADXIEHTMLEvents wrapper, bool ie8support)
			: base(module, wrapper, ie8support)
		{
		}

		internal bool Raise(object pEvtObj, Action<object, OBDELIXCancelEventArgs> handler)
		{
			OBDELIXCancelEventArgs e = new OBDELIXCancelEventArgs(false);
			try
			{
				handler(pEvtObj, e);
			}
			catch (Exception ex)
			{
				this.module.DoError(this, ADXIEExternalException.Wrap(ex));
			}
			finally
			{
				Release(pEvtObj);
			}
			return !e.Cancel;
		}

		internal void Raise(object pEvtObj, Action<object> handler)
		{
			try
			{
				handler(pEvtObj);
			}
			catch (Exception ex)
			{
				this.module.DoError(this, ADXIEExternalException.Wrap(ex));
			}
			finally
			{
				Release(pEvtObj);
			}
		}

		private static void Release(object pEvtObj)
		{
			if (pEvtObj != null && Marshal.IsComObject(pEvtObj))
				Marshal.ReleaseComObject(pEvtObj);
		}
	}

	/// <summary>
	/// The sink of the HTML window's events. With ie8support, the window's scroll also comes
	/// through a listener attached with attachEvent, as the browser no longer sends it to the sink.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	public class HTMLWindowEvents_SinkHelper : ADXIEHTMLEvents_SinkBase, ADXIEHTMLWindowEvents
	{
		private Window3OnScriol_EventListener scrollListener;

		internal HTMLWindowEvents_SinkHelper(IRemoteModule module, ADXIEHTMLEvents wrapper, bool ie8support)
			: base(module, wrapper, ie8support)
		{
		}

		internal override string GetGuid()
		{
			return "3050f625-98b5-11cf-bb82-00aa00bdce0b";
		}

		internal override void OnAfterConnect(object htmlElement)
		{
			if (!this.ie8support)
				return;
			this.scrollListener = new Window3OnScriol_EventListener(this.module, this.wrapper);
			htmlElement.GetType().InvokeMember("attachEvent", System.Reflection.BindingFlags.InvokeMethod, null, htmlElement, new object[] { "onscroll", this.scrollListener });
		}

		internal override void OnBeforeDisconnect(object htmlElement)
		{
			if (this.scrollListener == null)
				return;
			htmlElement.GetType().InvokeMember("detachEvent", System.Reflection.BindingFlags.InvokeMethod, null, htmlElement, new object[] { "onscroll", this.scrollListener });
			this.scrollListener = null;
		}

		public void onload(object pEvtObj) { Raise(pEvtObj, this.wrapper.OnLoad); }
		public void onunload(object pEvtObj) { Raise(pEvtObj, this.wrapper.OnUnload); }
		public bool onhelp(object pEvtObj) { return Raise(pEvtObj, this.wrapper.OnHelp); }
		public void onfocus(object pEvtObj) { Raise(pEvtObj, this.wrapper.OnFocus); }
		public void onblur(object pEvtObj) { Raise(pEvtObj, this.wrapper.OnBlur); }
		public void onerror(string description, string url, int line)
		{
			try
			{
				this.wrapper.OnError(description, url, line);
			}
			catch (Exception ex)
			{
				this.module.DoError(this, ADXIEExternalException.Wrap(ex));
			}
		}
		public void onresize(object pEvtObj) { Raise(pEvtObj, this.wrapper.OnResize); }
		public void onscroll(object pEvtObj) { Raise(pEvtObj, this.wrapper.OnScroll); }
		public void onbeforeunload(object pEvtObj) { Raise(pEvtObj, this.wrapper.OnBeforeUnload); }
		public void onbeforeprint(object pEvtObj) { Raise(pEvtObj, this.wrapper.OnBeforePrint); }
		public void onafterprint(object pEvtObj) { Raise(pEvtObj, this.wrapper.OnAfterPrint); }
	}

	/// <summary>
	/// The sink of the HTML document's events.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	public class HTMLDocumentEvents_SinkHelper : ADXIEHTMLEvents_SinkBase, ADXIEHTMLDocumentEvents
	{
		internal HTMLDocumentEvents_SinkHelper(IRemoteModule module, ADXIEHTMLEvents wrapper, bool ie8support)
			: base(module, wrapper, ie8support)
		{
		}

		internal override string GetGuid()
		{
			return "3050f613-98b5-11cf-bb82-00aa00bdce0b";
		}

		public bool onhelp(object pEvtObj) { return Raise(pEvtObj, this.wrapper.OnHelp); }
		public bool onclick(object pEvtObj) { return Raise(pEvtObj, this.wrapper.OnClick); }
		public bool ondblclick(object pEvtObj) { return Raise(pEvtObj, this.wrapper.OnDblClick); }
		public void onkeydown(object pEvtObj) { Raise(pEvtObj, this.wrapper.OnKeyDown); }
		public void onkeyup(object pEvtObj) { Raise(pEvtObj, this.wrapper.OnKeyUp); }
		public bool onkeypress(object pEvtObj) { return Raise(pEvtObj, this.wrapper.OnKeyPress); }
		public void onmousedown(object pEvtObj) { Raise(pEvtObj, this.wrapper.OnMouseDown); }
		public void onmousemove(object pEvtObj) { Raise(pEvtObj, this.wrapper.OnMouseMove); }
		public void onmouseup(object pEvtObj) { Raise(pEvtObj, this.wrapper.OnMouseUp); }
		public void onmouseout(object pEvtObj) { Raise(pEvtObj, this.wrapper.OnMouseOut); }
		public void onmouseover(object pEvtObj) { Raise(pEvtObj, this.wrapper.OnMouseOver); }
		public void onreadystatechange(object pEvtObj) { Raise(pEvtObj, this.wrapper.OnReadyStateChange); }
		public bool onbeforeupdate(object pEvtObj) { return Raise(pEvtObj, this.wrapper.OnBeforeUpdate); }
		public void onafterupdate(object pEvtObj) { Raise(pEvtObj, this.wrapper.OnAfterUpdate); }
		public bool onrowexit(object pEvtObj) { return Raise(pEvtObj, this.wrapper.OnRowExit); }
		public void onrowenter(object pEvtObj) { Raise(pEvtObj, this.wrapper.OnRowEnter); }
		public bool ondragstart(object pEvtObj) { return Raise(pEvtObj, this.wrapper.OnDragStart); }
		public bool onselectstart(object pEvtObj) { return Raise(pEvtObj, this.wrapper.OnSelectStart); }
		public bool onerrorupdate(object pEvtObj) { return Raise(pEvtObj, this.wrapper.OnErrorUpdate); }
		public bool oncontextmenu(object pEvtObj) { return Raise(pEvtObj, this.wrapper.OnContextMenu); }
		public void onrowsdelete(object pEvtObj) { Raise(pEvtObj, this.wrapper.OnRowsDelete); }
		public void onrowsinserted(object pEvtObj) { Raise(pEvtObj, this.wrapper.OnRowsInserted); }
		public void oncellchange(object pEvtObj) { Raise(pEvtObj, this.wrapper.OnCellChange); }
		public void onpropertychange(object pEvtObj) { Raise(pEvtObj, this.wrapper.OnPropertyChange); }
		public void ondatasetchanged(object pEvtObj) { Raise(pEvtObj, this.wrapper.OnDatasetChanged); }
		public void ondataavailable(object pEvtObj) { Raise(pEvtObj, this.wrapper.OnDataAvailable); }
		public void ondatasetcomplete(object pEvtObj) { Raise(pEvtObj, this.wrapper.OnDatasetComplete); }
		public bool oncontrolselect(object pEvtObj) { return Raise(pEvtObj, this.wrapper.OnControlSelect); }
		public bool onmousewheel(object pEvtObj) { return Raise(pEvtObj, this.wrapper.OnMouseWheel); }
		public void onfocusin(object pEvtObj) { Raise(pEvtObj, this.wrapper.OnFocusIn); }
		public void onfocusout(object pEvtObj) { Raise(pEvtObj, this.wrapper.OnFocusOut); }
		public void onactivate(object pEvtObj) { Raise(pEvtObj, this.wrapper.OnActivate); }
		public void ondeactivate(object pEvtObj) { Raise(pEvtObj, this.wrapper.OnDeactivate); }
		public bool onbeforeactivate(object pEvtObj) { return Raise(pEvtObj, this.wrapper.OnBeforeActivate); }
		public bool onbeforedeactivate(object pEvtObj) { return Raise(pEvtObj, this.wrapper.OnBeforeDeactivate); }
		public bool onstop(object pEvtObj) { return Raise(pEvtObj, this.wrapper.OnStop); }
		public void onbeforeeditfocus(object pEvtObj) { Raise(pEvtObj, this.wrapper.OnBeforeEditFocus); }
		public void onselectionchange(object pEvtObj) { Raise(pEvtObj, this.wrapper.OnSelectionChange); }
	}

	/// <summary>
	/// The sink of an HTML element's events. Each element kind has its own event interface (the
	/// GUID that GetGuid names), all with the element events under the same dispatch ids; the sink
	/// answers a query for its kind's interface with its element event interface.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	public class HTMLElementEvents_SinkHelper : ADXIEHTMLEvents_SinkBase, ADXIEHTMLElementEvents, ICustomQueryInterface
	{
		internal HTMLElementEvents_SinkHelper(IRemoteModule module, ADXIEHTMLEvents wrapper, bool ie8support)
			: base(module, wrapper, ie8support)
		{
		}

		internal override string GetGuid()
		{
			return "3050f60f-98b5-11cf-bb82-00aa00bdce0b";
		}

		CustomQueryInterfaceResult ICustomQueryInterface.GetInterface(ref Guid iid, out IntPtr ppv)
		{
			ppv = IntPtr.Zero;
			if (iid != new Guid(this.GetGuid()) || iid == typeof(ADXIEHTMLElementEvents).GUID)
				return CustomQueryInterfaceResult.NotHandled;
			ppv = Marshal.GetComInterfaceForObject(this, typeof(ADXIEHTMLElementEvents), CustomQueryInterfaceMode.Ignore);
			return CustomQueryInterfaceResult.Handled;
		}

		public bool onhelp(object pEvtObj) { return Raise(pEvtObj, this.wrapper.OnHelp); }
		public bool onclick(object pEvtObj) { return Raise(pEvtObj, this.wrapper.OnClick); }
		public bool ondblclick(object pEvtObj) { return Raise(pEvtObj, this.wrapper.OnDblClick); }
		public bool onkeypress(object pEvtObj) { return Raise(pEvtObj, this.wrapper.OnKeyPress); }
		public void onkeydown(object pEvtObj) { Raise(pEvtObj, this.wrapper.OnKeyDown); }
		public void onkeyup(object pEvtObj) { Raise(pEvtObj, this.wrapper.OnKeyUp); }
		public void onmouseout(object pEvtObj) { Raise(pEvtObj, this.wrapper.OnMouseOut); }
		public void onmouseover(object pEvtObj) { Raise(pEvtObj, this.wrapper.OnMouseOver); }
		public void onmousemove(object pEvtObj) { Raise(pEvtObj, this.wrapper.OnMouseMove); }
		public void onmousedown(object pEvtObj) { Raise(pEvtObj, this.wrapper.OnMouseDown); }
		public void onmouseup(object pEvtObj) { Raise(pEvtObj, this.wrapper.OnMouseUp); }
		public bool onselectstart(object pEvtObj) { return Raise(pEvtObj, this.wrapper.OnSelectStart); }
		public void onfilterchange(object pEvtObj) { Raise(pEvtObj, this.wrapper.OnFilterChange); }
		public bool ondragstart(object pEvtObj) { return Raise(pEvtObj, this.wrapper.OnDragStart); }
		public bool onbeforeupdate(object pEvtObj) { return Raise(pEvtObj, this.wrapper.OnBeforeUpdate); }
		public void onafterupdate(object pEvtObj) { Raise(pEvtObj, this.wrapper.OnAfterUpdate); }
		public bool onerrorupdate(object pEvtObj) { return Raise(pEvtObj, this.wrapper.OnErrorUpdate); }
		public bool onrowexit(object pEvtObj) { return Raise(pEvtObj, this.wrapper.OnRowExit); }
		public void onrowenter(object pEvtObj) { Raise(pEvtObj, this.wrapper.OnRowEnter); }
		public void ondatasetchanged(object pEvtObj) { Raise(pEvtObj, this.wrapper.OnDatasetChanged); }
		public void ondataavailable(object pEvtObj) { Raise(pEvtObj, this.wrapper.OnDataAvailable); }
		public void ondatasetcomplete(object pEvtObj) { Raise(pEvtObj, this.wrapper.OnDatasetComplete); }
		public void onlosecapture(object pEvtObj) { Raise(pEvtObj, this.wrapper.OnLoseCapture); }
		public void onpropertychange(object pEvtObj) { Raise(pEvtObj, this.wrapper.OnPropertyChange); }
		public void onscroll(object pEvtObj) { Raise(pEvtObj, this.wrapper.OnScroll); }
		public void onfocus(object pEvtObj) { Raise(pEvtObj, this.wrapper.OnFocus); }
		public void onblur(object pEvtObj) { Raise(pEvtObj, this.wrapper.OnBlur); }
		public void onresize(object pEvtObj) { Raise(pEvtObj, this.wrapper.OnResize); }
		public bool ondrag(object pEvtObj) { return Raise(pEvtObj, this.wrapper.OnDrag); }
		public void ondragend(object pEvtObj) { Raise(pEvtObj, this.wrapper.OnDragEnd); }
		public bool ondragenter(object pEvtObj) { return Raise(pEvtObj, this.wrapper.OnDragEnter); }
		public bool ondragover(object pEvtObj) { return Raise(pEvtObj, this.wrapper.OnDragOver); }
		public void ondragleave(object pEvtObj) { Raise(pEvtObj, this.wrapper.OnDragLeave); }
		public bool ondrop(object pEvtObj) { return Raise(pEvtObj, this.wrapper.OnDrop); }
		public bool onbeforecut(object pEvtObj) { return Raise(pEvtObj, this.wrapper.OnBeforeCut); }
		public bool oncut(object pEvtObj) { return Raise(pEvtObj, this.wrapper.OnCut); }
		public bool onbeforecopy(object pEvtObj) { return Raise(pEvtObj, this.wrapper.OnBeforeCopy); }
		public bool oncopy(object pEvtObj) { return Raise(pEvtObj, this.wrapper.OnCopy); }
		public bool onbeforepaste(object pEvtObj) { return Raise(pEvtObj, this.wrapper.OnBeforePaste); }
		public bool onpaste(object pEvtObj) { return Raise(pEvtObj, this.wrapper.OnPaste); }
		public bool oncontextmenu(object pEvtObj) { return Raise(pEvtObj, this.wrapper.OnContextMenu); }
		public void onrowsdelete(object pEvtObj) { Raise(pEvtObj, this.wrapper.OnRowsDelete); }
		public void onrowsinserted(object pEvtObj) { Raise(pEvtObj, this.wrapper.OnRowsInserted); }
		public void oncellchange(object pEvtObj) { Raise(pEvtObj, this.wrapper.OnCellChange); }
		public void onreadystatechange(object pEvtObj) { Raise(pEvtObj, this.wrapper.OnReadyStateChange); }
		public void onlayoutcomplete(object pEvtObj) { Raise(pEvtObj, this.wrapper.OnLayoutComplete); }
		public void onpage(object pEvtObj) { Raise(pEvtObj, this.wrapper.OnPage); }
		public void onmouseenter(object pEvtObj) { Raise(pEvtObj, this.wrapper.OnMouseEnter); }
		public void onmouseleave(object pEvtObj) { Raise(pEvtObj, this.wrapper.OnMouseLeave); }
		public void onactivate(object pEvtObj) { Raise(pEvtObj, this.wrapper.OnActivate); }
		public void ondeactivate(object pEvtObj) { Raise(pEvtObj, this.wrapper.OnDeactivate); }
		public bool onbeforedeactivate(object pEvtObj) { return Raise(pEvtObj, this.wrapper.OnBeforeDeactivate); }
		public bool onbeforeactivate(object pEvtObj) { return Raise(pEvtObj, this.wrapper.OnBeforeActivate); }
		public void onfocusin(object pEvtObj) { Raise(pEvtObj, this.wrapper.OnFocusIn); }
		public void onfocusout(object pEvtObj) { Raise(pEvtObj, this.wrapper.OnFocusOut); }
		public void onmove(object pEvtObj) { Raise(pEvtObj, this.wrapper.OnMove); }
		public bool oncontrolselect(object pEvtObj) { return Raise(pEvtObj, this.wrapper.OnControlSelect); }
		public bool onmovestart(object pEvtObj) { return Raise(pEvtObj, this.wrapper.OnMoveStart); }
		public void onmoveend(object pEvtObj) { Raise(pEvtObj, this.wrapper.OnMoveEnd); }
		public bool onresizestart(object pEvtObj) { return Raise(pEvtObj, this.wrapper.OnResizeStart); }
		public void onresizeend(object pEvtObj) { Raise(pEvtObj, this.wrapper.OnResizeEnd); }
		public bool onmousewheel(object pEvtObj) { return Raise(pEvtObj, this.wrapper.OnMouseWheel); }
	}

	/// <summary>
	/// The sink of the events of the anchor elements.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	public class HTMLAnchorEvents_SinkHelper : HTMLElementEvents_SinkHelper
	{
		internal HTMLAnchorEvents_SinkHelper(IRemoteModule module, ADXIEHTMLEvents wrapper, bool ie8support)
			: base(module, wrapper, ie8support)
		{
		}

		internal override string GetGuid()
		{
			return "3050f610-98b5-11cf-bb82-00aa00bdce0b";
		}
	}

	/// <summary>
	/// The sink of the events of the area elements.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	public class HTMLAreaElementEvents_SinkHelper : HTMLElementEvents_SinkHelper
	{
		internal HTMLAreaElementEvents_SinkHelper(IRemoteModule module, ADXIEHTMLEvents wrapper, bool ie8support)
			: base(module, wrapper, ie8support)
		{
		}

		internal override string GetGuid()
		{
			return "3050f611-98b5-11cf-bb82-00aa00bdce0b";
		}
	}

	/// <summary>
	/// The sink of the events of the button elements.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	public class HTMLButtonEvents_SinkHelper : HTMLElementEvents_SinkHelper
	{
		internal HTMLButtonEvents_SinkHelper(IRemoteModule module, ADXIEHTMLEvents wrapper, bool ie8support)
			: base(module, wrapper, ie8support)
		{
		}

		internal override string GetGuid()
		{
			return "3050f617-98b5-11cf-bb82-00aa00bdce0b";
		}
	}

	/// <summary>
	/// The sink of the events of the control (embed, frame, iframe, param) elements.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	public class HTMLControlElementEvents_SinkHelper : HTMLElementEvents_SinkHelper
	{
		internal HTMLControlElementEvents_SinkHelper(IRemoteModule module, ADXIEHTMLEvents wrapper, bool ie8support)
			: base(module, wrapper, ie8support)
		{
		}

		internal override string GetGuid()
		{
			return "3050f612-98b5-11cf-bb82-00aa00bdce0b";
		}
	}

	/// <summary>
	/// The sink of the events of the form elements.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	public class HTMLFormElementEvents_SinkHelper : HTMLElementEvents_SinkHelper
	{
		internal HTMLFormElementEvents_SinkHelper(IRemoteModule module, ADXIEHTMLEvents wrapper, bool ie8support)
			: base(module, wrapper, ie8support)
		{
		}

		internal override string GetGuid()
		{
			return "3050f614-98b5-11cf-bb82-00aa00bdce0b";
		}
	}

	/// <summary>
	/// The sink of the events of the image elements.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	public class HTMLImgElementEvents_SinkHelper : HTMLElementEvents_SinkHelper
	{
		internal HTMLImgElementEvents_SinkHelper(IRemoteModule module, ADXIEHTMLEvents wrapper, bool ie8support)
			: base(module, wrapper, ie8support)
		{
		}

		internal override string GetGuid()
		{
			return "3050f616-98b5-11cf-bb82-00aa00bdce0b";
		}
	}

	/// <summary>
	/// The sink of the events of the file input elements.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	public class HTMLInputFileElementEvents_SinkHelper : HTMLElementEvents_SinkHelper
	{
		internal HTMLInputFileElementEvents_SinkHelper(IRemoteModule module, ADXIEHTMLEvents wrapper, bool ie8support)
			: base(module, wrapper, ie8support)
		{
		}

		internal override string GetGuid()
		{
			return "3050f61a-98b5-11cf-bb82-00aa00bdce0b";
		}
	}

	/// <summary>
	/// The sink of the events of the image input elements.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	public class HTMLInputImageEvents_SinkHelper : HTMLElementEvents_SinkHelper
	{
		internal HTMLInputImageEvents_SinkHelper(IRemoteModule module, ADXIEHTMLEvents wrapper, bool ie8support)
			: base(module, wrapper, ie8support)
		{
		}

		internal override string GetGuid()
		{
			return "3050f61b-98b5-11cf-bb82-00aa00bdce0b";
		}
	}

	/// <summary>
	/// The sink of the events of the text input elements.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	public class HTMLInputTextElementEvents_SinkHelper : HTMLElementEvents_SinkHelper
	{
		internal HTMLInputTextElementEvents_SinkHelper(IRemoteModule module, ADXIEHTMLEvents wrapper, bool ie8support)
			: base(module, wrapper, ie8support)
		{
		}

		internal override string GetGuid()
		{
			return "3050f618-98b5-11cf-bb82-00aa00bdce0b";
		}
	}

	/// <summary>
	/// The sink of the events of the label elements.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	public class HTMLLabelEvents_SinkHelper : HTMLElementEvents_SinkHelper
	{
		internal HTMLLabelEvents_SinkHelper(IRemoteModule module, ADXIEHTMLEvents wrapper, bool ie8support)
			: base(module, wrapper, ie8support)
		{
		}

		internal override string GetGuid()
		{
			return "3050f61c-98b5-11cf-bb82-00aa00bdce0b";
		}
	}

	/// <summary>
	/// The sink of the events of the link elements.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	public class HTMLLinkElementEvents_SinkHelper : HTMLElementEvents_SinkHelper
	{
		internal HTMLLinkElementEvents_SinkHelper(IRemoteModule module, ADXIEHTMLEvents wrapper, bool ie8support)
			: base(module, wrapper, ie8support)
		{
		}

		internal override string GetGuid()
		{
			return "3050f61d-98b5-11cf-bb82-00aa00bdce0b";
		}
	}

	/// <summary>
	/// The sink of the events of the map elements.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	public class HTMLMapElementEvents_SinkHelper : HTMLElementEvents_SinkHelper
	{
		internal HTMLMapElementEvents_SinkHelper(IRemoteModule module, ADXIEHTMLEvents wrapper, bool ie8support)
			: base(module, wrapper, ie8support)
		{
		}

		internal override string GetGuid()
		{
			return "3050f61e-98b5-11cf-bb82-00aa00bdce0b";
		}
	}

	/// <summary>
	/// The sink of the events of the marquee elements.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	public class HTMLMarqueeElementEvents_SinkHelper : HTMLElementEvents_SinkHelper
	{
		internal HTMLMarqueeElementEvents_SinkHelper(IRemoteModule module, ADXIEHTMLEvents wrapper, bool ie8support)
			: base(module, wrapper, ie8support)
		{
		}

		internal override string GetGuid()
		{
			return "3050f61f-98b5-11cf-bb82-00aa00bdce0b";
		}
	}

	/// <summary>
	/// The sink of the events of the object elements.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	public class HTMLObjectElementEvents_SinkHelper : HTMLElementEvents_SinkHelper
	{
		internal HTMLObjectElementEvents_SinkHelper(IRemoteModule module, ADXIEHTMLEvents wrapper, bool ie8support)
			: base(module, wrapper, ie8support)
		{
		}

		internal override string GetGuid()
		{
			return "3050f620-98b5-11cf-bb82-00aa00bdce0b";
		}
	}

	/// <summary>
	/// The sink of the events of the option button elements.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	public class HTMLOptionButtonElementEvents_SinkHelper : HTMLElementEvents_SinkHelper
	{
		internal HTMLOptionButtonElementEvents_SinkHelper(IRemoteModule module, ADXIEHTMLEvents wrapper, bool ie8support)
			: base(module, wrapper, ie8support)
		{
		}

		internal override string GetGuid()
		{
			return "3050f619-98b5-11cf-bb82-00aa00bdce0b";
		}
	}

	/// <summary>
	/// The sink of the events of the script elements.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	public class HTMLScriptElementEvents_SinkHelper : HTMLElementEvents_SinkHelper
	{
		internal HTMLScriptElementEvents_SinkHelper(IRemoteModule module, ADXIEHTMLEvents wrapper, bool ie8support)
			: base(module, wrapper, ie8support)
		{
		}

		internal override string GetGuid()
		{
			return "3050f621-98b5-11cf-bb82-00aa00bdce0b";
		}
	}

	/// <summary>
	/// The sink of the events of the select elements.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	public class HTMLSelectElementEvents_SinkHelper : HTMLElementEvents_SinkHelper
	{
		internal HTMLSelectElementEvents_SinkHelper(IRemoteModule module, ADXIEHTMLEvents wrapper, bool ie8support)
			: base(module, wrapper, ie8support)
		{
		}

		internal override string GetGuid()
		{
			return "3050f622-98b5-11cf-bb82-00aa00bdce0b";
		}
	}

	/// <summary>
	/// The sink of the events of the style elements.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	public class HTMLStyleElementEvents_SinkHelper : HTMLElementEvents_SinkHelper
	{
		internal HTMLStyleElementEvents_SinkHelper(IRemoteModule module, ADXIEHTMLEvents wrapper, bool ie8support)
			: base(module, wrapper, ie8support)
		{
		}

		internal override string GetGuid()
		{
			return "3050f615-98b5-11cf-bb82-00aa00bdce0b";
		}
	}

	/// <summary>
	/// The sink of the events of the table elements.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	public class HTMLTableEvents_SinkHelper : HTMLElementEvents_SinkHelper
	{
		internal HTMLTableEvents_SinkHelper(IRemoteModule module, ADXIEHTMLEvents wrapper, bool ie8support)
			: base(module, wrapper, ie8support)
		{
		}

		internal override string GetGuid()
		{
			return "3050f623-98b5-11cf-bb82-00aa00bdce0b";
		}
	}

	/// <summary>
	/// The sink of the events of the text container (body, field set, text area) elements.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	public class HTMLTextContainerEvents_SinkHelper : HTMLElementEvents_SinkHelper
	{
		internal HTMLTextContainerEvents_SinkHelper(IRemoteModule module, ADXIEHTMLEvents wrapper, bool ie8support)
			: base(module, wrapper, ie8support)
		{
		}

		internal override string GetGuid()
		{
			return "3050f624-98b5-11cf-bb82-00aa00bdce0b";
		}
	}
}
