using mshtml;
using ZendaRen.DataModel;

namespace ZendaRen.Web
{
    /// <summary>
    /// A FRAME or IFRAME of a page: the element, the document it shows and the element's node in
    /// the page's tree.
    /// </summary>
    public class DocumentFrame
    {
        public HTMLDocument Document { get; set; }
        public IHTMLElement Frame { get; set; }
        public TreeNode Node { get; set; }
    }
}
