// Stands in for the ribbon of DevExpress.XtraBars.Ribbon, with only the members that 023's lists set,
// built on Windows Forms: docked at the top, a strip of page headers (when they are shown) over a strip
// with the selected page's groups, each its caption and a button per item link. The quick access
// toolbar and the application button are not drawn.
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;

namespace DevExpress.XtraBars.Ribbon
{
    public enum ShowPageHeadersMode
    {
        Default,
        Show,
        Hide
    }

    public enum RibbonQuickAccessToolbarLocation
    {
        Default,
        Above,
        Below,
        Hidden
    }

    public class RibbonItemCollection : List<BarItem>
    {
    }

    public class RibbonPageCollection : List<RibbonPage>
    {
    }

    public class RibbonPageGroupCollection : List<RibbonPageGroup>
    {
    }

    public class RibbonQuickAccessToolbar
    {
        public bool ShowCustomizeItem { get; set; } = true;
    }

    public class RibbonControl : Control, ISupportInitialize
    {
        private readonly ToolStrip headers = new ToolStrip { Dock = DockStyle.Top, GripStyle = ToolStripGripStyle.Hidden };
        private readonly ToolStrip page = new ToolStrip { Dock = DockStyle.Fill, GripStyle = ToolStripGripStyle.Hidden, AutoSize = false };
        private RibbonPage selectedPage;
        private ShowPageHeadersMode showPageHeadersMode;

        public RibbonControl()
        {
            Dock = DockStyle.Top;
            Controls.Add(page);
            Controls.Add(headers);
        }

        public string ApplicationButtonText { get; set; }
        public BarButtonItem ExpandCollapseItem { get; } = new BarButtonItem();
        public RibbonItemCollection Items { get; } = new RibbonItemCollection();
        public int MaxItemId { get; set; }
        public RibbonPageCollection Pages { get; } = new RibbonPageCollection();
        public bool ShowToolbarCustomizeItem { get; set; }
        public RibbonQuickAccessToolbar Toolbar { get; } = new RibbonQuickAccessToolbar();
        public RibbonQuickAccessToolbarLocation ToolbarLocation { get; set; }

        public RibbonPage SelectedPage
        {
            get { return selectedPage; }
            set
            {
                selectedPage = value;
                Build();
            }
        }

        public ShowPageHeadersMode ShowPageHeadersMode
        {
            get { return showPageHeadersMode; }
            set
            {
                showPageHeadersMode = value;
                Build();
            }
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
            Build();
        }

        protected override void OnHandleCreated(System.EventArgs e)
        {
            base.OnHandleCreated(e);
            Build();
        }

        private void Build()
        {
            BackColor = headers.BackColor = page.BackColor = UserLookAndFeel.Default.BackColor;
            headers.Items.Clear();
            headers.Visible = showPageHeadersMode != ShowPageHeadersMode.Hide;
            foreach (RibbonPage p in Pages)
            {
                RibbonPage target = p;
                var header = new ToolStripButton(p.Text) { Checked = p == selectedPage };
                header.Click += (sender, e) => SelectedPage = target;
                headers.Items.Add(header);
            }
            foreach (BarItem item in Items)
                item.ClearLinks();
            page.Items.Clear();
            if (selectedPage == null)
                return;
            foreach (RibbonPageGroup group in selectedPage.Groups)
            {
                if (page.Items.Count > 0)
                    page.Items.Add(new ToolStripSeparator());
                page.Items.Add(new ToolStripLabel(group.Text) { ForeColor = SystemColors.GrayText });
                foreach (BarItem item in group.ItemLinks)
                    page.Items.Add(item.CreateLink());
            }
        }
    }

    public class RibbonPage : Component
    {
        public RibbonPageGroupCollection Groups { get; } = new RibbonPageGroupCollection();
        public string Name { get; set; }
        public string Text { get; set; }
    }

    public class RibbonPageGroup : Component
    {
        public bool AllowTextClipping { get; set; } = true;
        public List<BarItem> ItemLinks { get; } = new List<BarItem>();
        public string Name { get; set; }
        public bool ShowCaptionButton { get; set; } = true;
        public string Text { get; set; }
    }
}
