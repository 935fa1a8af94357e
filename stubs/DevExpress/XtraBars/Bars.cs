// Stands in for the bar items of DevExpress.XtraBars, with only the members that 023 uses: a button
// item with its caption and large glyph, enabled or not, whose ItemClick the ribbon stand-in raises
// when one of its buttons is clicked; and a Bar with its docking settings (023 attaches it to nothing).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(BarItem item)
        {
            Item = item;
        }

        public BarItem Item { get; }
    }

    public class BarItem : Component
    {
        private readonly List<ToolStripItem> links = new List<ToolStripItem>();
        private string caption;
        private bool enabled = true;

        public event ItemClickEventHandler ItemClick;

        public string Caption
        {
            get { return caption; }
            set
            {
                caption = value;
                foreach (ToolStripItem link in links)
                    link.Text = LinkText;
            }
        }

        public int Id { get; set; }

        public string Name { get; set; }

        public bool Enabled
        {
            get { return enabled; }
            set
            {
                enabled = value;
                foreach (ToolStripItem link in links)
                    link.Enabled = value;
            }
        }

        /// <summary>
        /// A button that shows the item in a ribbon and raises its ItemClick.
        /// </summary>
        internal virtual ToolStripItem CreateLink()
        {
            var button = new ToolStripButton(LinkText) { Name = Name, Enabled = Enabled };
            button.Click += (sender, e) =>
            {
                if (Enabled)
                    ItemClick?.Invoke(this, new ItemClickEventArgs(this));
            };
            links.Add(button);
            return button;
        }

        /// <summary>
        /// The caption as a button shows it.
        /// </summary>
        internal virtual string LinkText
        {
            get { return Caption; }
        }

        internal void ClearLinks()
        {
            links.Clear();
        }
    }

    public class BarButtonItem : BarItem
    {
        public Image LargeGlyph { get; set; }

        /// <summary>
        /// A large button shows its caption on two lines, broken at the space nearest the middle.
        /// </summary>
        internal override string LinkText
        {
            get
            {
                string caption = Caption ?? string.Empty;
                int middle = caption.Length / 2, best = -1;
                for (int i = 0; i < caption.Length; i++)
                    if (caption[i] == ' ' && (best < 0 || Math.Abs(i - middle) < Math.Abs(best - middle)))
                        best = i;
                return best < 0 ? caption : caption.Substring(0, best) + "\n" + caption.Substring(best + 1);
            }
        }

        internal override ToolStripItem CreateLink()
        {
            ToolStripItem button = base.CreateLink();
            button.Image = LargeGlyph;
            button.ImageScaling = ToolStripItemImageScaling.None;
            button.TextImageRelation = TextImageRelation.ImageAboveText;
            return button;
        }
    }

    public enum BarCanDockStyle
    {
        Top
    }

    public enum BarDockStyle
    {
        Top
    }

    public class Bar : Component
    {
        public string BarName { get; set; }
        public BarCanDockStyle CanDockStyle { get; set; }
        public int DockCol { get; set; }
        public int DockRow { get; set; }
        public BarDockStyle DockStyle { get; set; }
        public BarOptions OptionsBar { get; } = new BarOptions();
        public string Text { get; set; }
    }

    public class BarOptions
    {
        public bool AllowQuickCustomization { get; set; } = true;
    }
}
