namespace PMP
{
    partial class frmBrowser
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.webBrowser1 = new System.Windows.Forms.WebBrowser();
            this.panel1 = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // webBrowser1
            // 
            this.webBrowser1.Location = new System.Drawing.Point(1, 1);
            this.webBrowser1.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.ScrollBarsEnabled = false;
            this.webBrowser1.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.webBrowser1_PreviewKeyDown);
            this.webBrowser1.Size = new System.Drawing.Size(570, 838);
            this.webBrowser1.TabIndex = 0;
            this.webBrowser1.Url = new System.Uri(string.Format("file:///{0}/../pmpPopupIE.html", System.Reflection.Assembly.GetExecutingAssembly().Location));
            string pmpDomain = null;
            if (optionPageData != null)
            {
                if (optionPageData[0] != null && optionPageData[1] != null)
                {
                    pmpDomain = optionPageData[0].ToString() + ":" + optionPageData[1].ToString();
                }
                if (optionPageData[10] == null)
                {
                    optionPageData[10] = "30";
                }
                if (optionPageData[11] == null)
                {
                    optionPageData[11] = "2";
                }
            }
            this.webBrowser1.Navigated += (sender, e) =>
            {
                if (optionPageData == null)
                {
                    return;
                }
                System.Windows.Forms.HtmlElement head = webBrowser1.Document.GetElementsByTagName("head")[0];
                System.Windows.Forms.HtmlElement script = webBrowser1.Document.CreateElement("script");
                mshtml.IHTMLScriptElement scriptElement = (mshtml.IHTMLScriptElement)script.DomElement;
                string orgList = null;
                string orgName = null;
                if (optionPageData[15] != null)
                {
                    if (optionPageData[15].ToString().Equals("True"))
                    {
                        orgList = optionPageData[9].ToString();
                        orgName = optionPageData[5].ToString();
                    }
                }
                else
                {
                    orgList = null;
                    orgName = null;
                }
                scriptElement.text = "function setJSVars() {authToken = '" + JsEscape(optionPageData[4].ToString()) + "';pmpDomain='" + JsEscape(pmpDomain) + "';username='" + JsEscape(optionPageData[8].ToString()) + "';orgList='" + JsEscape(orgList) + "';orgName='" + JsEscape(orgName) + "';userid='" + JsEscape(optionPageData[7].ToString()) + "';userRole='" + JsEscape(optionPageData[13].ToString()) + "';buildNumber='" + JsEscape(optionPageData[14].ToString()) + "';clipBoardTimeout='" + JsEscape(optionPageData[10].ToString()) + "';logoutTimeout='" + JsEscape(optionPageData[11].ToString()) + "';\n}";
                head.AppendChild(script);
                webBrowser1.Document.InvokeScript("setJSVars");
            };
            this.webBrowser1.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.webBrowser1_DocumentCompleted);
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(573, 840);
            this.panel1.TabIndex = 0;
            // 
            // frmBrowser
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(144F, 144F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(573, 717);
            this.Controls.Add(this.webBrowser1);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "frmBrowser";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmBrowser_KeyDown);
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "frmBrowser";
            this.Deactivate += new System.EventHandler(this.frmBrowser_Deactivate);
            this.Load += new System.EventHandler(this.frmBrowser_Load);
            this.Leave += new System.EventHandler(this.frmBrowser_Leave);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.WebBrowser webBrowser1;
        private System.Windows.Forms.Panel panel1;

        private static string JsEscape(string value)
        {
            if (value == null)
            {
                return null;
            }
            return value.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\"", "\\\"").Replace("\r", "\\r").Replace("\n", "\\n").Replace("\u2028", "\\u2028").Replace("\u2029", "\\u2029");
        }
    }
}
