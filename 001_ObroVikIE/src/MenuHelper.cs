namespace ObroVik.IE
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// Measures and draws an owner-drawn item of the editor forms' context menus: an image column
	/// on the left with the image of the matching toolbar button, the text, and the shortcut on
	/// the right.
	/// </summary>
	internal class MenuHelper
	{
		private const int ImageMargin = 3;
		private const int TextMargin = 6;
		private const int ShortcutGap = 16;
		private const int SeparatorHeight = 7;

		private readonly MenuItem item;
		private readonly Graphics graphics;
		private readonly ImageList images;

		public MenuHelper(MenuItem item, Graphics graphics, ImageList images)
		{
			this.item = item;
			this.graphics = graphics;
			this.images = images;
		}

		private Font Font
		{
			get { return SystemInformation.MenuFont; }
		}

		private int ImageColumnWidth
		{
			get { return (this.images != null ? this.images.ImageSize.Width : 16) + 2 * ImageMargin; }
		}

		private string ShortcutText
		{
			get
			{
				if (!this.item.ShowShortcut || this.item.Shortcut == Shortcut.None)
					return string.Empty;
				return TypeDescriptor.GetConverter(typeof(Keys)).ConvertToString((Keys)this.item.Shortcut);
			}
		}

		public bool IsSeperator()
		{
			return this.item.Text == "-";
		}

		public int CalcHeight()
		{
			if (this.IsSeperator())
				return SeparatorHeight;
			int imageHeight = this.images != null ? this.images.ImageSize.Height : 16;
			return Math.Max(this.Font.Height, imageHeight) + 2 * ImageMargin;
		}

		public int CalcWidth()
		{
			int width = this.ImageColumnWidth + TextMargin + (int)Math.Ceiling(this.graphics.MeasureString(this.item.Text, this.Font).Width);
			string shortcut = this.ShortcutText;
			if (shortcut.Length > 0)
				width += ShortcutGap + (int)Math.Ceiling(this.graphics.MeasureString(shortcut, this.Font).Width);
			return width + TextMargin;
		}

		/// <summary>
		/// The highlight for a selected, enabled item; otherwise the menu colour with the image
		/// column in the control colour.
		/// </summary>
		public void DrawBackground(Rectangle bounds, bool selected)
		{
			if (selected && this.item.Enabled)
			{
				this.graphics.FillRectangle(SystemBrushes.Highlight, bounds);
				return;
			}
			this.graphics.FillRectangle(SystemBrushes.Menu, bounds);
			this.graphics.FillRectangle(SystemBrushes.Control, bounds.Left, bounds.Top, this.ImageColumnWidth, bounds.Height);
		}

		public void DrawSeperator(Rectangle bounds)
		{
			int y = bounds.Top + bounds.Height / 2;
			this.graphics.DrawLine(SystemPens.ControlDark, bounds.Left + this.ImageColumnWidth + TextMargin, y, bounds.Right, y);
		}

		/// <summary>
		/// Draws the image at imageIndex (none for -1), greyed when the item is disabled, then
		/// the text and the shortcut.
		/// </summary>
		public void DrawMenu(Rectangle bounds, bool selected, int imageIndex)
		{
			if (this.images != null && imageIndex >= 0 && imageIndex < this.images.Images.Count)
			{
				int x = bounds.Left + ImageMargin;
				int y = bounds.Top + (bounds.Height - this.images.ImageSize.Height) / 2;
				if (this.item.Enabled)
					this.images.Draw(this.graphics, x, y, imageIndex);
				else
					ControlPaint.DrawImageDisabled(this.graphics, this.images.Images[imageIndex], x, y, SystemColors.Menu);
			}
			Color color = !this.item.Enabled ? SystemColors.GrayText : (selected ? SystemColors.HighlightText : SystemColors.MenuText);
			Rectangle textBounds = new Rectangle(bounds.Left + this.ImageColumnWidth + TextMargin, bounds.Top, bounds.Width - this.ImageColumnWidth - 2 * TextMargin, bounds.Height);
			using (Brush brush = new SolidBrush(color))
			using (StringFormat format = new StringFormat())
			{
				format.LineAlignment = StringAlignment.Center;
				format.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
				this.graphics.DrawString(this.item.Text, this.Font, brush, textBounds, format);
				string shortcut = this.ShortcutText;
				if (shortcut.Length > 0)
				{
					format.Alignment = StringAlignment.Far;
					this.graphics.DrawString(shortcut, this.Font, brush, textBounds, format);
				}
			}
		}
	}
}
