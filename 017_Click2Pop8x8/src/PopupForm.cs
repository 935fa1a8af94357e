/*
 * Shows a borderless, topmost toast window cut to the shape of its background image, which slides
 * up at the bottom-right of the working area, stays for a while, and then slides down. Show can be
 * called from any thread; it marshals to ShowMethod, which sets the texts and buttons, works out
 * the animation steps and starts or restarts the cycle. A single timer drives OnTimer, which
 * advances popupState and resizes the window on each tick. The mouse handlers keep the window up
 * while the pointer is over it and draw the close image's hover and pressed frames. The buttons
 * hand the call on to CTIClient.Instance.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using Click2Pop8x8.Properties;

namespace Click2Pop8x8
{
	class PopupForm : Form
	{
		private Label labelLine1;
		private Label labelLine2;
		private LinkLabel linkLabelLine3;
		private string numberForContinue;
		private Button buttonCancelCall;
		private Button buttonNewCall;

		private Bitmap BackgroundBitmap;
		private Bitmap CloseBitmap;
		private Point CloseBitmapLocation;
		private Size CloseBitmapSize;

		private Rectangle WorkAreaRectangle;

		private Timer timer;
		private PopupState popupState;
		/// <summary>
		/// nShowEvents, nHideEvents and nVisibleEvents are timer intervals in milliseconds, and
		/// nIncrementShow and nIncrementHide are pixels of height added or removed on each tick.
		/// </summary>
		private int             nShowEvents, nHideEvents;
		private int             nVisibleEvents;
		private int             nIncrementShow, nIncrementHide;
		private bool            bIsMouseOverPopup;
		private bool            bIsMouseOverClose, bIsMouseDown;

		/// <summary>
		/// Showing while minimized and then hiding creates the window handle at construction, which
		/// InvokeRequired and Invoke need before the popup is first displayed.
		/// </summary>
		public PopupForm()
		{
			FormBorderStyle = FormBorderStyle.None;
			WindowState     = FormWindowState.Minimized;
			Show();
			base.Hide();
			WindowState       = FormWindowState.Normal;
			ShowInTaskbar     = false;
			TopMost           = true;
			MaximizeBox       = false;
			MinimizeBox       = false;
			ControlBox        = false;

            timer         = new Timer();
			// The timer runs from the start, but its ticks do nothing while the state is hidden,
			// because OnTimer has no case for hidden.
			timer.Enabled = true;
			timer.Tick   += OnTimer;


            
			labelLine1 = new Label
			{
				Name = "labelLine1",
				MaximumSize = new Size(175, 13),
				AutoSize = true,
				AutoEllipsis = true,
				BackColor = Color.Transparent,
                Location = new Point(8, 45)
			};
			labelLine2 = new Label {Name = "labelLine2", MaximumSize = new Size(175, 13), AutoSize = true, BackColor = Color.Transparent, Location = new Point(8, 60)};
			linkLabelLine3 = new LinkLabel { Name = "linkLabelLine3", MaximumSize = new Size(175, 13), AutoSize = true, BackColor = Color.Transparent, Location = new Point(8, 75) };
			linkLabelLine3.LinkClicked += linkLabelLine3_LinkClicked;
			buttonCancelCall = new Button { Name = "buttonCancelCall", BackColor = Color.Red, ForeColor = Color.White, Text = "Cancel Call", Location = new Point(8, 90) };
			buttonCancelCall.Click += buttonCancelCall_Click;
			buttonNewCall = new Button { Name = "buttonNewCall", BackColor = Color.Lime, ForeColor = Color.White, Text = "Continue", Location = new Point(100, 90) };
			buttonNewCall.Click += buttonNewCall_Click;

			Controls.AddRange(new Control[]
			{
				this.labelLine1, this.labelLine2, this.linkLabelLine3, this.buttonCancelCall, this.buttonNewCall
			});

			BackgroundBitmap = Resources.ImagePopupBackground;
            Width = BackgroundBitmap.Width;
            Height = BackgroundBitmap.Height;
            // Pixels in the magenta key color are left out of the window region, so those areas of
            // the image are see-through.
            Region = BitmapToRegion(BackgroundBitmap, Color.FromArgb(255, 0, 255));

            CloseBitmap = Resources.ImagePopupClose;
			CloseBitmap.MakeTransparent(Color.FromArgb(255, 0, 255));
			// The close image is a strip of three equal frames (normal, hover, pressed), so one
			// frame is a third of the strip's width.
			CloseBitmapSize = new Size(CloseBitmap.Width / 3, CloseBitmap.Height);

            CloseBitmapLocation = new Point(170, 8);
            // Constructing the instance stores this form in a static field of PopupFormInstance,
            // so its static DropCall can reach the popup.
            PopupFormInstance popUpFormInst = new PopupFormInstance(this);

		}
        /// <summary>
        /// numberForContinue is whatever the latest ShowMethod call stored, and it may be null.
        /// </summary>
        private void buttonNewCall_Click(object sender, EventArgs e)
        {
            Hide();
            CTIClient.Instance.ProceedNewCall(numberForContinue);
        }
        public void buttonCancelCall_Click(object sender, EventArgs e)
        {
            Hide();
            CTIClient.Instance.DropCall(false);
        }
	    private void linkLabelLine3_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			linkLabelLine3.LinkVisited = true;
			// ShowMethod keeps the link URL in the Tag; a null or empty URL does nothing, and
			// errors from Process.Start are logged rather than thrown.
			var url              = linkLabelLine3.Tag as string;

			if ((url != null) && (url.Length > 0))
			{
				try
				{
					Process.Start(url);
				}
				catch (Exception ex)
				{
					Logger.Error(ex);
				}
			}
		}
        
		/// <summary>
		/// Safe to call from any thread: when off the UI thread, Invoke blocks until Visible has
		/// been read there.
		/// </summary>
		public bool IsVisible()
		{
			if (InvokeRequired)
			{
				return (bool) Invoke(new IsVisibleDelegate(IsVisibleMethod));
			}

			return IsVisibleMethod();
		}

        private bool IsVisibleMethod()
		{
			return Visible;
		}

		public void Show(string line1, string line2, string linkText, string linkURL, bool showCancelButton, bool showContinueButton, string numberForContinue)
		{

            
			if (InvokeRequired)
			{
				// Invoke waits for ShowMethod to finish on the UI thread before returning.
				Invoke(new ShowDelegate(ShowMethod), line1, line2, linkText, linkURL, showCancelButton, showContinueButton, numberForContinue);
				return;
			}

			ShowMethod(line1, line2, linkText, linkURL, showCancelButton, showContinueButton, numberForContinue);
		}

		private void ShowMethod(string line1, string line2, string linkText, string linkURL, bool showCancelButton, bool showContinueButton, string numberForContinue)
		{
			// Set our popup text
			labelLine1.Text = (line1 == null ? "" : line1);
			labelLine2.Text = (line2 == null ? "" : line2);
			linkLabelLine3.Text = (linkText == null ? "" : linkText);
			linkLabelLine3.Tag = linkURL;
			linkLabelLine3.LinkVisited = false;
            buttonCancelCall.Visible = showCancelButton;
            buttonNewCall.Visible = showContinueButton;
            this.numberForContinue = numberForContinue;

            // Worked example for a 100-pixel-high background: show uses divisor min(500/10, 100) =
            // 50, giving a 10 ms interval and 2 px per tick over 50 ticks; hide uses min(200, 100)
            // = 100, giving 20 ms and 1 px. Integer division rounds the increment down: a
            // 130-pixel image would grow 2 px per tick.
            int nTotalShow     = 500;       // Total animation time for show
            int nTotalVisible = 15000;      // Total time for popup to be visible
            int nTotalHide     = 2000;      // Total animation time for hide

			// Passing the last stored rectangle picks the working area of the screen that contains
			// it; on the first call that is an empty rectangle at the origin.
			WorkAreaRectangle = Screen.GetWorkingArea(WorkAreaRectangle);

			nVisibleEvents = nTotalVisible;

			if (nTotalShow > 10)
			{
				int divisor = Math.Min(nTotalShow / 10, BackgroundBitmap.Height);

				nShowEvents = nTotalShow / divisor;

                nIncrementShow = BackgroundBitmap.Height / divisor;
            }
			else
			{
				nShowEvents    = 10;
				nIncrementShow = BackgroundBitmap.Height;
				
			}

			if (nTotalHide > 10)
			{
				var divisor = Math.Min(nTotalHide / 10, BackgroundBitmap.Height);

				nHideEvents = nTotalHide / divisor;
				nIncrementHide = BackgroundBitmap.Height / divisor;
			}
			else
			{
				nHideEvents    = 10;
				nIncrementHide = BackgroundBitmap.Height;
                
			}

			// A new Show during any state only refreshes the content. hidden starts a slide-in
			// from zero height at the working-area bottom, appearing lets the slide continue,
			// visible restarts the 15 s countdown, and disappearing snaps back to full height and
			// restarts that countdown.
			switch (popupState)
			{
				case PopupState.hidden:
					popupState = PopupState.appearing;
					SetBounds(WorkAreaRectangle.Right - BackgroundBitmap.Width, 
                              WorkAreaRectangle.Bottom,
                              BackgroundBitmap.Width, 0);
					timer.Interval = nShowEvents;
					timer.Start();
					Utilities.ShowWindow(this.Handle, 4);
					break;

				case PopupState.appearing:
                    this.Refresh();
					break;
				case PopupState.visible:
					timer.Stop();
					timer.Interval = nVisibleEvents;
					timer.Start();
					this.Refresh();
					break;

				case PopupState.disappearing:
					timer.Stop();
					popupState = PopupState.visible;
					SetBounds(WorkAreaRectangle.Right - BackgroundBitmap.Width,
							  WorkAreaRectangle.Bottom - BackgroundBitmap.Height, 
							    BackgroundBitmap.Width,
                                BackgroundBitmap.Height);

					timer.Interval = nVisibleEvents;
					timer.Start();
					this.Refresh();
					break;
			}
           
		}

		/// <summary>
		/// The 'new' Hide stops the timer and resets the state before hiding the window; once the
		/// state is hidden, further calls do nothing.
		/// </summary>
		public void Hide()
		{
			if (popupState != PopupState.hidden)
			{
				timer.Stop();
				popupState = PopupState.hidden;
				base.Hide();
			}
		}

		private void DrawCloseButton(Graphics grfx)
		{
			if (CloseBitmap != null)
			{
				// First create the destination rectangle in which to draw the close button.

				var rect = new Rectangle(CloseBitmapLocation, CloseBitmapSize);

				// Next, create a source rectangle based on whether or not the mouse is over
				// the close button to select the appropriate state.

				Rectangle srcrect;

				// Picks the frame by index: pressed is 2, hover is 1, normal is 0. With a 60 px
				// strip, the frames start at x 0, 20 and 40.
				if (bIsMouseOverClose)
				{
					if (bIsMouseDown)
					{
						srcrect = new Rectangle(new Point(2 * CloseBitmapSize.Width, 0), CloseBitmapSize);
					}
					else
					{
						srcrect = new Rectangle(new Point(1 * CloseBitmapSize.Width, 0), CloseBitmapSize);
					}
				}
				else
				{
					srcrect = new Rectangle(new Point(0 * CloseBitmapSize.Width, 0), CloseBitmapSize);
				}
				
				// Finally, request that the close button bitmap be rendered on the specified graphic device
				// context...

				grfx.DrawImage(CloseBitmap, rect, srcrect, GraphicsUnit.Pixel);
			}
		}

		/// <summary>
		/// Scans each row and turns every run of non-key pixels into a 1-pixel-high rectangle; for
		/// example, opaque pixels 3 to 7 on row y become Rectangle(3, y, 5, 1). Setting x to xEnd
		/// and then letting the loop add one skips the key pixel that ended the run.
		/// </summary>
		private Region BitmapToRegion(Bitmap bitmap, Color transparencyColor)
		{
			if (bitmap == null)
			{
				throw new ArgumentNullException("Bitmap", "Bitmap cannot be null!");
			}

			var height  = bitmap.Height;
			var width   = bitmap.Width;

			var path = new GraphicsPath();

			for (var y = 0; y < height; y++)
			{
				for (var x = 0; x < width; x++)
				{
					if (bitmap.GetPixel(x, y) == transparencyColor)
						continue;

					// Get the first non transparent one.
					var xEnd = x;

					while ((xEnd < width) && (bitmap.GetPixel(xEnd, y) != transparencyColor))
					{
						xEnd++;
					}

					path.AddRectangle(new Rectangle(x, y, xEnd - x, 1));
					x = xEnd;
				}
			}

			var region = new Region(path);

			path.Dispose();

			return region;
		}

		private void OnTimer(object obj, EventArgs ea)
		{
			switch (popupState)
			{
				// Each tick raises Top and adds height by one increment until the full height is
				// reached, then switches to visible with the long interval.
				case PopupState.appearing:

					if (Height < BackgroundBitmap.Height)
					{
                        SetBounds(Left, Top - nIncrementShow, Width, Height + nIncrementShow);
					}
					else
					{
						timer.Stop();
                        
						// Sets the height to exactly the image height, since the fixed increments
						// can step past it.
						Height = BackgroundBitmap.Height;
						timer.Interval = nVisibleEvents;
						popupState = PopupState.visible;
						timer.Start();
					}

					break;

				// The visible interval has run out; the interval drops to the hide step, but while
				// the pointer is over the popup it stays visible and checks again on each hide
				// tick.
				case PopupState.visible:
					timer.Stop();
					timer.Interval = nHideEvents;

					if (!bIsMouseOverPopup)
					{
						popupState = PopupState.disappearing;
					}

					timer.Start();

					break;

				case PopupState.disappearing:

					// If the pointer enters during the slide-down, the state switches to
					// appearing, and the window grows back at the hide interval.
					if (bIsMouseOverPopup)
					{
						popupState = PopupState.appearing;
					}
					else if (Top < WorkAreaRectangle.Bottom)
					{
						SetBounds(Left, Top + nIncrementHide, Width, Height - nIncrementHide);
					}
					else
					{
						Hide();
					}

					break;
			}
		}

		protected override void OnMouseEnter(EventArgs ea)
		{
			base.OnMouseEnter(ea);

			bIsMouseOverPopup = true;
			Refresh();
		}

		protected override void OnMouseLeave(EventArgs ea)
		{
			base.OnMouseLeave(ea);

			bIsMouseOverPopup = false;
			bIsMouseOverClose = false;

			Refresh();
		}

		protected override void OnMouseMove(MouseEventArgs mea)
		{
			base.OnMouseMove(mea);

			var bRefresh = false;

			// The close hit test uses strict inequalities, so the image's edge pixels do not count
			// as inside it.
			if ((mea.X > CloseBitmapLocation.X) &&
				(mea.X < (CloseBitmapLocation.X + CloseBitmapSize.Width)) &&
				(mea.Y > CloseBitmapLocation.Y) &&
				(mea.Y < (CloseBitmapLocation.Y + CloseBitmapSize.Height)))
			{
				if (!bIsMouseOverClose)
				{
					bIsMouseOverClose = true;
					Cursor = Cursors.Hand;
					bRefresh = true;
				}
			}
			else
			{
				if (bIsMouseOverClose)
				{
					bRefresh = true;
				}

				bIsMouseOverClose = false;
				Cursor = Cursors.Default;
			}

			if (bRefresh)
			{
				Refresh();
			}
		}

		protected override void OnMouseDown(MouseEventArgs mea)
		{
			base.OnMouseDown(mea);

			bIsMouseDown = true;

			if (bIsMouseOverClose)
			{
				Refresh();
			}
		}

		/// <summary>
		/// Releasing the button over the close image hides the popup; a release anywhere else only
		/// clears the pressed flag.
		/// </summary>
		protected override void OnMouseUp(MouseEventArgs mea)
		{
			base.OnMouseUp(mea);

			bIsMouseDown = false;

			if (bIsMouseOverClose)
			{
				Hide();
			}
		}

		/// <summary>
		/// Draws the background and then the close frame into an off-screen bitmap, and copies that
		/// to the screen in one draw call.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs pea)
		{
			var grfx = pea.Graphics;

			grfx.PageUnit = GraphicsUnit.Pixel;

			Graphics g;
			var bitmap  = new Bitmap(BackgroundBitmap.Width, BackgroundBitmap.Height);
            g = Graphics.FromImage(bitmap);
			if (BackgroundBitmap != null)
			{
				g.DrawImage(BackgroundBitmap, 0, 0, BackgroundBitmap.Width, BackgroundBitmap.Height);
			}
            
			DrawCloseButton(g);
			grfx.DrawImage(bitmap, 0, 0);
		}
	}
}
