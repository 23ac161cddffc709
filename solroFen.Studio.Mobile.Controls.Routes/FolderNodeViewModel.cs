/*
 * Tree entry for a project folder; IsValid is false, so selecting it keeps the wizard from
 * proceeding.
 */
using solroFen.Studio.Core.Entities.SolutionItems;

namespace solroFen.Studio.Mobile.Controls.Routes;

public class FolderNodeViewModel : NodeViewModel
{
    public override string Icon => "FolderIcon";

    public override bool IsValid => false;

    public FolderNodeViewModel(FolderAsset folder)
    {
        Name = folder.Name;
    }
}
