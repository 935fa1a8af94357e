using System;
using System.Windows.Forms;

namespace GuncellemeProgrami
{
    static class Program
    {
        public static string Tur = string.Empty;

        [STAThread]
        static void Main(string[] args)
        {
            Tur = string.Empty;

            if (args.Length > 0)
            {
                if (args[0] == "tur=exe")
                    Tur = "exe";

                else if (args[0] == "tur=masaustukisayolu")
                    Tur = "masaustukisayolu";

                else if (args[0] == "tur=halkpatch")
                    Tur = "halkpatch";

                else if (args[0] == "tur=")
                    Tur = "dll";

                else if (args[0].StartsWith("ihsanislem:"))
                    Tur = "ihsanislem";
            }

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            FrmGuncelleme frm = new FrmGuncelleme();
            if (Tur == "masaustukisayolu")
            {
                frm.MasaustuKisayolOlustur();
            }
            else if (Tur == "halkpatch")
            {
                frm.HalkPatchDegistir();
                Application.Run();
            }
            else if (Tur == "dll" || Tur == "exe")
            {
                frm.GuncellemeYap();
                Application.Run();
            }
            else if (Tur == "ihsanislem")
            {
                FrmGuncelleme.GarmemexIslemBildir(args[0]);
            }
            else
            {
                frm.Visible = true;
                Application.Run();
            }

        }
    }
}
