/*
 * Shows the collected records in a filterable grid, bound through a BindingSource to a DataTable
 * built from SharedData.CollectedData, with a strip of the current row's images and a delete
 * column. OnAttach rebuilds the table and columns and subscribes the click and filter-timer
 * handlers; OnDettach removes each of these, so the two are meant to be called in pairs. A polling
 * timer turns the filter box text into a LIKE expression over the non-image columns, and moving
 * the current row redraws the previews. Deleting a row removes it from both the table and
 * DataPages so their indexes stay aligned.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using System.IO;
using ZendaRen.DataModel;

namespace ZendaRen.UI.Controls
{
    public partial class ShowDataPage : BasePage
    {
        /// <summary>
        /// Created once and re-added by each PrepareDataFridView, since clearing the grid's columns
        /// removes it.
        /// </summary>
        DataGridViewImageColumn DeleteButtonColumn;

        private DataTable DataPagesTable { get; set; }
        public ShowDataPage()
            : base()
        {
            InitializeComponent();

            this.DeleteButtonColumn = new DataGridViewImageColumn();
            DeleteButtonColumn.FillWeight = 20;
            DeleteButtonColumn.HeaderText = "";
            DeleteButtonColumn.Image = Properties.Resources.delete;
            DeleteButtonColumn.MinimumWidth = 32;
            // Not below MinimumWidth: .NET raises a smaller width to it, Mono refuses one.
            DeleteButtonColumn.Width = 32;
            DeleteButtonColumn.Name = "DeleteButtonColumn";
            DeleteButtonColumn.Resizable = DataGridViewTriState.False;
            DeleteButtonColumn.ToolTipText = "Delete Row";

            DataPagesTable = new DataTable("DataPages");

        }

        public override void OnAttach()
        {
            // The edit button only appears when the wizard also hosts the field-marking page it
            // leads to.
            buttonEdit.Visible = this.HostPanel.ContainsPage(PageType.MarkDataFields);
            try
            {
                if (this.ParentForm != null)
                    this.ParentForm.BringToFront();

                // The grid is rebuilt before TableHasImages, which reads the new table's columns;
                // the preview pane stays collapsed when no column holds images.
                PrepareDataFridView();

                this.splitContainer.Panel2Collapsed = !TableHasImages();

                // Removed again in OnDettach; attaching twice without detaching would run each
                // handler twice.
                this.timerApplyFilter.Tick += new EventHandler(timerApplyFilter_Tick);
                this.dataGridViewPages.CellClick += new DataGridViewCellEventHandler(dataGridViewPages_CellClick);
                this.labelRowCount.Text = this.SharedData.CollectedData.DataPages.Count.ToString();
            }
            catch (Exception ex)
            {
                // A failure is shown to the user, and base.OnAttach and the filter timer still
                // run.
                ShowException(ex);
            }

            base.OnAttach();
            timerApplyFilter.Enabled = true;
        }
        public override void OnDettach()
        {
            timerApplyFilter.Tick -= timerApplyFilter_Tick;
            this.dataGridViewPages.CellClick -= dataGridViewPages_CellClick;

            // Rows, columns (the delete column among them) and the binding are all dropped, so the
            // next attach starts from a new table.
            if (DataPagesTable != null)
            {
                DataPagesTable.Clear();
            }

            dataGridViewPages.Columns.Clear();
            this.dataPagesBindingSource.DataSource = null;

            this.timerApplyFilter.Enabled = false;
        }

        private void PrepareDataFridView()
        {
            // Columns and both bindings are reset first so generated columns of the previous table
            // don't remain beside the new ones.
            this.dataGridViewPages.Columns.Clear();
            this.dataGridViewPages.DataSource = null;
            this.dataPagesBindingSource.DataSource = null;

            if (SharedData.CollectedData != null)
            {
                DataPagesTable = SharedData.CollectedData.ToDataTable();
                this.dataPagesBindingSource.DataSource = DataPagesTable;
                this.dataGridViewPages.DataSource = this.dataPagesBindingSource;

                // Adjust size

                foreach (DataGridViewColumn column in dataGridViewPages.Columns)
                {
                    // Generated columns are capped at 120 pixels; image columns are then set to 60
                    // whatever their width, and link columns get dark blue text.
                    if (column.Width > 120)
                    {
                        column.Width = 120;
                    }

                    column.Resizable = DataGridViewTriState.True;
                    if (IsImage(DataPagesTable.Columns[column.DataPropertyName]))
                    {
                        column.Width = 60;
                    }
                    if (IsHRef(DataPagesTable.Columns[column.DataPropertyName]))
                    {
                        column.DefaultCellStyle.ForeColor = System.Drawing.Color.DarkBlue;
                    }


                }

            }

            // Count - 1 puts the delete column rightmost: with three data columns it becomes index
            // 3 and shows fourth.
            this.dataGridViewPages.Columns.Add(DeleteButtonColumn);
            DeleteButtonColumn.DisplayIndex = this.dataGridViewPages.Columns.Count - 1;

        }

        private void dataGridViewPages_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Header clicks report -1 for the row or column and are ignored.
            if (e.ColumnIndex < 0 || e.RowIndex < 0)
            {
                return;
            }

            if (this.dataGridViewPages.Columns[e.ColumnIndex] == DeleteButtonColumn)
            {
                DeleteDataPage(e.RowIndex);
            }
        }

        /// <summary>
        /// The table holds one row per record, in the order of DataPages, so the clicked row's
        /// place in the table is the record's position, whatever the filter shows.
        /// </summary>
        private void DeleteDataPage(int rowIndex)
        {
            // IndexOf must run before Rows.Remove, after which the row is no longer in the
            // collection and IndexOf returns -1.
            DataRow row = ((DataRowView)dataGridViewPages.Rows[rowIndex].DataBoundItem).Row;
            this.SharedData.CollectedData.DataPages.RemoveAt(DataPagesTable.Rows.IndexOf(row));
            DataPagesTable.Rows.Remove(row);
        }

        /// <summary>
        /// Clears the records, then switches to field marking; if the browser is not on the
        /// layout's startup page it first navigates there and waits one second through the delay
        /// timer, overriding the designer's 200 ms.
        /// </summary>
        private void buttonEditFields_Click(object sender, EventArgs e)
        {
            this.SharedData.CollectedData.DataPages.Clear();

            if (this.Explorer.LocationURL != this.SharedData.SiteLayout.StartupNavigation.Url)
            {
                object missing = System.Reflection.Missing.Value;
                Explorer.Navigate(this.SharedData.SiteLayout.StartupNavigation.Url, ref missing, ref missing, ref missing, ref missing);
                timerNavigationDelay.Interval = 1000;
                timerNavigationDelay.Enabled = true;

            }
            else
            {
                SetPage(PageType.MarkDataFields);
            }

        }

        private void timerNavigationDelay_Tick(object sender, EventArgs e)
        {
            // Disabled first so the timer fires once per navigation.
            timerNavigationDelay.Enabled = false;
            SetPage(PageType.MarkDataFields);
        }

        private void buttonSave_Click(object sender, EventArgs e)
        {
            this.SetPage(PageType.SaveData);
        }

        private void linkLabelClear_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.SharedData.CollectedData.DataPages.Clear();
            this.DataPagesTable.Clear();
        }

        private void dataPagesBindingSource_PositionChanged(object sender, EventArgs e)
        {
            ShowImages();
        }

        private void ShowImages()
        {
            // Clear only takes the boxes of the row shown before off the panel; disposing them
            // frees their window handles and lets their images go.
            foreach (PictureBox shown in this.picturePanel.Controls.OfType<PictureBox>().ToArray())
                shown.Dispose();
            this.picturePanel.Controls.Clear();

            // Position is -1 when no row is current, and then no previews are shown.
            if (dataPagesBindingSource.Position >= 0)
            {

                DataRow row = ((DataRowView)dataPagesBindingSource.Current).Row;
                foreach (DataColumn dc in DataPagesTable.Columns)
                {
                    if (IsImage(dc))
                    {
                        string imageAttr = row[dc].ToString();

                        if (!string.IsNullOrEmpty(imageAttr))
                        {
                            PictureBox pb = new PictureBox();
                            // Boxes are square and fill the panel's height less 2 pixels, e.g. 98
                            // by 98 in a 100-pixel panel; panels of 16 pixels or less are used in
                            // full.
                            pb.Height = picturePanel.Size.Height > 16 ? picturePanel.Size.Height - 2 : picturePanel.Size.Height;
                            pb.Width = pb.Height;

                            if (imageAttr.StartsWith("data:image"))
                            {
                                try
                                {
                                    // The part after the first comma is decoded as Base64; a value
                                    // that doesn't decode leaves the box without an image, but it
                                    // is still added.
                                    string s = Regex.Match(imageAttr, "data:image/(?<type>.+?),(?<data>.+)").Groups["data"].Value;
                                    byte[] sbytes = Convert.FromBase64String(s);

                                    // The stream stays open for as long as the image lives, as
                                    // Image.FromStream requires.
                                    MemoryStream ms = new MemoryStream(sbytes);
                                    Image image = Image.FromStream(ms, true);
                                    pb.Image = image;
                                }
                                catch
                                {
                                }


                            }
                            else
                            {
                                // Any other value is handed to PictureBox to load from, with
                                // InitialImage shown while it loads.
                                pb.ImageLocation = imageAttr;
                            }

                            pb.SizeMode = PictureBoxSizeMode.Zoom;
                            pb.InitialImage = ZendaRen.UI.Properties.Resources.processingbar;
                            this.picturePanel.Controls.Add(pb);
                        }
                    }
                }
            }
        }

        private static bool IsImage(DataColumn dc)
        {
            // The type test keeps a column without that extended property, or with a value of
            // another type, from failing the cast; such a column counts as no image.
            return (dc.ExtendedProperties["DataCaptureType"] is DataCaptureType && ((DataCaptureType)dc.ExtendedProperties["DataCaptureType"]) == DataCaptureType.Image);
        }

        private static bool IsHRef(DataColumn dc)
        {
            return (dc.ExtendedProperties["DataCaptureType"] is DataCaptureType && ((DataCaptureType)dc.ExtendedProperties["DataCaptureType"]) == DataCaptureType.Link);
        }

        private bool TableHasImages()
        {
            bool hasImages = false;
            foreach (DataColumn dc in DataPagesTable.Columns)
            {
                if (IsImage(dc))
                {
                    hasImages = true;
                    break;
                }
            }
            return hasImages;
        }

        private void timerApplyFilter_Tick(object sender, EventArgs e)
        {
            // Polled by the timer: the filter is rebuilt only when the text differs from the last
            // one applied, and the clear button shows only while there is text.
            if (this.searchString != textBoxFilter.Text)
            {
                this.searchString = textBoxFilter.Text;
                this.dataPagesBindingSource.Filter = CreateFilter(this.searchString);
                this.buttonDeleteFilter.Visible = !string.IsNullOrEmpty(this.searchString);

            }
        }

        private string searchString;

        /// <summary>
        /// Whitespace-only text gives null, which removes the filter. Otherwise each non-image
        /// column adds [Name] LIKE '*text*', joined by OR; if the last column is an image, the
        /// trailing OR is closed with the always-false 0=1. E.g. columns Title, Price, Photo and
        /// text a give "[Title] LIKE '*a*' OR [Price] LIKE '*a*' OR  0=1".
        /// </summary>
        private string CreateFilter(string p)
        {
            if (string.IsNullOrEmpty(p.Trim()))
            {
                return null;
            }

            string filter = "";
            if (DataPagesTable.Columns.Count > 0)
            {
                foreach (DataColumn dc in DataPagesTable.Columns)
                {
                    if (!IsImage(dc))
                    {
                        filter += string.Format("[{0}]", dc.ColumnName) + string.Format(" LIKE '*{0}*'", EscapeLikeValue(p));

                        if (DataPagesTable.Columns.IndexOf(dc) < DataPagesTable.Columns.Count - 1)
                        {
                            filter += " OR ";
                        }
                    }
                }
            }

            if (filter.EndsWith(" OR "))
            {
                filter += " 0=1";
            }

            return filter;


        }

        /// <summary>
        /// Makes the text literal inside a LIKE pattern: *, %, [ and ] are wrapped in brackets and
        /// a single quote is doubled, so "50%" becomes "50[%]" and "it's" becomes "it''s".
        /// </summary>
        private static string EscapeLikeValue(string value)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder(value.Length);
            foreach (char c in value)
            {
                switch (c)
                {
                    case '*':
                    case '%':
                    case '[':
                    case ']':
                        sb.Append('[').Append(c).Append(']');
                        break;
                    case '\'':
                        sb.Append("''");
                        break;
                    default:
                        sb.Append(c);
                        break;
                }
            }
            return sb.ToString();
        }

        private void buttonDeleteFilter_Click(object sender, EventArgs e)
        {
            // The filter timer sees the emptied box on its next tick and removes the filter.
            this.textBoxFilter.Clear();
        }


        private void checkBoxWrapText_CheckedChanged(object sender, EventArgs e)
        {
            this.dataGridViewPages.DefaultCellStyle.WrapMode = this.checkBoxWrapText.Checked ?
                DataGridViewTriState.True : DataGridViewTriState.False;
        }
    }
}
