// Stands in for RootRadElement of Telerik's WinForms controls (Telerik.WinControls), with only the
// members that TelneVik's forms set: the element tree's root, here the control's shape and size limits, which it keeps.
using System.Drawing;

namespace Telerik.WinControls
{
    public class RootRadElement
    {
        /// <summary>
        /// Whether the control takes the shape of its root element (a rectangle here).
        /// </summary>
        public bool ApplyShapeToControl { get; set; }

        public Size MaxSize { get; set; }

        public Size MinSize { get; set; }
    }
}
