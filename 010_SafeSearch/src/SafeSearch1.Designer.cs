using System;
using System.Diagnostics;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Text;
using System.Net;
using System.IO;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Microsoft.Win32;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

using System.Reflection;
using ObroVik.IE;
using SHDocVw;
using mshtml;

namespace SafeSearch
{
	[ComVisible(true), GuidAttribute("FC0C0170-4EB0-430D-A7F3-939EE7EA1A25")]
	public class SafeSearch1 : ObroVik.IE.ADXIEToolbar
	{
		private System.Windows.Forms.ImageList _ImageList2;

		internal virtual System.Windows.Forms.ImageList ImageList2
		{
			get
			{
				return _ImageList2;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_ImageList2 = value;
			}
		}
		private System.ComponentModel.BackgroundWorker _BackgroundWorker1;

		internal virtual System.ComponentModel.BackgroundWorker BackgroundWorker1
		{
			get
			{
				return _BackgroundWorker1;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_BackgroundWorker1 = value;
			}
		}
		 private System.Windows.Forms.ImageList _ImageList1;

		internal virtual System.Windows.Forms.ImageList ImageList1
		{
			get
			{
				return _ImageList1;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_ImageList1 = value;
			}
		}
		private System.Windows.Forms.ToolStrip _ToolStrip1;

		internal virtual System.Windows.Forms.ToolStrip ToolStrip1
		{
			get
			{
				return _ToolStrip1;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				ToolStripItemClickedEventHandler EventHandler = new ToolStripItemClickedEventHandler(ToolStrip1_ItemClicked);
				if (_ToolStrip1 != null)
				{
					_ToolStrip1.ItemClicked -= EventHandler;
				}
				_ToolStrip1 = value;
				if (_ToolStrip1 != null)
				{
					_ToolStrip1.ItemClicked += EventHandler;
				}
			}
		}
		private System.Windows.Forms.ToolStripDropDownButton _ToolStripDropDownButton1;

		internal virtual System.Windows.Forms.ToolStripDropDownButton ToolStripDropDownButton1
		{
			get
			{
				return _ToolStripDropDownButton1;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_ToolStripDropDownButton1 = value;
			}
		}
		private System.Windows.Forms.ToolStripMenuItem _FeedbackToolStripMenuItem;

		internal virtual System.Windows.Forms.ToolStripMenuItem FeedbackToolStripMenuItem
		{
			get
			{
				return _FeedbackToolStripMenuItem;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler EventHandler = new EventHandler(FeedbackToolStripMenuItem_Click);
				if (_FeedbackToolStripMenuItem != null)
				{
					_FeedbackToolStripMenuItem.Click -= EventHandler;
				}
				_FeedbackToolStripMenuItem = value;
				if (_FeedbackToolStripMenuItem != null)
				{
					_FeedbackToolStripMenuItem.Click += EventHandler;
				}
			}
		}
		private System.Windows.Forms.ToolStripMenuItem _AboutToolStripMenuItem;

		internal virtual System.Windows.Forms.ToolStripMenuItem AboutToolStripMenuItem
		{
			get
			{
				return _AboutToolStripMenuItem;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler EventHandler = new EventHandler(AboutToolStripMenuItem_Click);
				if (_AboutToolStripMenuItem != null)
				{
					_AboutToolStripMenuItem.Click -= EventHandler;
				}
				_AboutToolStripMenuItem = value;
				if (_AboutToolStripMenuItem != null)
				{
					_AboutToolStripMenuItem.Click += EventHandler;
				}
			}
		}
		private System.Windows.Forms.ToolStripTextBox _searchq1;

		internal virtual System.Windows.Forms.ToolStripTextBox searchq1
		{
			get
			{
				return _searchq1;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				KeyPressEventHandler EventHandler = new KeyPressEventHandler(searchq1_KeyPress);
				if (_searchq1 != null)
				{
					_searchq1.KeyPress -= EventHandler;
				}
				_searchq1 = value;
				if (_searchq1 != null)
				{
					_searchq1.KeyPress += EventHandler;
				}
			}
		}
		private System.Windows.Forms.ToolStripButton _ToolStripButton2;

		internal virtual System.Windows.Forms.ToolStripButton ToolStripButton2
		{
			get
			{
				return _ToolStripButton2;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler EventHandler = new EventHandler(ToolStripButton2_Click);
				if (_ToolStripButton2 != null)
				{
					_ToolStripButton2.Click -= EventHandler;
				}
				_ToolStripButton2 = value;
				if (_ToolStripButton2 != null)
				{
					_ToolStripButton2.Click += EventHandler;
				}
			}
		}
		private System.Windows.Forms.ToolStripSeparator _ToolStripSeparator2;

		internal virtual System.Windows.Forms.ToolStripSeparator ToolStripSeparator2
		{
			get
			{
				return _ToolStripSeparator2;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_ToolStripSeparator2 = value;
			}
		}
		private System.Windows.Forms.ToolStripButton _ToolStripButton3;

		internal virtual System.Windows.Forms.ToolStripButton ToolStripButton3
		{
			get
			{
				return _ToolStripButton3;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler EventHandler = new EventHandler(ToolStripButton3_Click);
				if (_ToolStripButton3 != null)
				{
					_ToolStripButton3.Click -= EventHandler;
				}
				_ToolStripButton3 = value;
				if (_ToolStripButton3 != null)
				{
					_ToolStripButton3.Click += EventHandler;
				}
			}
		}
		private System.Windows.Forms.ToolStripSeparator _ToolStripSeparator1;

		internal virtual System.Windows.Forms.ToolStripSeparator ToolStripSeparator1
		{
			get
			{
				return _ToolStripSeparator1;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_ToolStripSeparator1 = value;
			}
		}
		private System.Windows.Forms.ToolStripLabel _ToolStripLabel1;

		internal virtual System.Windows.Forms.ToolStripLabel ToolStripLabel1
		{
			get
			{
				return _ToolStripLabel1;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_ToolStripLabel1 = value;
			}
		}
		private System.Windows.Forms.ToolStripButton _ToolStripButton4;

		internal virtual System.Windows.Forms.ToolStripButton ToolStripButton4
		{
			get
			{
				return _ToolStripButton4;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler EventHandler = new EventHandler(ToolStripButton4_Click);
				if (_ToolStripButton4 != null)
				{
					_ToolStripButton4.Click -= EventHandler;
				}
				_ToolStripButton4 = value;
				if (_ToolStripButton4 != null)
				{
					_ToolStripButton4.Click += EventHandler;
				}
			}
		}
		private System.Windows.Forms.ToolStripButton _upver1;

		internal virtual System.Windows.Forms.ToolStripButton upver1
		{
			get
			{
				return _upver1;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				EventHandler EventHandler = new EventHandler(ToolStripButton1_Click);
				if (_upver1 != null)
				{
					_upver1.Click -= EventHandler;
				}
				_upver1 = value;
				if (_upver1 != null)
				{
					_upver1.Click += EventHandler;
				}
			}
		}
		private System.Windows.Forms.ToolStripSeparator _upversep1;

		internal virtual System.Windows.Forms.ToolStripSeparator upversep1
		{
			get
			{
				return _upversep1;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_upversep1 = value;
			}
		}
		//Required by the Component Designer
		private System.ComponentModel.IContainer components;

		// NOTE: The following procedure is required by the Component Designer
		// It can be modified using the Component Designer.
		// Do not modify it using the code editor.
		[System.Diagnostics.DebuggerStepThrough()]
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SafeSearch1));
			this.ImageList2 = new System.Windows.Forms.ImageList(this.components);
			this.BackgroundWorker1 = new System.ComponentModel.BackgroundWorker();
			this.ImageList1 = new System.Windows.Forms.ImageList(this.components);
			this.ToolStrip1 = new System.Windows.Forms.ToolStrip();
			this.ToolStripDropDownButton1 = new System.Windows.Forms.ToolStripDropDownButton();
			this.FeedbackToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.AboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.searchq1 = new System.Windows.Forms.ToolStripTextBox();
			this.ToolStripButton2 = new System.Windows.Forms.ToolStripButton();
			this.ToolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.ToolStripButton3 = new System.Windows.Forms.ToolStripButton();
			this.ToolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.ToolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
			this.ToolStripButton4 = new System.Windows.Forms.ToolStripButton();
			this.upversep1 = new System.Windows.Forms.ToolStripSeparator();
			this.upver1 = new System.Windows.Forms.ToolStripButton();
			this.ToolStrip1.SuspendLayout();
			this.SuspendLayout();
			//
			//ImageList2
			//
			this.ImageList2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ImageList2.ImageStream")));
			this.ImageList2.TransparentColor = System.Drawing.Color.Transparent;
			this.ImageList2.Images.SetKeyName(0, "green.png");
			this.ImageList2.Images.SetKeyName(1, "yellow.png");
			this.ImageList2.Images.SetKeyName(2, "red.png");
			this.ImageList2.Images.SetKeyName(3, "unknown.png");
			//
			//ImageList1
			//
			this.ImageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ImageList1.ImageStream")));
			this.ImageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.ImageList1.Images.SetKeyName(0, "button.png");
			//
			//ToolStrip1
			//
			this.ToolStrip1.Anchor = ((AnchorStyles)(((((AnchorStyles.Top | AnchorStyles.Bottom) 
				| AnchorStyles.Left) 
				| AnchorStyles.Right))));
			this.ToolStrip1.AutoSize = false;
			this.ToolStrip1.BackColor = System.Drawing.Color.Transparent;
			this.ToolStrip1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.ToolStrip1.CanOverflow = false;
			this.ToolStrip1.Dock = System.Windows.Forms.DockStyle.None;
			this.ToolStrip1.GripMargin = new System.Windows.Forms.Padding(0);
			this.ToolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.ToolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.ToolStripDropDownButton1,
				this.searchq1,
				this.ToolStripButton2,
				this.ToolStripSeparator2,
				this.ToolStripButton3,
				this.ToolStripSeparator1,
				this.ToolStripLabel1,
				this.ToolStripButton4,
				this.upversep1,
				this.upver1
			});
			this.ToolStrip1.Location = new System.Drawing.Point(0, 0);
			this.ToolStrip1.Name = "ToolStrip1";
			this.ToolStrip1.Padding = new System.Windows.Forms.Padding(0);
			this.ToolStrip1.Size = new System.Drawing.Size(708, 30);
			this.ToolStrip1.TabIndex = 1;
			//
			//ToolStripDropDownButton1
			//
			this.ToolStripDropDownButton1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.FeedbackToolStripMenuItem,
				this.AboutToolStripMenuItem
			});
			this.ToolStripDropDownButton1.Image = ((System.Drawing.Image)(resources.GetObject("ToolStripDropDownButton1.Image")));
			this.ToolStripDropDownButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.ToolStripDropDownButton1.Name = "ToolStripDropDownButton1";
			this.ToolStripDropDownButton1.Size = new System.Drawing.Size(93, 27);
			this.ToolStripDropDownButton1.Text = "SafeSearch";
			//
			//FeedbackToolStripMenuItem
			//
			this.FeedbackToolStripMenuItem.Name = "FeedbackToolStripMenuItem";
			this.FeedbackToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
			this.FeedbackToolStripMenuItem.Text = "Feedback";
			//
			//AboutToolStripMenuItem
			//
			this.AboutToolStripMenuItem.Name = "AboutToolStripMenuItem";
			this.AboutToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
			this.AboutToolStripMenuItem.Text = "About";
			//
			//searchq1
			//
			this.searchq1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.searchq1.Margin = new System.Windows.Forms.Padding(0);
			this.searchq1.Name = "searchq1";
			this.searchq1.Size = new System.Drawing.Size(195, 30);
			//
			//ToolStripButton2
			//
			this.ToolStripButton2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.ToolStripButton2.Image = ((System.Drawing.Image)(resources.GetObject("ToolStripButton2.Image")));
			this.ToolStripButton2.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.ToolStripButton2.Margin = new System.Windows.Forms.Padding(3, 1, 0, 2);
			this.ToolStripButton2.Name = "ToolStripButton2";
			this.ToolStripButton2.Size = new System.Drawing.Size(23, 27);
			this.ToolStripButton2.Text = "Search";
			//
			//ToolStripSeparator2
			//
			this.ToolStripSeparator2.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
			this.ToolStripSeparator2.Name = "ToolStripSeparator2";
			this.ToolStripSeparator2.Size = new System.Drawing.Size(6, 30);
			//
			//ToolStripButton3
			//
			this.ToolStripButton3.Enabled = false;
			this.ToolStripButton3.Image = ((System.Drawing.Image)(resources.GetObject("ToolStripButton3.Image")));
			this.ToolStripButton3.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.ToolStripButton3.Margin = new System.Windows.Forms.Padding(3, 1, 0, 2);
			this.ToolStripButton3.Name = "ToolStripButton3";
			this.ToolStripButton3.Size = new System.Drawing.Size(95, 27);
			this.ToolStripButton3.Text = "Rate Website";
			//
			//ToolStripSeparator1
			//
			this.ToolStripSeparator1.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
			this.ToolStripSeparator1.Name = "ToolStripSeparator1";
			this.ToolStripSeparator1.Size = new System.Drawing.Size(6, 30);
			//
			//ToolStripLabel1
			//
			this.ToolStripLabel1.Name = "ToolStripLabel1";
			this.ToolStripLabel1.Size = new System.Drawing.Size(0, 27);
			//
			//ToolStripButton4
			//
			this.ToolStripButton4.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
			this.ToolStripButton4.ForeColor = System.Drawing.Color.Green;
			this.ToolStripButton4.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.ToolStripButton4.Margin = new System.Windows.Forms.Padding(3, 1, 0, 2);
			this.ToolStripButton4.Name = "ToolStripButton4";
			this.ToolStripButton4.Size = new System.Drawing.Size(45, 27);
			this.ToolStripButton4.Text = "Ready";
			this.ToolStripButton4.ToolTipText = "View report";
			//
			//upversep1
			//
			this.upversep1.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
			this.upversep1.Name = "upversep1";
			this.upversep1.Size = new System.Drawing.Size(6, 30);
			this.upversep1.Visible = false;
			//
			//upver1
			//
			this.upver1.Image = ((System.Drawing.Image)(resources.GetObject("upver1.Image")));
			this.upver1.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.upver1.Margin = new System.Windows.Forms.Padding(3, 1, 0, 2);
			this.upver1.Name = "upver1";
			this.upver1.Size = new System.Drawing.Size(144, 27);
			this.upver1.Text = "New version available!";
			this.upver1.Visible = false;
			//
			//SafeSearch1
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(96, 96);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.Color.Transparent;
			this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.Controls.Add(this.ToolStrip1);
			this.Margin = new System.Windows.Forms.Padding(0);
			this.Name = "SafeSearch1";
			this.Size = new System.Drawing.Size(700, 28);
			this.ToolStrip1.ResumeLayout(false);
			this.ToolStrip1.PerformLayout();
			this.ResumeLayout(false);
		}

		public override System.ComponentModel.IContainer GetContainer()
		{
			if (components == null)
				components = new System.ComponentModel.Container();
			return components;
		}

		public SafeSearch1()
		{
			OnBeforeShow += new EventHandler(SafeSearch1_OnBeforeShow);
			NavigateComplete2 += new ObroVik.IE.ADXIENavigateComplete2_EventHandler(SafeSearch1_NavigateComplete2);
			OnConnect += new ObroVik.IE.ADXIEConnect_EventHandler(SafeSearch1_OnConnect);
			cUrl = "";
			InitializeComponent();
		}

		public SafeSearch1(int mode) : base(mode)
		{
			OnBeforeShow += new EventHandler(SafeSearch1_OnBeforeShow);
			NavigateComplete2 += new ObroVik.IE.ADXIENavigateComplete2_EventHandler(SafeSearch1_NavigateComplete2);
			OnConnect += new ObroVik.IE.ADXIEConnect_EventHandler(SafeSearch1_OnConnect);
			cUrl = "";
			InitializeComponent();
		}
		private string cUrl;
		private BackgroundWorker currentWorker;

		public SHDocVw.WebBrowser IEApp
		{
			get
			{
				return (SHDocVw.WebBrowser)IEObj;
			}
		}

		public HTMLDocument HTMLDocument
		{
			get
			{
				return (HTMLDocument) HTMLDocumentObj;
			}
		}

		private void SafeSearch1_OnConnect(object sender, int threadId)
		{
			UpdateCheck();
			SSCheckIn();
		}

		private void ToolStripButton2_Click(System.Object sender, System.EventArgs e)
		{
			if (Operators.CompareString(searchq1.Text, "", false) != 0) {
				object arg1 = "http://www.siterating.example/search?q=" + Uri.EscapeDataString(searchq1.Text);
				object arg2 = System.Reflection.Missing.Value;
				object arg3 = System.Reflection.Missing.Value;
				object arg4 = System.Reflection.Missing.Value;
				object arg5 = System.Reflection.Missing.Value;
				IEApp.Navigate2 (ref arg1, ref arg2, ref arg3, ref arg4, ref arg5);
			}
		}

		private void ToolStripButton3_Click(System.Object sender, System.EventArgs e)
		{
			Uri url = new Uri(IEApp.LocationURL);
			if (Operators.CompareString(url.Host, "", false) != 0) {
				object arg1 = "http://www.siterating.example/add_rating?u=" + Uri.EscapeUriString(url.Host);
				object arg2 = System.Reflection.Missing.Value;
				object arg3 = System.Reflection.Missing.Value;
				object arg4 = System.Reflection.Missing.Value;
				object arg5 = System.Reflection.Missing.Value;
				IEApp.Navigate2 (ref arg1, ref arg2, ref arg3, ref arg4, ref arg5);
			}
		}

		private void ToolStripButton4_Click(System.Object sender, System.EventArgs e)
		{
			Uri url = new Uri(IEApp.LocationURL);
			if (Operators.CompareString(url.Host, "", false) != 0) {
				object arg1 = "http://www.siterating.example/view?u=" + Uri.EscapeUriString(url.Host);
				object arg2 = System.Reflection.Missing.Value;
				object arg3 = System.Reflection.Missing.Value;
				object arg4 = System.Reflection.Missing.Value;
				object arg5 = System.Reflection.Missing.Value;
				IEApp.Navigate2 (ref arg1, ref arg2, ref arg3, ref arg4, ref arg5);
			}
		}

		private void FeedbackToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
		{
			object arg1 = "http://www.siterating.example/feedback";
			object arg2 = System.Reflection.Missing.Value;
			object arg3 = System.Reflection.Missing.Value;
			object arg4 = System.Reflection.Missing.Value;
			object arg5 = System.Reflection.Missing.Value;
			IEApp.Navigate2 (ref arg1, ref arg2, ref arg3, ref arg4, ref arg5);
		}

		private void AboutToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
		{
			object arg1 = "http://www.siterating.example/about";
			object arg2 = System.Reflection.Missing.Value;
			object arg3 = System.Reflection.Missing.Value;
			object arg4 = System.Reflection.Missing.Value;
			object arg5 = System.Reflection.Missing.Value;
			IEApp.Navigate2 (ref arg1, ref arg2, ref arg3, ref arg4, ref arg5);
		}

		private void ToolStrip1_ItemClicked(object sender, System.Windows.Forms.ToolStripItemClickedEventArgs e)
		{
		}

		private void searchq1_KeyPress(System.Object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if (e.KeyChar == Strings.ChrW(13) && Operators.CompareString(searchq1.Text, "", false) != 0) {
				object arg1 = "http://www.siterating.example/search?q=" + Uri.EscapeDataString(searchq1.Text);
				object arg2 = System.Reflection.Missing.Value;
				object arg3 = System.Reflection.Missing.Value;
				object arg4 = System.Reflection.Missing.Value;
				object arg5 = System.Reflection.Missing.Value;
				IEApp.Navigate2 (ref arg1, ref arg2, ref arg3, ref arg4,ref arg5);
			}
		}

		public void goLoadUrl(string mUrl)
		{
			if (!mUrl.ToLower().Contains("about:") && Operators.CompareString(cUrl, mUrl, false) != 0) {
				cUrl = mUrl;
				ToolStripButton4.Text = "Loading ...";
				ToolStripLabel1.Text = "";
				ToolStripButton3.Enabled = false;
				ToolStripButton4.Image = ImageList2.Images[3];
				ToolStripButton4.ForeColor = System.Drawing.Color.Black;
				ToolStripButton4.Enabled = false;
				CheckUrl(mUrl);
			}
		}

		public void CheckUrl(string url)
		{
			try {
				Uri myUri = new Uri(url);
				if (Operators.CompareString(myUri.Host, "", false) != 0) {
					BackgroundWorker myBackgroundWorker = new BackgroundWorker();
					currentWorker = myBackgroundWorker;
					myBackgroundWorker.RunWorkerCompleted += JobDone;
					myBackgroundWorker.DoWork += DoJob;
					myBackgroundWorker.RunWorkerAsync(url);
				} else {
					currentWorker = null;
					ToolStripButton4.Image = ImageList2.Images[2];
					ToolStripButton4.Text = "Local file";
				}
			} catch (Exception ex) {
				ProjectData.SetProjectError(ex);
				Exception e = ex;
				ProjectData.ClearProjectError();
			}
		}

		public void SSCheckIn()
		{
			try {
				WebClient myWebClient = new WebClient();
				string value ="";
				RegistryKey MyRegKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\LorreRel\\SafeSearch", true);
				value = Conversions.ToString(MyRegKey.GetValue("id"));
				MyRegKey.Close();
				if (Operators.CompareString(value, "", false) != 0) {
					myWebClient.DownloadStringAsync(new Uri("http://www.lorrerel.example/stats/vercheck.php?browser=ie&user=" + value));
				}
			} catch (Exception ex) {
				ProjectData.SetProjectError(ex);
				Exception e = ex;
				ProjectData.ClearProjectError();
			}
		}

		public void UpdateCheck()
		{
			BackgroundWorker myBackgroundWorker = new BackgroundWorker();
			myBackgroundWorker.RunWorkerCompleted += UpdateCheckDone;
			myBackgroundWorker.DoWork += UpdateCheckWorker;
			myBackgroundWorker.RunWorkerAsync();
		}

		private void UpdateCheckDone(object sender, RunWorkerCompletedEventArgs e)
		{
			try {
				if (Operators.CompareString(e.Result.ToString(), "", false) != 0) {
					double mVer = double.Parse(e.Result.ToString(), CultureInfo.InvariantCulture);
					double lVer = 0.92;
					if (lVer < mVer) {
						upver1.Visible = true;
						upversep1.Visible = true;
					}
				}
			} catch (Exception ex) {
				ProjectData.SetProjectError(ex);
				Exception e2 = ex;
				ProjectData.ClearProjectError();
			}
		}

		public void UpdateCheckWorker(object sender, DoWorkEventArgs e)
		{
			try {
				WebRequest myRequest = WebRequest.Create("http://www.siterating.example/update/update_ie.txt");
				myRequest.Credentials = CredentialCache.DefaultCredentials;
				((HttpWebRequest) myRequest).UserAgent = "SafeSearch Client 0.9";
				WebResponse myResponse = myRequest.GetResponse();
				Stream Replystream = myResponse.GetResponseStream();
				StreamReader sr = new StreamReader(Replystream);
				string result = sr.ReadToEnd();
				sr.Close();
				Replystream.Close();
				myResponse.Close();
				e.Result = result;
			} catch (Exception ex) {
				ProjectData.SetProjectError(ex);
				Exception e2 = ex;
				e.Result = "";
				ProjectData.ClearProjectError();
			}
		}

		private void DoJob(object sender, DoWorkEventArgs e)
		{
			try {
				WebRequest myRequest = WebRequest.Create("http://www.siterating.example/api/ie.php");
				myRequest.Credentials = CredentialCache.DefaultCredentials;
				((HttpWebRequest) myRequest).UserAgent = "SafeSearch Client 0.9";
				myRequest.Method = "POST";
				string myDataString = "url=" + Uri.EscapeDataString(e.Argument.ToString());
				UTF8Encoding encoding = new UTF8Encoding();
				byte[] myData = encoding.GetBytes(myDataString);
				myRequest.ContentType = "application/x-www-form-urlencoded";
				myRequest.ContentLength = myData.Length;
				Stream Payloadstream = myRequest.GetRequestStream();
				Payloadstream.Write(myData, 0, myData.Length);
				Payloadstream.Close();
				WebResponse myResponse = myRequest.GetResponse();
				Payloadstream = myResponse.GetResponseStream();
				StreamReader sr = new StreamReader(Payloadstream);
				string result = sr.ReadToEnd();
				sr.Close();
				Payloadstream.Close();
				myResponse.Close();
				e.Result = result;
			} catch (Exception ex) {
				ProjectData.SetProjectError(ex);
				Exception e2 = ex;
				e.Result = "";
				ProjectData.ClearProjectError();
			}
		}

		private void JobDone(object sender, RunWorkerCompletedEventArgs e)
		{
			object ResultArray;
			if (!object.ReferenceEquals(sender, currentWorker)) {
				return;
			}
			try {
				if (Operators.CompareString(e.Result.ToString(), "", false) != 0) {
					ResultArray = e.Result.ToString().Split('|');
					ToolStripLabel1.Text = "Domain: " + Conversions.ToString(Operators.AddObject("", RuntimeHelpers.GetObjectValue(NewLateBinding.LateIndexGet(ResultArray, new object[] { 0 }, null))));
					ToolStripButton3.Enabled = true;
					ToolStripButton4.Text = Conversions.ToString(NewLateBinding.LateIndexGet(ResultArray, new object[] { 2 }, null));
					switch (Operators.ConditionalCompareObjectEqual(RuntimeHelpers.GetObjectValue(NewLateBinding.LateIndexGet(ResultArray, new object[] { 1 }, null)), "green", false)) {
						case true:
							ToolStripButton4.Image = ImageList2.Images[0];
							ToolStripButton4.ForeColor = System.Drawing.Color.Green;
							ToolStripButton4.Enabled = true;
							break;
						default:
							switch (Operators.ConditionalCompareObjectEqual(RuntimeHelpers.GetObjectValue(NewLateBinding.LateIndexGet(ResultArray, new object[] { 1 }, null)), "yellow", false)) {
								case true:
									ToolStripButton4.Image = ImageList2.Images[1];
									ToolStripButton4.ForeColor = System.Drawing.Color.DarkOrange;
									ToolStripButton4.Enabled = true;
									break;
								default:
									switch (Operators.ConditionalCompareObjectEqual(RuntimeHelpers.GetObjectValue(NewLateBinding.LateIndexGet(ResultArray, new object[] { 1 }, null)), "red", false)) {
										case true:
											ToolStripButton4.Image = ImageList2.Images[2];
											ToolStripButton4.ForeColor = System.Drawing.Color.Red;
											ToolStripButton4.Enabled = true;
											break;
										default:
											ToolStripButton4.Image = ImageList2.Images[3];
											ToolStripButton4.ForeColor = System.Drawing.Color.Black;
											ToolStripButton4.Enabled = false;
											break;
									}
									break;
							}
							break;
					}
				} else {
					ToolStripButton4.Image = ImageList2.Images[2];
					ToolStripButton4.ForeColor = System.Drawing.Color.Black;
					ToolStripButton4.Enabled = false;
					ToolStripButton4.Text = "Error: could not fetch data";
				}
			} catch (Exception ex) {
				ProjectData.SetProjectError(ex);
				Exception e2 = ex;
				ProjectData.ClearProjectError();
			}
		}

		private void SafeSearch1_OnBeforeShow(object sender, System.EventArgs e)
		{
			goLoadUrl(IEApp.LocationURL);
		}

		private void SafeSearch1_NavigateComplete2(ADXIENavigateComplete2EventArgs e)
		{
			goLoadUrl(IEApp.LocationURL);
		}

		private void ToolStripButton1_Click(System.Object sender, System.EventArgs e)
		{
			object arg1 = "http://www.siterating.example/toolbar/update.html";
			object arg2 = System.Reflection.Missing.Value;
			object arg3 = System.Reflection.Missing.Value;
			object arg4 = System.Reflection.Missing.Value;
			object arg5 = System.Reflection.Missing.Value;
			IEApp.Navigate2(ref arg1, ref arg2, ref arg3, ref arg4, ref arg5);
		}

		private void ToolStripContainer1_ContentPanel_Load(System.Object sender, System.EventArgs e)
		{
		}
	}
}
