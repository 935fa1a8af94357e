/*
 * Designer for ADXIECommandItem. It stores the typed component in Initialize and, once a new
 * instance is created, copies its designer-assigned site name into Caption.
 */
using System.ComponentModel.Design;

namespace ObroVik.IE
{
  class ADXIECommandItemDesigner : ComponentDesigner
  {
    ADXIECommandItem commandItem;
    public ADXIECommandItemDesigner() {}
    
    public override void Initialize(System.ComponentModel.IComponent component)
    {
      base.Initialize(component);
      commandItem = component as ADXIECommandItem;
    }

    public override void InitializeNewComponent(System.Collections.IDictionary defaultValues)
    {
      // A command item sited as commandItem1 therefore shows commandItem1 as its caption.
      commandItem.Caption = commandItem.Site.Name;
      base.InitializeNewComponent(defaultValues);
    }
    
    protected override void Dispose(bool disposing)
    {
      base.Dispose(disposing);
    }
  }
}
