using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace CyviVan
{
    /// <summary>
    /// Edits the MellaVik servers that GlobalData.GetServers gives: one row per server, its name and
    /// URL. OK saves the rows that have a URL with GlobalData.UpdateServersList; Cancel keeps the
    /// list as it was.
    /// </summary>
    public class SettingsForm : Form
    {
        private DataGridView serversGrid;
        private DataGridViewTextBoxColumn nameColumn;
        private DataGridViewTextBoxColumn urlColumn;
        private Button okButton;
        private Button cancelButton;

        public SettingsForm()
        {
            InitializeComponent();
            foreach (BdServer server in GlobalData.Instance.GetServers())
            {
                serversGrid.Rows.Add(server.Name, server.Url);
            }
        }

        private void InitializeComponent()
        {
            this.serversGrid = new DataGridView();
            this.nameColumn = new DataGridViewTextBoxColumn();
            this.urlColumn = new DataGridViewTextBoxColumn();
            this.okButton = new Button();
            this.cancelButton = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.serversGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // serversGrid
            // 
            this.serversGrid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.serversGrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.serversGrid.Columns.AddRange(new DataGridViewColumn[] { this.nameColumn, this.urlColumn });
            this.serversGrid.Location = new System.Drawing.Point(12, 12);
            this.serversGrid.Name = "serversGrid";
            this.serversGrid.RowHeadersWidth = 24;
            this.serversGrid.Size = new System.Drawing.Size(460, 200);
            this.serversGrid.TabIndex = 0;
            // 
            // nameColumn
            // 
            this.nameColumn.HeaderText = "Name";
            this.nameColumn.Name = "nameColumn";
            // 
            // urlColumn
            // 
            this.urlColumn.FillWeight = 200F;
            this.urlColumn.HeaderText = "Server URL";
            this.urlColumn.Name = "urlColumn";
            // 
            // okButton
            // 
            this.okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.okButton.Location = new System.Drawing.Point(316, 224);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 1;
            this.okButton.Text = "OK";
            this.okButton.Click += new EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(397, 224);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 2;
            this.cancelButton.Text = "Cancel";
            // 
            // SettingsForm
            // 
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(484, 259);
            this.Controls.Add(this.serversGrid);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SettingsForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "MellaVik Add-on Settings";
            ((System.ComponentModel.ISupportInitialize)(this.serversGrid)).EndInit();
            this.ResumeLayout(false);
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            List<BdServer> servers = new List<BdServer>();
            foreach (DataGridViewRow row in serversGrid.Rows)
            {
                string url = Convert.ToString(row.Cells[urlColumn.Index].Value).Trim();
                if (row.IsNewRow || url.Length == 0)
                {
                    continue;
                }
                BdServer server = new BdServer();
                server.Name = Convert.ToString(row.Cells[nameColumn.Index].Value).Trim();
                server.Url = url;
                servers.Add(server);
            }
            GlobalData.Instance.UpdateServersList(servers);
            DialogResult = DialogResult.OK;
        }
    }
}
