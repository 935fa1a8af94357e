/*
 * Implements a component that is hidden from the designer and toolbox, and holds a collection of
 * command bar controls, a module reference and an identifying tag. The constructor creates the
 * collection, passing in this bar, and stamps the tag with a new GUID. Disposing the bar disposes
 * whichever collection it holds at that moment.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ObroVik.IE
{
    #region ADXIECustomCommandBar

    [DesignTimeVisible(false), ComVisible(false), ToolboxItem(false)]
    internal class ADXIECustomCommandBar : System.ComponentModel.Component
    {
        private bool disposed = false;

        private ADXIECommandBarControlCollection controls;
        private ADXIEModule ieModule;

        private string commandBarTag = string.Empty;

        public ADXIECustomCommandBar()
        {
            this.InitializeComponent();
        }

        public ADXIECustomCommandBar(System.ComponentModel.IContainer container)
        {
            // Adding to the container first means that disposing the container will also dispose
            // this bar and its controls.
            container.Add(this);
            this.InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            // The flag limits cleanup to one run, and a call with disposing false never touches
            // the managed collection.
            if (disposing && !disposed)
            {
                disposed = true;
                if (controls != null)
                {
                    controls.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The tag is a new GUID in uppercase invariant form, a 36-character hyphenated string, so
        /// each instance starts with its own tag.
        /// </summary>
        private void InitializeComponent()
        {
            controls = new ADXIECommandBarControlCollection(this);
            commandBarTag = Guid.NewGuid().ToString().ToUpper(System.Globalization.CultureInfo.InvariantCulture);
        }

        internal ADXIECommandBarControlCollection GetControls()
        {
            return controls;
        }

        /// <summary>
        /// Whichever collection is set last is the one that Dispose will dispose.
        /// </summary>
        internal void SetControls(ADXIECommandBarControlCollection collection)
        {
            controls = collection;
        }

        #region Properties

        [DefaultValue("")]
        [Browsable(false)]
        public string CommandBarTag
        {
            get { return commandBarTag; }
            set
            {
                // A null or empty value is ignored, so the tag keeps its previous value and the
                // getter never returns null.
                if (value != string.Empty && value != null)
                {
                    commandBarTag = value;
                }
            }
        }

        internal ADXIEModule IEModule
        {
            get { return ieModule; }
            set { ieModule = value; }
        }
        #endregion
    }
    #endregion
}
