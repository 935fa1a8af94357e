/*
 * Designer for ADXIEContextMenuSeparatorItem that relies on ComponentDesigner behaviour. It stores
 * the typed component in Initialize but, unlike the captioned item designers, sets no default text
 * on new instances.
 */
using System.ComponentModel.Design;

namespace ObroVik.IE
{
  class ADXIEContextMenuSeparatorItemDesigner : ComponentDesigner
  {
    ADXIEContextMenuSeparatorItem contextMenuSeparatorItem;

    public ADXIEContextMenuSeparatorItemDesigner() {}

    public override void Initialize(System.ComponentModel.IComponent component)
    {
      base.Initialize(component);
      contextMenuSeparatorItem = component as ADXIEContextMenuSeparatorItem;
    }

    public override void InitializeNewComponent(System.Collections.IDictionary defaultValues)
    {
      base.InitializeNewComponent(defaultValues);
    }

    protected override void Dispose(bool disposing)
    {
      base.Dispose(disposing);
    }
  }
}
