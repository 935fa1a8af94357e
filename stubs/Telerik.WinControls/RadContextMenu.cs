// Stands in for RadContextMenu, RadMenuItem and RadMenuSeparatorItem of Telerik's WinForms controls
// (Telerik.WinControls.UI), with only the members that TelneVik calls: a Windows Forms context menu.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Telerik.WinControls.UI
{
    public class RadContextMenu : Component
    {
        private readonly ContextMenuStrip menu = new ContextMenuStrip();

        public ToolStripItemCollection Items
        {
            get { return menu.Items; }
        }

        /// <summary>
        /// Opens the menu at a point of the control's client area.
        /// </summary>
        public void Show(Control control, Point point)
        {
            menu.Show(control, point);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                menu.Dispose();
            base.Dispose(disposing);
        }
    }

    public class RadMenuItem : ToolStripMenuItem
    {
    }

    public class RadMenuSeparatorItem : ToolStripSeparator
    {
    }
}
