/*
 * Sets the Caption of a newly created ADXIEMenuItem to its site name. It uses the typed reference
 * that Initialize stores from the component passed in by the designer host.
 */
using System.ComponentModel.Design;

namespace ObroVik.IE
{
  class ADXIEMenuItemDesigner : ComponentDesigner
  {
    ADXIEMenuItem menuItem;
    public ADXIEMenuItemDesigner() {}
    
    public override void Initialize(System.ComponentModel.IComponent component)
    {
      base.Initialize(component);
      menuItem = component as ADXIEMenuItem;
    }

    public override void InitializeNewComponent(System.Collections.IDictionary defaultValues)
    {
      menuItem.Caption = menuItem.Site.Name;
      base.InitializeNewComponent(defaultValues);
    }

    protected override void Dispose(bool disposing)
    {
      base.Dispose(disposing);
    }
  }
}
