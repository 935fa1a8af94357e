// Stands in for the tree list of DevExpress.XtraTreeList, with only the members that 023's lists use,
// built on a Windows Forms ListView in details view: one column per visible TreeListColumn (in
// VisibleIndex order) and one node per object of the DataSource, whose cells are the members named by
// the columns' FieldName. The rows are read again when an XPO collection stand-in is reloaded or its
// criteria change. As in a list without child nodes, the first node is focused after the first load,
// the focused row stays focused when the rows are read again, and a click focuses the node it lands
// on; there are no expand buttons.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
    public enum HitInfoType
    {
        None,
        Cell
    }

    public class TreeListHitInfo
    {
        internal TreeListHitInfo(HitInfoType hitInfoType)
        {
            HitInfoType = hitInfoType;
        }

        public HitInfoType HitInfoType { get; }
    }

    public class TreeListOptionsBehavior
    {
        public bool Editable { get; set; } = true;
    }

    public class TreeListOptionsSelection
    {
        public bool EnableAppearanceFocusedCell { get; set; } = true;
    }

    public class TreeListOptionsView
    {
        public bool ShowRoot { get; set; } = true;
    }

    public class TreeListColumnCollection : List<TreeListColumn>
    {
    }

    public class TreeList : Control, ISupportInitialize
    {
        private readonly ListView view = new ListView { View = View.Details, Dock = DockStyle.Fill, HideSelection = false, MultiSelect = false };
        private object dataSource;

        public TreeList()
        {
            Controls.Add(view);
            view.MouseDown += (sender, e) => OnMouseDown(e);
        }

        public TreeListColumnCollection Columns { get; } = new TreeListColumnCollection();
        public Rectangle CustomizationFormBounds { get; set; }
        public TreeListOptionsBehavior OptionsBehavior { get; } = new TreeListOptionsBehavior();
        public TreeListOptionsSelection OptionsSelection { get; } = new TreeListOptionsSelection();
        public TreeListOptionsView OptionsView { get; } = new TreeListOptionsView();

        public object DataSource
        {
            get { return dataSource; }
            set
            {
                if (dataSource is DevExpress.Xpo.XPCollection old)
                    old.Reset -= OnDataSourceReset;
                dataSource = value;
                if (dataSource is DevExpress.Xpo.XPCollection collection)
                    collection.Reset += OnDataSourceReset;
                if (IsHandleCreated)
                    Populate();
            }
        }

        /// <summary>
        /// The focused node; null when the list has none.
        /// </summary>
        public TreeListNode FocusedNode
        {
            get
            {
                ListViewItem item = view.FocusedItem ?? view.SelectedItems.Cast<ListViewItem>().FirstOrDefault();
                return (TreeListNode)item?.Tag;
            }
        }

        public TreeListHitInfo CalcHitInfo(Point pt)
        {
            ListViewHitTestInfo hit = view.HitTest(pt);
            return new TreeListHitInfo(hit.Item == null ? HitInfoType.None : HitInfoType.Cell);
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            Populate();
        }

        private void OnDataSourceReset(object sender, EventArgs e)
        {
            if (IsHandleCreated)
                Populate();
        }

        private void Populate()
        {
            int focused = view.FocusedItem != null ? view.FocusedItem.Index : 0;
            view.BeginUpdate();
            try
            {
                view.LabelEdit = OptionsBehavior.Editable;
                view.FullRowSelect = !OptionsSelection.EnableAppearanceFocusedCell;
                List<TreeListColumn> visible = Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex).ToList();
                view.Columns.Clear();
                foreach (TreeListColumn column in visible)
                    view.Columns.Add(column.Caption, column.Width, Alignment(column.AppearanceCell.Alignment));
                view.Items.Clear();
                if (dataSource is IEnumerable rows)
                {
                    foreach (object row in rows)
                    {
                        var node = new TreeListNode(row);
                        var item = new ListViewItem(visible.Select(c => Convert.ToString(node.GetValue(c.FieldName))).DefaultIfEmpty(string.Empty).ToArray()) { Tag = node };
                        view.Items.Add(item);
                    }
                }
                if (view.Items.Count > 0)
                {
                    ListViewItem item = view.Items[Math.Min(focused, view.Items.Count - 1)];
                    item.Selected = true;
                    item.Focused = true;
                }
            }
            finally
            {
                view.EndUpdate();
            }
        }

        private static HorizontalAlignment Alignment(HorzAlignment alignment)
        {
            return alignment == HorzAlignment.Center ? HorizontalAlignment.Center : alignment == HorzAlignment.Far ? HorizontalAlignment.Right : HorizontalAlignment.Left;
        }
    }
}

namespace DevExpress.XtraTreeList.Columns
{
    public class TreeListColumn
    {
        public AppearanceObject AppearanceCell { get; } = new AppearanceObject();
        public AppearanceObject AppearanceHeader { get; } = new AppearanceObject();
        public string Caption { get; set; }
        public string FieldName { get; set; }
        public string Name { get; set; }
        public bool Visible { get; set; }
        public int VisibleIndex { get; set; } = -1;
        public int Width { get; set; } = 75;
    }
}

namespace DevExpress.XtraTreeList.Nodes
{
    public class TreeListNode
    {
        private readonly object row;

        internal TreeListNode(object row)
        {
            this.row = row;
        }

        /// <summary>
        /// The row's member (property or field) of that name; null when it has none.
        /// </summary>
        public object GetValue(object columnID)
        {
            string name = Convert.ToString(columnID);
            Type type = row.GetType();
            System.Reflection.PropertyInfo property = type.GetProperty(name);
            if (property != null)
                return property.GetValue(row);
            return type.GetField(name)?.GetValue(row);
        }
    }
}
