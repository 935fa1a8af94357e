using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ObroVik.IE
{
	/// <summary>
	/// The base of an add-on's advanced bar: a user control with a title header that the advanced
	/// bars manager creates from its ADXIEAdvancedBarItem when the item is first shown, docks at the
	/// side of the browser window that the item's Layout names, and shows and hides with the item.
	/// </summary>
	[ComVisible(false)]
	public class ADXIEAdvancedBar : UserControl
	{
		private ADXIEModule module;
		private ADXIEAdvancedBarItem item;
		private string title = string.Empty;
		private bool showHeader = true;
		private Font headerFont;
		private Color activeHeaderBackColor = SystemColors.ActiveCaption;
		private Color inactiveHeaderBackColor = SystemColors.InactiveCaption;

		public ADXIEAdvancedBar()
		{
			this.SetStyle(ControlStyles.ResizeRedraw, true);
			this.UpdateHeaderPadding();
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

		/// <summary>
		/// The text of the header.
		/// </summary>
		[DefaultValue(""), Localizable(true)]
		public string Title
		{
			get { return this.title; }
			set
			{
				this.title = value == null ? string.Empty : value;
				this.Invalidate(this.HeaderBounds);
			}
		}

		[DefaultValue(true)]
		public bool ShowHeader
		{
			get { return this.showHeader; }
			set
			{
				if (this.showHeader == value)
					return;
				this.showHeader = value;
				this.UpdateHeaderPadding();
				this.Invalidate();
			}
		}

		/// <summary>
		/// The font of the header; the bar's Font while none is set.
		/// </summary>
		public Font HeaderFont
		{
			get { return this.headerFont != null ? this.headerFont : this.Font; }
			set
			{
				this.headerFont = value;
				this.UpdateHeaderPadding();
				this.Invalidate();
			}
		}

		/// <summary>
		/// The colour of the header while the focus is in the bar.
		/// </summary>
		public Color ActiveHeaderBackColor
		{
			get { return this.activeHeaderBackColor; }
			set
			{
				this.activeHeaderBackColor = value;
				this.Invalidate(this.HeaderBounds);
			}
		}

		/// <summary>
		/// The colour of the header while the focus is elsewhere.
		/// </summary>
		public Color InactiveHeaderBackColor
		{
			get { return this.inactiveHeaderBackColor; }
			set
			{
				this.inactiveHeaderBackColor = value;
				this.Invalidate(this.HeaderBounds);
			}
		}

		private Rectangle HeaderBounds
		{
			get { return this.showHeader ? new Rectangle(0, 0, this.ClientSize.Width, this.Padding.Top) : Rectangle.Empty; }
		}

		private void UpdateHeaderPadding()
		{
			this.Padding = new Padding(0, this.showHeader ? this.HeaderFont.Height + 6 : 0, 0, 0);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (!this.showHeader)
				return;
			Rectangle header = this.HeaderBounds;
			using (SolidBrush back = new SolidBrush(this.ContainsFocus ? this.activeHeaderBackColor : this.inactiveHeaderBackColor))
				e.Graphics.FillRectangle(back, header);
			TextRenderer.DrawText(e.Graphics, this.title, this.HeaderFont, Rectangle.Inflate(header, -3, 0), this.ForeColor,
				TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
		}

		protected override void OnEnter(EventArgs e)
		{
			base.OnEnter(e);
			this.Invalidate(this.HeaderBounds);
		}

		protected override void OnLeave(EventArgs e)
		{
			base.OnLeave(e);
			this.Invalidate(this.HeaderBounds);
		}

		/// <summary>
		/// Hiding or showing the bar itself (as the add-ons do) is written back to its item, so
		/// that the item and the menu entry follow the bar.
		/// </summary>
		protected override void SetVisibleCore(bool value)
		{
			base.SetVisibleCore(value);
			if (this.item != null && this.item.BarObj == this)
				this.item.SetVisible(value);
		}

		/// <summary>
		/// Raised with the module's thread id when the manager has connected the bar to its module.
		/// </summary>
		public event ADXIEConnect_EventHandler OnConnect;

		internal void ConnectTo(ADXIEModule module, ADXIEAdvancedBarItem item)
		{
			this.module = module;
			this.item = item;
			if (this.OnConnect != null)
				this.OnConnect(this, module.ThreadID);
		}
	}
}
