/*
 * Designer for ADXIEPopupMenuItem. Initialize captures the component under its concrete type, and
 * InitializeNewComponent copies the site name into Caption before the base class applies its own
 * default values.
 */
using System.ComponentModel.Design;

namespace ObroVik.IE
{
  class ADXIEPopupMenuItemDesigner : ComponentDesigner
  {
    ADXIEPopupMenuItem menuItem;
    public ADXIEPopupMenuItemDesigner() {}
    
    public override void Initialize(System.ComponentModel.IComponent component)
    {
      base.Initialize(component);
      menuItem = component as ADXIEPopupMenuItem;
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
