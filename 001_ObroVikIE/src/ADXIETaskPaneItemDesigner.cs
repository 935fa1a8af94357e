/*
 * Seeds the Title, rather than a caption, of each newly created ADXIETaskPaneItem with its site
 * name. Initialize must have stored the typed component first.
 */
using System.ComponentModel.Design;

namespace ObroVik.IE
{
  class ADXIETaskPaneItemDesigner : ComponentDesigner
  {
    ADXIETaskPaneItem taskPaneItem;
    public ADXIETaskPaneItemDesigner() {}
    
    public override void Initialize(System.ComponentModel.IComponent component)
    {
      base.Initialize(component);
      taskPaneItem = component as ADXIETaskPaneItem;
    }

    public override void InitializeNewComponent(System.Collections.IDictionary defaultValues)
    {
      // A pane sited as taskPaneItem1 begins titled taskPaneItem1.
      taskPaneItem.Title = taskPaneItem.Site.Name;
      base.InitializeNewComponent(defaultValues);
    }

    protected override void Dispose(bool disposing)
    {
      base.Dispose(disposing);
    }
  }
}
