using System.Reflection;

namespace DocumentExporterIE {
    public partial class IEModule {
        /// <summary>
        /// The settings command and context-menu item show the settings bar (DEIE_bar) in the browser.
        /// </summary>
        private void cmdSettings_OnClick(object sender, object htmlDoc) {
            this.ShowSettingsBar();
        }

        private void AdxieContextMenuCommandItem1_OnClick(object sender, object eventObject) {
            this.ShowSettingsBar();
        }

        private void ShowSettingsBar() {
            object clsid = typeof(DEIE_bar).GUID.ToString("B");
            object show = true;
            object size = Missing.Value;
            this.IEApp.ShowBrowserBar(ref clsid, ref show, ref size);
        }
    }
}
