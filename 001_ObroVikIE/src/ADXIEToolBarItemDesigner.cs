/*
 * Designer for ADXIEToolBarItem. Like the bar item designer, it defaults MenuText rather than
 * Caption to the site name when a new instance is created on the design surface.
 */
using System.ComponentModel.Design;

namespace ObroVik.IE
{
  class ADXIEToolBarItemDesigner : ComponentDesigner
  {
    ADXIEToolBarItem toolBarItem;
    public ADXIEToolBarItemDesigner() {}
    
    public override void Initialize(System.ComponentModel.IComponent component)
    {
      base.Initialize(component);
      toolBarItem = component as ADXIEToolBarItem;
    }

    public override void InitializeNewComponent(System.Collections.IDictionary defaultValues)
    {
      toolBarItem.MenuText = toolBarItem.Site.Name;
      base.InitializeNewComponent(defaultValues);
    }

    protected override void Dispose(bool disposing)
    {
      base.Dispose(disposing);
    }
  }
}
