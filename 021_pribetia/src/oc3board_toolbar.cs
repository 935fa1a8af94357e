using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ObroVik.IE;

namespace pribetia
{
    /// <summary>
    /// The board's toolbar: the signed-in user and the user's files on the board, as the module
    /// reads them from the board's server. The module calls it from its worker threads.
    /// </summary>
    [ComVisible(true)]
    [GuidAttribute("AE867333-2D76-456F-A979-8817B7A650E2")]
    public class oc3board_toolbar : ADXIEToolbar
    {
        private ToolStripLabel userLabel;
        private ToolStripDropDownButton filesButton;

        public oc3board_toolbar()
        {
            userLabel = new ToolStripLabel();
            filesButton = new ToolStripDropDownButton("Файлы") { Enabled = false };
            ToolStrip toolStrip = new ToolStrip { Dock = DockStyle.Fill, GripStyle = ToolStripGripStyle.Hidden };
            toolStrip.Items.AddRange(new ToolStripItem[] { userLabel, filesButton });
            Controls.Add(toolStrip);
        }

        // The user's fields, as the <user> element of user.php holds them.
        public void updateUser(bool logged, Dictionary<string, string> user)
        {
            if (InvokeRequired)
            {
                Invoke(new Action(() => updateUser(logged, user)));
                return;
            }
            userLabel.Text = logged ? string.Join(" ", user.Values) : "Вход не выполнен";
            if (!logged)
            {
                filesButton.DropDownItems.Clear();
                filesButton.Enabled = false;
            }
        }

        // One entry per file, with the fields of its element in list.php?xml.
        public void updateList(List<Dictionary<string, string>> files)
        {
            if (InvokeRequired)
            {
                Invoke(new Action(() => updateList(files)));
                return;
            }
            filesButton.DropDownItems.Clear();
            foreach (Dictionary<string, string> file in files)
                filesButton.DropDownItems.Add(string.Join(" ", file.Values));
            filesButton.Enabled = files.Count > 0;
        }
    }
}
