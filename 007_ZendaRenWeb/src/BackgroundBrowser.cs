/*
 * Subclasses the WinForms WebBrowser to keep a typed handle on the native SHDocVw control.
 * AttachInterfaces stores the ActiveX object when the control attaches it, and DetachInterfaces
 * drops it, so Explorer is null outside that span. Init only turns off script error dialogs.
 */
using System;
using System.ComponentModel;
using System.Security.Permissions;
using System.Windows.Forms;

namespace ZendaRen.Web
{
    public class BackgroundBrowser : WebBrowser
    {
        //
        // This is needed for the designer to initialize correctly.
        //
        private IContainer components;

        //
        // This is the underlying browser object.
        //
        private SHDocVw.WebBrowser explorer;


        //
        // Public interface
        //
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }

        public SHDocVw.WebBrowser Explorer
        {
            get { return explorer; }
        }

        //
        // Attach and detach interfaces.
        //
        protected override void AttachInterfaces(Object nativeActiveXObject)
        {
            base.AttachInterfaces(nativeActiveXObject);
            // The cast runs after the base attach and throws InvalidCastException if the native
            // object is not an SHDocVw.WebBrowser.
            explorer = (SHDocVw.WebBrowser)nativeActiveXObject;
        }

        protected override void DetachInterfaces()
        {
            base.DetachInterfaces();
            // Clearing the field makes Explorer return null once the native control is detached.
            explorer = null;
        }

        public void Init()
        {
            ScriptErrorsSuppressed = true;
        }

    }
}
