using System;
using System.Drawing;
using System.Windows.Forms;
using PMP;

namespace PmpPopup
{
    /// <summary>
    /// Opens 022's popup for the server and user given, as the options page leaves them in the shared
    /// slots (host, port, user, token), and prints whether the user is still signed in when it closes.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            var shared = new SharedData1("MyIEOptionPage", 100000u, 100u);
            shared[0] = args[0];
            shared[1] = args[1];
            shared[8] = args[2];
            shared[4] = args[3];
            // The page's variables read these too: the user's id, role and the server's build.
            shared[7] = shared[7] ?? "";
            shared[13] = shared[13] ?? "";
            shared[14] = shared[14] ?? "";
            var popup = new frmBrowser(100, 100) { Location = new Point(100, 100) };
            popup.ShowDialog();
            Console.WriteLine("Signed in: " + !string.IsNullOrEmpty((string)shared[4]));
        }
    }
}
