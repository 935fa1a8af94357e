using System;
using System.Runtime.InteropServices;

namespace ZendaRen.DataModel
{
    /// <summary>
    /// What a page element holds: its tag, attributes and text, plus the link and image source it
    /// stands for (its own, or inherited from its parent or first child).
    /// </summary>
    [Serializable]
    [ComVisible(true)]
    public class NodeContent
    {
        public string TagName { get; set; }
        public string ClassName { get; set; }
        public string Id { get; set; }
        public string Name { get; set; }
        public string InputType { get; set; }
        public string InputValue { get; set; }
        public string HRef { get; set; }
        public string Source { get; set; }
        public string InnerText { get; set; }
        public string NodeHRef { get; set; }
        public string NodeSource { get; set; }

        /// <summary>
        /// Images give the node's image source and links its link; text (and HTML, for which the
        /// node keeps no markup) gives the inner text, or an input's value when it has no text.
        /// </summary>
        public string GetNodeData(DataCaptureType captureType)
        {
            switch (captureType)
            {
                case DataCaptureType.Image:
                    return NodeSource;
                case DataCaptureType.Link:
                    return NodeHRef;
                default:
                    return string.IsNullOrEmpty(InnerText) && InputValue != null ? InputValue : InnerText;
            }
        }

        public static void CopyContent(NodeContent from, NodeContent to)
        {
            to.TagName = from.TagName;
            to.ClassName = from.ClassName;
            to.Id = from.Id;
            to.Name = from.Name;
            to.InputType = from.InputType;
            to.InputValue = from.InputValue;
            to.HRef = from.HRef;
            to.Source = from.Source;
            to.InnerText = from.InnerText;
            to.NodeHRef = from.NodeHRef;
            to.NodeSource = from.NodeSource;
        }
    }
}
