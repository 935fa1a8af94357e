using System;
using System.Windows.Forms;
using ToolBarValbeza;

namespace ValbezaOptions
{
    /// <summary>
    /// Opens the Valbeza settings dialog and prints the figures it leaves when it closes.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main()
        {
            var dialog = new frmOpciones();
            dialog.ShowDialog();
            Console.WriteLine("Aceptar: " + dialog.Aceptar);
            Console.WriteLine("Refresco: " + dialog.Refresco);
            Console.WriteLine("TipoSistema: " + dialog.TipoSistema);
            Console.WriteLine("Disco: " + dialog.Disco);
            Console.WriteLine("Monitor: " + dialog.Monitor);
        }
    }
}
