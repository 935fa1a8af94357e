// Stands in for the element interfaces of Internet Explorer's mshtml type library
// (Microsoft.mshtml) that the project tests elements against.
namespace mshtml
{
    // The project only tests which of these an element is (what kind of element lies under the
    // mouse), so they declare no members.

    public interface IHTMLAreaElement
    {
    }

    public interface IHTMLBRElement
    {
    }

    public interface IHTMLBlockElement
    {
    }

    public interface IHTMLBodyElement
    {
    }

    public interface IHTMLButtonElement
    {
    }

    public interface IHTMLDivElement
    {
    }

    public interface IHTMLEmbedElement
    {
    }

    public interface IHTMLFieldSetElement
    {
    }

    public interface IHTMLFontElement
    {
    }

    public interface IHTMLFormElement
    {
    }

    public interface IHTMLFrameElement
    {
    }

    public interface IHTMLFrameSetElement
    {
    }

    public interface IHTMLHeaderElement
    {
    }

    public interface IHTMLHtmlElement
    {
    }

    public interface IHTMLIFrameElement
    {
    }

    public interface IHTMLImgElement
    {
    }

    public interface IHTMLInputButtonElement
    {
    }

    public interface IHTMLInputFileElement
    {
    }

    public interface IHTMLInputImage
    {
    }

    public interface IHTMLInputTextElement
    {
    }

    public interface IHTMLLIElement
    {
    }

    public interface IHTMLLabelElement
    {
    }

    public interface IHTMLLinkElement
    {
    }

    public interface IHTMLListElement
    {
    }

    public interface IHTMLMapElement
    {
    }

    public interface IHTMLMarqueeElement
    {
    }

    public interface IHTMLObjectElement
    {
    }

    public interface IHTMLOptionButtonElement
    {
    }

    public interface IHTMLOptionElement
    {
    }

    public interface IHTMLParaElement
    {
    }

    public interface IHTMLParamElement
    {
    }

    public interface IHTMLPhraseElement
    {
    }

    public interface IHTMLSelectElement
    {
    }

    public interface IHTMLSpanElement
    {
    }

    public interface IHTMLStyleElement
    {
    }

    public interface IHTMLTable
    {
    }

    public interface IHTMLTableCaption
    {
    }

    public interface IHTMLTableCell
    {
    }

    public interface IHTMLTableCol
    {
    }

    public interface IHTMLTableRow
    {
    }

    public interface IHTMLTableSection
    {
    }

    public interface IHTMLTextAreaElement
    {
    }

    public interface IHTMLTitleElement
    {
    }

    public interface IHTMLUListElement
    {
    }
}
