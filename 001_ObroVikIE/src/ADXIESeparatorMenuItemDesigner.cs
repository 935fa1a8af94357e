/*
 * Designer for ADXIESeparatorMenuItem that sets no defaults. Both Initialize and
 * InitializeNewComponent defer to ComponentDesigner, with Initialize also storing the typed
 * component, and Dispose simply forwards to the base.
 */
using System.ComponentModel.Design;

namespace ObroVik.IE
{
  class ADXIESeparatorMenuItemDesigner : ComponentDesigner
  {
    ADXIESeparatorMenuItem menuItem;

    public ADXIESeparatorMenuItemDesigner() {}

    public override void Initialize(System.ComponentModel.IComponent component)
    {
      base.Initialize(component);
      menuItem = component as ADXIESeparatorMenuItem;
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
