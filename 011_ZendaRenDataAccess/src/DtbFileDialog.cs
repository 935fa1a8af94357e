using System;
using System.Windows.Forms;
using ZendaRen.DataModel;

namespace ZendaRen.DataAccess
{
    /// <summary>
    /// The "save data as" dialog. In the browser's protected mode it is the browser's own save
    /// dialog, which may name a file anywhere (the broker then moves the data there); otherwise
    /// the Windows Forms one.
    /// </summary>
    public class DtbFileDialog
    {
        public string Extention { get; set; }
        public string Filter { get; set; }
        public string FileName { get; set; }

        public DialogResult ShowDialog(IWin32Window owner)
        {
            if (WindowsApi.IsProtectedModeProcess())
            {
                uint state = 0;
                string path;
                int result = WindowsApi.IEShowSaveFileDialog((uint)owner.Handle.ToInt64(), FileName, null,
                    Filter.Replace('|', '\0') + "\0", Extention, 1,
                    WindowsApi.OFN_OVERWRITEPROMPT | WindowsApi.OFN_PATHMUSTEXIST, out path, ref state);
                if (result != WindowsApi.S_OK)
                    return DialogResult.Cancel;
                // Only the name is wanted: the broker writes the file.
                WindowsApi.IECancelSaveFile(state);
                FileName = path;
                return DialogResult.OK;
            }

            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.DefaultExt = Extention;
                dialog.Filter = Filter;
                dialog.FileName = FileName;
                DialogResult result = dialog.ShowDialog(owner);
                FileName = dialog.FileName;
                return result;
            }
        }

        public static string GetFileExtension(DataFormat dataFormat)
        {
            switch (dataFormat)
            {
                case DataFormat.CSV_UNICODE:
                case DataFormat.CSV_ASCII:
                    return "csv";
                case DataFormat.HTML:
                    return "html";
                case DataFormat.SQL:
                    return "sql";
                case DataFormat.XML:
                    return "xml";
                case DataFormat.JSON:
                    return "json";
                default:
                    return "txt";
            }
        }
    }
}
