/*
 * Design-time designer for ADXIEContextMenuPopupItem. Initialize keeps the component as its
 * concrete type so that InitializeNewComponent can seed Caption from the name the designer host
 * gave the site.
 */
using System.ComponentModel.Design;

namespace ObroVik.IE
{
  class ADXIEContextMenuPopupItemDesigner : ComponentDesigner
  {
    ADXIEContextMenuPopupItem contextMenuPopupItem;
    public ADXIEContextMenuPopupItemDesigner() {}
    
    public override void Initialize(System.ComponentModel.IComponent component)
    {
      base.Initialize(component);
      contextMenuPopupItem = component as ADXIEContextMenuPopupItem;
    }

    public override void InitializeNewComponent(System.Collections.IDictionary defaultValues)
    {
      // For example, a popup item sited as contextMenuPopupItem1 starts with that caption.
      contextMenuPopupItem.Caption = contextMenuPopupItem.Site.Name;
      base.InitializeNewComponent(defaultValues);
    }

    protected override void Dispose(bool disposing)
    {
      base.Dispose(disposing);
    }
  }
}
