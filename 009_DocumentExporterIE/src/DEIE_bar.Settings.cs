using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace DocumentExporterIE
{
    public partial class DEIE_bar
    {
        /// <summary>
        /// Selects the saved paper size and orientation; Letter and Portrait until some are saved.
        /// </summary>
        private void GetSettingsFromRegistry()
        {
            int index = cboPaperSize.FindStringExact(Conversions.ToString(modSaveToMHT.ReadSettings("PaperSize")));
            cboPaperSize.SelectedIndex = index >= 0 ? index : 0;
            if (Operators.CompareString(Conversions.ToString(modSaveToMHT.ReadSettings("Orientation")), "Landscape", false) == 0)
            {
                rbLandscape.Checked = true;
            }
            else
            {
                rbPortrait.Checked = true;
            }
        }

        private void SaveSettingsToRegistry()
        {
            modSaveToMHT.WriteSettings("PaperSize", cboPaperSize.Text);
            modSaveToMHT.WriteSettings("Orientation", rbLandscape.Checked ? "Landscape" : "Portrait");
        }
    }
}
