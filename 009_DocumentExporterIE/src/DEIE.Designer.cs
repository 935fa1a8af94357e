namespace DocumentExporterIE
{
    public partial class DEIE
    {
        private global::System.Windows.Forms.ToolStrip _ToolStrip1;
        private global::System.Windows.Forms.SaveFileDialog _SaveFileDialog1;
        private global::System.Windows.Forms.ToolStripSplitButton _tbSave;
        private global::System.Windows.Forms.ToolStripMenuItem _SaveAsXPSToolStripMenuItem;
        private global::System.Windows.Forms.ToolStripMenuItem _SaveAsDOCToolStripMenuItem;
        private global::System.Windows.Forms.ToolStripMenuItem _SaveAsDOCSToolStripMenuItem;
        private global::System.Windows.Forms.ToolStripMenuItem _SaveAsRTFToolStripMenuItem;
        private global::System.Windows.Forms.ToolStripMenuItem _SaveODTToolStripMenuItem;
        private global::System.Windows.Forms.ToolStripSplitButton _tbForward;
        private global::System.Windows.Forms.ToolStripMenuItem _EmailAsXPSToolStripMenuItem;
        private global::System.Windows.Forms.ToolStripMenuItem _EmailAsDOCToolStripMenuItem;
        private global::System.Windows.Forms.ToolStripMenuItem _EmailAsDOCXToolStripMenuItem;
        private global::System.Windows.Forms.ToolStripMenuItem _EmailAsRTFToolStripMenuItem;
        private global::System.Windows.Forms.ToolStripMenuItem _EmailAsODTToolStripMenuItem;
        private global::System.Windows.Forms.ToolStripButton _tbHomePage;
        private global::System.Windows.Forms.ToolStripSeparator _ToolStripMenuItem1;
        private global::System.Windows.Forms.ToolStripMenuItem _AddToExistingPDFToolStripMenuItem;
        private global::System.Windows.Forms.OpenFileDialog _OpenFileDialog1;
        private global::System.ComponentModel.IContainer components;

        public override System.ComponentModel.IContainer GetContainer()
        {
            if (this.components == null)
                this.components = new System.ComponentModel.Container();
            return this.components;
        }

        [global::System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DEIE));
            this.ToolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tbSave = new System.Windows.Forms.ToolStripSplitButton();
            this.SaveAsXPSToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SaveAsDOCToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SaveAsDOCSToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SaveAsRTFToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SaveODTToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.AddToExistingPDFToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tbForward = new System.Windows.Forms.ToolStripSplitButton();
            this.EmailAsXPSToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.EmailAsDOCToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.EmailAsDOCXToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.EmailAsRTFToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.EmailAsODTToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tbHomePage = new System.Windows.Forms.ToolStripButton();
            this.SaveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.OpenFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.ToolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ToolStrip1
            // 
            this.ToolStrip1.BackColor = System.Drawing.Color.Transparent;
            this.ToolStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.ToolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.ToolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tbSave,
            this.tbForward,
            this.tbHomePage});
            this.ToolStrip1.Location = new System.Drawing.Point(14, 1);
            this.ToolStrip1.Name = "ToolStrip1";
            this.ToolStrip1.Size = new System.Drawing.Size(121, 25);
            this.ToolStrip1.Stretch = true;
            this.ToolStrip1.TabIndex = 0;
            this.ToolStrip1.Text = "ToolStrip1";
            // 
            // tbSave
            // 
            this.tbSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbSave.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.SaveAsXPSToolStripMenuItem,
            this.SaveAsDOCToolStripMenuItem,
            this.SaveAsDOCSToolStripMenuItem,
            this.SaveAsRTFToolStripMenuItem,
            this.SaveODTToolStripMenuItem,
            this.ToolStripMenuItem1,
            this.AddToExistingPDFToolStripMenuItem});
            this.tbSave.Image = ((System.Drawing.Image)(resources.GetObject("tbSave.Image")));
            this.tbSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbSave.Name = "tbSave";
            this.tbSave.Size = new System.Drawing.Size(32, 22);
            this.tbSave.Text = "Save as Portable Document (PDF)";
            this.tbSave.ToolTipText = "Save As Portable Document (PDF)";
            // 
            // SaveAsXPSToolStripMenuItem
            // 
            this.SaveAsXPSToolStripMenuItem.BackColor = System.Drawing.Color.Transparent;
            this.SaveAsXPSToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("SaveAsXPSToolStripMenuItem.Image")));
            this.SaveAsXPSToolStripMenuItem.Name = "SaveAsXPSToolStripMenuItem";
            this.SaveAsXPSToolStripMenuItem.Size = new System.Drawing.Size(270, 22);
            this.SaveAsXPSToolStripMenuItem.Text = "Save As Paper Specification (XPS)";
            // 
            // SaveAsDOCToolStripMenuItem
            // 
            this.SaveAsDOCToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("SaveAsDOCToolStripMenuItem.Image")));
            this.SaveAsDOCToolStripMenuItem.Name = "SaveAsDOCToolStripMenuItem";
            this.SaveAsDOCToolStripMenuItem.Size = new System.Drawing.Size(270, 22);
            this.SaveAsDOCToolStripMenuItem.Text = "Save As Word Document 97 (DOC)";
            // 
            // SaveAsDOCSToolStripMenuItem
            // 
            this.SaveAsDOCSToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("SaveAsDOCSToolStripMenuItem.Image")));
            this.SaveAsDOCSToolStripMenuItem.Name = "SaveAsDOCSToolStripMenuItem";
            this.SaveAsDOCSToolStripMenuItem.Size = new System.Drawing.Size(270, 22);
            this.SaveAsDOCSToolStripMenuItem.Text = "Save As Word Document 2007 (DOCX)";
            // 
            // SaveAsRTFToolStripMenuItem
            // 
            this.SaveAsRTFToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("SaveAsRTFToolStripMenuItem.Image")));
            this.SaveAsRTFToolStripMenuItem.Name = "SaveAsRTFToolStripMenuItem";
            this.SaveAsRTFToolStripMenuItem.Size = new System.Drawing.Size(270, 22);
            this.SaveAsRTFToolStripMenuItem.Text = "Save As Rich Text Document (RTF)";
            // 
            // SaveODTToolStripMenuItem
            // 
            this.SaveODTToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("SaveODTToolStripMenuItem.Image")));
            this.SaveODTToolStripMenuItem.Name = "SaveODTToolStripMenuItem";
            this.SaveODTToolStripMenuItem.Size = new System.Drawing.Size(270, 22);
            this.SaveODTToolStripMenuItem.Text = "Save As OpenDocument (ODT)";
            // 
            // ToolStripMenuItem1
            // 
            this.ToolStripMenuItem1.Name = "ToolStripMenuItem1";
            this.ToolStripMenuItem1.Size = new System.Drawing.Size(267, 6);
            // 
            // AddToExistingPDFToolStripMenuItem
            // 
            this.AddToExistingPDFToolStripMenuItem.Name = "AddToExistingPDFToolStripMenuItem";
            this.AddToExistingPDFToolStripMenuItem.Size = new System.Drawing.Size(270, 22);
            this.AddToExistingPDFToolStripMenuItem.Text = "Add to an existing PDF file ...";
            // 
            // tbForward
            // 
            this.tbForward.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbForward.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.EmailAsXPSToolStripMenuItem,
            this.EmailAsDOCToolStripMenuItem,
            this.EmailAsDOCXToolStripMenuItem,
            this.EmailAsRTFToolStripMenuItem,
            this.EmailAsODTToolStripMenuItem});
            this.tbForward.Image = ((System.Drawing.Image)(resources.GetObject("tbForward.Image")));
            this.tbForward.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbForward.Name = "tbForward";
            this.tbForward.Size = new System.Drawing.Size(32, 22);
            this.tbForward.Text = "Email As Portable Document (PDF)";
            // 
            // EmailAsXPSToolStripMenuItem
            // 
            this.EmailAsXPSToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("EmailAsXPSToolStripMenuItem.Image")));
            this.EmailAsXPSToolStripMenuItem.Name = "EmailAsXPSToolStripMenuItem";
            this.EmailAsXPSToolStripMenuItem.Size = new System.Drawing.Size(270, 22);
            this.EmailAsXPSToolStripMenuItem.Text = "Email As Paper Specification (XPS)";
            // 
            // EmailAsDOCToolStripMenuItem
            // 
            this.EmailAsDOCToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("EmailAsDOCToolStripMenuItem.Image")));
            this.EmailAsDOCToolStripMenuItem.Name = "EmailAsDOCToolStripMenuItem";
            this.EmailAsDOCToolStripMenuItem.Size = new System.Drawing.Size(270, 22);
            this.EmailAsDOCToolStripMenuItem.Text = "Email As Word Document 97 (DOC)";
            // 
            // EmailAsDOCXToolStripMenuItem
            // 
            this.EmailAsDOCXToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("EmailAsDOCXToolStripMenuItem.Image")));
            this.EmailAsDOCXToolStripMenuItem.Name = "EmailAsDOCXToolStripMenuItem";
            this.EmailAsDOCXToolStripMenuItem.Size = new System.Drawing.Size(270, 22);
            this.EmailAsDOCXToolStripMenuItem.Text = "Email As Word Document 2007 (DOCX)";
            // 
            // EmailAsRTFToolStripMenuItem
            // 
            this.EmailAsRTFToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("EmailAsRTFToolStripMenuItem.Image")));
            this.EmailAsRTFToolStripMenuItem.Name = "EmailAsRTFToolStripMenuItem";
            this.EmailAsRTFToolStripMenuItem.Size = new System.Drawing.Size(270, 22);
            this.EmailAsRTFToolStripMenuItem.Text = "Email As Rich Text Document (RTF)";
            // 
            // EmailAsODTToolStripMenuItem
            // 
            this.EmailAsODTToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("EmailAsODTToolStripMenuItem.Image")));
            this.EmailAsODTToolStripMenuItem.Name = "EmailAsODTToolStripMenuItem";
            this.EmailAsODTToolStripMenuItem.Size = new System.Drawing.Size(270, 22);
            this.EmailAsODTToolStripMenuItem.Text = "Email As OpenDocument (ODT)";
            // 
            // tbHomePage
            // 
            this.tbHomePage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbHomePage.Image = ((System.Drawing.Image)(resources.GetObject("tbHomePage.Image")));
            this.tbHomePage.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbHomePage.Name = "tbHomePage";
            this.tbHomePage.Size = new System.Drawing.Size(23, 22);
            this.tbHomePage.Text = "Visit homepage";
            this.tbHomePage.ToolTipText = "Visit homepage for \'Document Exporter for Internet Explorer\'";
            // 
            // DEIE
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.Controls.Add(this.ToolStrip1);
            this.Name = "DEIE";
            this.Size = new System.Drawing.Size(773, 24);
            this.ToolStrip1.ResumeLayout(false);
            this.ToolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #region Add-in Express automatic code

        internal virtual global::System.Windows.Forms.ToolStrip ToolStrip1
        {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return this._ToolStrip1;
            }

            [global::System.Diagnostics.DebuggerNonUserCode(), global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                this._ToolStrip1 = value;
            }
        }
        internal virtual global::System.Windows.Forms.SaveFileDialog SaveFileDialog1
        {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return this._SaveFileDialog1;
            }

            [global::System.Diagnostics.DebuggerNonUserCode(), global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                this._SaveFileDialog1 = value;
            }
        }
        internal virtual global::System.Windows.Forms.ToolStripSplitButton tbSave
        {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return this._tbSave;
            }

            [global::System.Diagnostics.DebuggerNonUserCode(), global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                global::System.EventHandler obj_Event = this.tbSave_ButtonClick;
                if ((this._tbSave != null))
                {
                    this._tbSave.ButtonClick -= obj_Event;
                }
                this._tbSave = value;
                if ((this._tbSave != null))
                {
                    this._tbSave.ButtonClick += obj_Event;
                }
            }
        }
        internal virtual global::System.Windows.Forms.ToolStripMenuItem SaveAsXPSToolStripMenuItem
        {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return this._SaveAsXPSToolStripMenuItem;
            }

            [global::System.Diagnostics.DebuggerNonUserCode(), global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                global::System.EventHandler obj_Event = this.SaveAsXPSToolStripMenuItem_Click;
                if ((this._SaveAsXPSToolStripMenuItem != null))
                {
                    this._SaveAsXPSToolStripMenuItem.Click -= obj_Event;
                }
                this._SaveAsXPSToolStripMenuItem = value;
                if ((this._SaveAsXPSToolStripMenuItem != null))
                {
                    this._SaveAsXPSToolStripMenuItem.Click += obj_Event;
                }
            }
        }
        internal virtual global::System.Windows.Forms.ToolStripMenuItem SaveAsDOCToolStripMenuItem
        {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return this._SaveAsDOCToolStripMenuItem;
            }

            [global::System.Diagnostics.DebuggerNonUserCode(), global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                global::System.EventHandler obj_Event = this.SaveAsDOCToolStripMenuItem_Click;
                if ((this._SaveAsDOCToolStripMenuItem != null))
                {
                    this._SaveAsDOCToolStripMenuItem.Click -= obj_Event;
                }
                this._SaveAsDOCToolStripMenuItem = value;
                if ((this._SaveAsDOCToolStripMenuItem != null))
                {
                    this._SaveAsDOCToolStripMenuItem.Click += obj_Event;
                }
            }
        }
        internal virtual global::System.Windows.Forms.ToolStripMenuItem SaveAsDOCSToolStripMenuItem
        {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return this._SaveAsDOCSToolStripMenuItem;
            }

            [global::System.Diagnostics.DebuggerNonUserCode(), global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                global::System.EventHandler obj_Event = this.SaveAsDOCSToolStripMenuItem_Click;
                if ((this._SaveAsDOCSToolStripMenuItem != null))
                {
                    this._SaveAsDOCSToolStripMenuItem.Click -= obj_Event;
                }
                this._SaveAsDOCSToolStripMenuItem = value;
                if ((this._SaveAsDOCSToolStripMenuItem != null))
                {
                    this._SaveAsDOCSToolStripMenuItem.Click += obj_Event;
                }
            }
        }
        internal virtual global::System.Windows.Forms.ToolStripMenuItem SaveAsRTFToolStripMenuItem
        {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return this._SaveAsRTFToolStripMenuItem;
            }

            [global::System.Diagnostics.DebuggerNonUserCode(), global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                global::System.EventHandler obj_Event = this.SaveAsRTFToolStripMenuItem_Click;
                if ((this._SaveAsRTFToolStripMenuItem != null))
                {
                    this._SaveAsRTFToolStripMenuItem.Click -= obj_Event;
                }
                this._SaveAsRTFToolStripMenuItem = value;
                if ((this._SaveAsRTFToolStripMenuItem != null))
                {
                    this._SaveAsRTFToolStripMenuItem.Click += obj_Event;
                }
            }
        }
        internal virtual global::System.Windows.Forms.ToolStripMenuItem SaveODTToolStripMenuItem
        {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return this._SaveODTToolStripMenuItem;
            }

            [global::System.Diagnostics.DebuggerNonUserCode(), global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                global::System.EventHandler obj_Event = this.SaveODTToolStripMenuItem_Click;
                if ((this._SaveODTToolStripMenuItem != null))
                {
                    this._SaveODTToolStripMenuItem.Click -= obj_Event;
                }
                this._SaveODTToolStripMenuItem = value;
                if ((this._SaveODTToolStripMenuItem != null))
                {
                    this._SaveODTToolStripMenuItem.Click += obj_Event;
                }
            }
        }
        internal virtual global::System.Windows.Forms.ToolStripSplitButton tbForward
        {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return this._tbForward;
            }

            [global::System.Diagnostics.DebuggerNonUserCode(), global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                global::System.EventHandler obj_Event = this.tbForward_ButtonClick;
                if ((this._tbForward != null))
                {
                    this._tbForward.ButtonClick -= obj_Event;
                }
                this._tbForward = value;
                if ((this._tbForward != null))
                {
                    this._tbForward.ButtonClick += obj_Event;
                }
            }
        }
        internal virtual global::System.Windows.Forms.ToolStripMenuItem EmailAsXPSToolStripMenuItem
        {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return this._EmailAsXPSToolStripMenuItem;
            }

            [global::System.Diagnostics.DebuggerNonUserCode(), global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                global::System.EventHandler obj_Event = this.EmailAsXPSToolStripMenuItem_Click;
                if ((this._EmailAsXPSToolStripMenuItem != null))
                {
                    this._EmailAsXPSToolStripMenuItem.Click -= obj_Event;
                }
                this._EmailAsXPSToolStripMenuItem = value;
                if ((this._EmailAsXPSToolStripMenuItem != null))
                {
                    this._EmailAsXPSToolStripMenuItem.Click += obj_Event;
                }
            }
        }
        internal virtual global::System.Windows.Forms.ToolStripMenuItem EmailAsDOCToolStripMenuItem
        {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return this._EmailAsDOCToolStripMenuItem;
            }

            [global::System.Diagnostics.DebuggerNonUserCode(), global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                global::System.EventHandler obj_Event = this.EmailAsDOCToolStripMenuItem_Click;
                if ((this._EmailAsDOCToolStripMenuItem != null))
                {
                    this._EmailAsDOCToolStripMenuItem.Click -= obj_Event;
                }
                this._EmailAsDOCToolStripMenuItem = value;
                if ((this._EmailAsDOCToolStripMenuItem != null))
                {
                    this._EmailAsDOCToolStripMenuItem.Click += obj_Event;
                }
            }
        }
        internal virtual global::System.Windows.Forms.ToolStripMenuItem EmailAsDOCXToolStripMenuItem
        {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return this._EmailAsDOCXToolStripMenuItem;
            }

            [global::System.Diagnostics.DebuggerNonUserCode(), global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                global::System.EventHandler obj_Event = this.EmailAsDOCXToolStripMenuItem_Click;
                if ((this._EmailAsDOCXToolStripMenuItem != null))
                {
                    this._EmailAsDOCXToolStripMenuItem.Click -= obj_Event;
                }
                this._EmailAsDOCXToolStripMenuItem = value;
                if ((this._EmailAsDOCXToolStripMenuItem != null))
                {
                    this._EmailAsDOCXToolStripMenuItem.Click += obj_Event;
                }
            }
        }
        internal virtual global::System.Windows.Forms.ToolStripMenuItem EmailAsRTFToolStripMenuItem
        {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return this._EmailAsRTFToolStripMenuItem;
            }

            [global::System.Diagnostics.DebuggerNonUserCode(), global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                global::System.EventHandler obj_Event = this.EmailAsRTFToolStripMenuItem_Click;
                if ((this._EmailAsRTFToolStripMenuItem != null))
                {
                    this._EmailAsRTFToolStripMenuItem.Click -= obj_Event;
                }
                this._EmailAsRTFToolStripMenuItem = value;
                if ((this._EmailAsRTFToolStripMenuItem != null))
                {
                    this._EmailAsRTFToolStripMenuItem.Click += obj_Event;
                }
            }
        }
        internal virtual global::System.Windows.Forms.ToolStripMenuItem EmailAsODTToolStripMenuItem
        {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return this._EmailAsODTToolStripMenuItem;
            }

            [global::System.Diagnostics.DebuggerNonUserCode(), global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                global::System.EventHandler obj_Event = this.EmailAsODTToolStripMenuItem_Click;
                if ((this._EmailAsODTToolStripMenuItem != null))
                {
                    this._EmailAsODTToolStripMenuItem.Click -= obj_Event;
                }
                this._EmailAsODTToolStripMenuItem = value;
                if ((this._EmailAsODTToolStripMenuItem != null))
                {
                    this._EmailAsODTToolStripMenuItem.Click += obj_Event;
                }
            }
        }
        internal virtual global::System.Windows.Forms.ToolStripButton tbHomePage
        {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return this._tbHomePage;
            }

            [global::System.Diagnostics.DebuggerNonUserCode(), global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                global::System.EventHandler obj_Event = this.tbHomePage_Click;
                if ((this._tbHomePage != null))
                {
                    this._tbHomePage.Click -= obj_Event;
                }
                this._tbHomePage = value;
                if ((this._tbHomePage != null))
                {
                    this._tbHomePage.Click += obj_Event;
                }
            }
        }
        internal virtual global::System.Windows.Forms.ToolStripSeparator ToolStripMenuItem1
        {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return this._ToolStripMenuItem1;
            }

            [global::System.Diagnostics.DebuggerNonUserCode(), global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                this._ToolStripMenuItem1 = value;
            }
        }
        internal virtual global::System.Windows.Forms.ToolStripMenuItem AddToExistingPDFToolStripMenuItem
        {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return this._AddToExistingPDFToolStripMenuItem;
            }

            [global::System.Diagnostics.DebuggerNonUserCode(), global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                global::System.EventHandler obj_Event = this.AddToExistingPDFToolStripMenuItem_Click;
                if ((this._AddToExistingPDFToolStripMenuItem != null))
                {
                    this._AddToExistingPDFToolStripMenuItem.Click -= obj_Event;
                }
                this._AddToExistingPDFToolStripMenuItem = value;
                if ((this._AddToExistingPDFToolStripMenuItem != null))
                {
                    this._AddToExistingPDFToolStripMenuItem.Click += obj_Event;
                }
            }
        }
        internal virtual global::System.Windows.Forms.OpenFileDialog OpenFileDialog1
        {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return this._OpenFileDialog1;
            }

            [global::System.Diagnostics.DebuggerNonUserCode(), global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                this._OpenFileDialog1 = value;
            }
        }

        #endregion
    }
}
