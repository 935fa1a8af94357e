using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace VelveTia
{
    /// <summary>
    /// The folder that holds the information store and the saved selection; set when the module
    /// connects.
    /// </summary>
    public static class InformationHelper
    {
        public static string InformationDirectory;
    }

    /// <summary>
    /// The page a command took its selection from: its title and address.
    /// </summary>
    public static class AnalysisHelper
    {
        public static string ProjectName;
        public static string FileName;
    }

    /// <summary>
    /// The add-on's message box.
    /// </summary>
    public static class MyXtraMessageBox
    {
        public static DialogResult Show(string text, string caption)
        {
            return MessageBox.Show(text, caption);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons)
        {
            return MessageBox.Show(text, caption, buttons);
        }
    }

    /// <summary>
    /// What SHGetFileInfo fills in.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    public struct SHFILEINFO
    {
        public System.IntPtr hIcon;
        public int iIcon;
        public uint dwAttributes;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string szDisplayName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
        public string szTypeName;
    }
}
