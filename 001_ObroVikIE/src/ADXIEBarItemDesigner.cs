/*
 * Gives a newly created ADXIEBarItem a starting MenuText. Initialize caches the typed component,
 * which InitializeNewComponent then reads.
 */
using System.ComponentModel.Design;

namespace ObroVik.IE
{
  class ADXIEBarItemDesigner : ComponentDesigner
  {
    ADXIEBarItem barItem;
    public ADXIEBarItemDesigner() {}
    
    public override void Initialize(System.ComponentModel.IComponent component)
    {
      base.Initialize(component);
      barItem = component as ADXIEBarItem;
    }

    public override void InitializeNewComponent(System.Collections.IDictionary defaultValues)
    {
      // This runs only for freshly created components, not reloaded ones. For example, an item
      // sited as barItem1 starts with MenuText barItem1.
      barItem.MenuText = barItem.Site.Name;
      base.InitializeNewComponent(defaultValues);
    }

    protected override void Dispose(bool disposing)
    {
      base.Dispose(disposing);
    }
  }
}
