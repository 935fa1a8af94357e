// Stands in for the controls of Telerik's WinForms controls (Telerik.WinControls.UI) that TelneVik's
// forms use, with only the members they call: each is the Windows Forms control of the same kind.
using System.ComponentModel;
using System.Windows.Forms;

namespace Telerik.WinControls.UI
{
    public class RadButton : Button, ISupportInitialize
    {
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    /// <summary>
    /// A label that sizes itself to its text.
    /// </summary>
    public class RadLabel : Label, ISupportInitialize
    {
        private readonly RootRadElement rootElement = new RootRadElement();

        public RadLabel()
        {
            AutoSize = true;
        }

        [Browsable(false)]
        public RootRadElement RootElement
        {
            get { return rootElement; }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class RadTextBox : TextBox
    {
    }

    public class RadTextBoxControl : TextBox
    {
    }

    public class RadCheckBox : CheckBox
    {
    }

    public class RadGroupBox : GroupBox
    {
    }

    public class RadProgressBar : ProgressBar
    {
    }

    /// <summary>
    /// A view of pages; each page is a panel with a title.
    /// </summary>
    public class RadPageView : Panel
    {
    }

    public class RadPageViewPage : Panel
    {
    }
}
