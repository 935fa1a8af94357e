using mshtml;
using ZendaRen.DataModel;

namespace ZendaRen.Web
{
    /// <summary>
    /// Shown while the user picks the prompt of a detail field: the field's own element on the
    /// page is coloured orange until Destroy puts its background back.
    /// </summary>
    public class PromptSelector
    {
        private IHTMLElement element;
        private object oldBackgroundColor;

        public PromptSelector(DataTag dataTag, HtmlDocumentController docController)
        {
            element = docController.GetElement(dataTag.Path);
            if (element != null)
            {
                oldBackgroundColor = element.style.backgroundColor;
                element.style.backgroundColor = "orange";
            }
        }

        public void Destroy()
        {
            if (element != null)
            {
                element.style.backgroundColor = oldBackgroundColor;
                element = null;
            }
        }
    }
}
