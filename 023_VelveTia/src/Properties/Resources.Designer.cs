// The strongly typed access to Resources.resx: the glyphs of the feedback lists' ribbon.
namespace VelveTia.Properties
{
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                    resourceMan = new global::System.Resources.ResourceManager("VelveTia.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static global::System.Drawing.Bitmap applyfeedback
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("applyfeedback"); }
        }

        internal static global::System.Drawing.Bitmap cancel
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("cancel"); }
        }

        internal static global::System.Drawing.Bitmap deletefeedback
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("deletefeedback"); }
        }

        internal static global::System.Drawing.Bitmap editfeedback
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("editfeedback"); }
        }

        internal static global::System.Drawing.Bitmap flagfeedbackascommunication
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("flagfeedbackascommunication"); }
        }

        internal static global::System.Drawing.Bitmap problemstateent
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("problemstateent"); }
        }

        internal static global::System.Drawing.Bitmap projectinfo1
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("projectinfo1"); }
        }

        internal static global::System.Drawing.Bitmap providefeedback
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("providefeedback"); }
        }

        internal static global::System.Drawing.Bitmap showprint
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("showprint"); }
        }

        internal static global::System.Drawing.Bitmap viewfeedback
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("viewfeedback"); }
        }

        internal static global::System.Drawing.Bitmap whatwedo
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("whatwedo"); }
        }
    }
}
