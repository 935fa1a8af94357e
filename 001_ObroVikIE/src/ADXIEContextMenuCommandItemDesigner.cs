/*
 * Defaults the Caption of each newly created ADXIEContextMenuCommandItem to its site name.
 * Initialize must run first because it sets the typed field that InitializeNewComponent
 * dereferences.
 */
using System.ComponentModel.Design;

namespace ObroVik.IE
{
  class ADXIEContextMenuCommandItemDesigner : ComponentDesigner
  {
    ADXIEContextMenuCommandItem contextMenuCommandItem;
    public ADXIEContextMenuCommandItemDesigner() {}
    
    public override void Initialize(System.ComponentModel.IComponent component)
    {
      base.Initialize(component);
      contextMenuCommandItem = component as ADXIEContextMenuCommandItem;
    }

    public override void InitializeNewComponent(System.Collections.IDictionary defaultValues)
    {
      // Components reloaded from saved designer code skip this method, so they keep their stored
      // Caption.
      contextMenuCommandItem.Caption = contextMenuCommandItem.Site.Name;
      base.InitializeNewComponent(defaultValues);
    }

    protected override void Dispose(bool disposing)
    {
      base.Dispose(disposing);
    }
  }
}
