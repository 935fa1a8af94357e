using System;
using System.Windows.Forms;
using ZendaRen.UI.Forms;

namespace ZendaRen.UI
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Both must run before the first window is created.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new DataScrapingForm());
        }
    }
}
