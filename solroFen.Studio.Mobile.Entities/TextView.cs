using solroFen.Studio.Core.Contract;

namespace solroFen.Studio.Mobile.Entities;

/// <summary>
/// A Fiori UI element that shows simple text and aligns it at the top of the page.
/// </summary>
public class TextView : MobileView
{
    public TextView(Core.Entities.Workflow.Workflow workflow) : base(workflow)
    {
        // Default designer size is 250 by 150.
        Size = new Size(250, 150);
    }

    public override string Icon => "LabelIcon";
}
