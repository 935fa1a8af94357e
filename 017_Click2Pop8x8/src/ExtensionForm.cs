/*
 * A dialog that lists the phone and extension rows it is given and reports the one the user
 * clicks. Clicking a column header re-sorts the rows through ListViewColumnSorter. A click that
 * selects a single row stores that row's Tag in SelectedExtension and sets DialogResult to OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Timers;
using System.Windows.Forms;
using System.Drawing;

namespace Click2Pop8x8
{
	internal class ExtensionForm : Form
	{
		public int SelectedExtension
		{
			get { return selectedExtension; }
		}
		/// <summary>
		/// -1 means no row was chosen; it changes only when exactly one row is selected on a click.
		/// </summary>
		private int selectedExtension = -1;

		private ListViewColumnSorter lvwColumnSorter;

		private System.ComponentModel.IContainer components = null;
		private ListView listView1;
		private ColumnHeader columnHeader1;
		private ColumnHeader columnHeader2;
		private Label label1;

		public ExtensionForm(ListViewItem[] listViewItems)
		{
			InitializeComponent();
			// Each item's Tag must hold a boxed int, because listView1_Click casts it directly.
			listView1.Items.AddRange(listViewItems);

			// Create an instance of a ListView column sorter and assign it to the ListView control
			lvwColumnSorter = new ListViewColumnSorter();
			this.listView1.ListViewItemSorter = lvwColumnSorter;
		}

		private void listView1_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			// Clicking the current sort column flips its direction; any other column becomes the
			// sort key in ascending order, and Sort then reapplies the comparer.
			if (e.Column == lvwColumnSorter.SortColumn)
			{ // Reverse the current sort direction for this column
				lvwColumnSorter.Order =
					lvwColumnSorter.Order == SortOrder.Ascending
					? SortOrder.Descending : SortOrder.Ascending;
			}
			else
			{ // Set the column number that is to be sorted; default to ascending
				lvwColumnSorter.SortColumn = e.Column;
				lvwColumnSorter.Order = SortOrder.Ascending;
			}
			this.listView1.Sort();
		}

		private void listView1_Click(object sender, EventArgs e)
		{
			if (listView1.SelectedItems.Count == 1)
			{
				selectedExtension = (int)listView1.SelectedItems[0].Tag;
				// Setting DialogResult closes a form shown with ShowDialog and returns OK to the
				// caller.
				this.DialogResult = DialogResult.OK;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.listView1 = new ListView();
			this.columnHeader1 = new ColumnHeader();
			this.columnHeader2 = new ColumnHeader();
			this.label1 = new Label();
			this.SuspendLayout();
			// 
			// listView1
			// 
			this.listView1.Columns.AddRange(new ColumnHeader[] {
			this.columnHeader1,
			this.columnHeader2});
			this.listView1.FullRowSelect = true;
			this.listView1.GridLines = true;
			this.listView1.HideSelection = false;
			this.listView1.HoverSelection = true;
			this.listView1.Location = new Point(23, 36);
			this.listView1.MultiSelect = false;
			this.listView1.Name = "listView1";
			this.listView1.Size = new Size(184, 143);
			this.listView1.TabIndex = 1;
			this.listView1.UseCompatibleStateImageBehavior = false;
			this.listView1.View = View.Details;
			this.listView1.ColumnClick += new ColumnClickEventHandler(this.listView1_ColumnClick);
			this.listView1.Click += new EventHandler(this.listView1_Click);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Tag = "Text";
			this.columnHeader1.Text = "Phone";
			this.columnHeader1.Width = 95;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Tag = "Numeric";
			this.columnHeader2.Text = "Extension";
			this.columnHeader2.Width = 64;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new Point(8, 11);
			this.label1.Name = "label1";
			this.label1.Size = new Size(215, 13);
			this.label1.TabIndex = 7;
			this.label1.Text = "Please select the extension you wish to use.";
			// 
			// ExtensionForm
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(231, 191);
			this.ControlBox = false;
			this.Controls.Add(this.label1);
			this.Controls.Add(this.listView1);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.Name = "ExtensionForm";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Choose Extension";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
