/*
 * Tree node named after a project folder, shown with the folder icon and overriding IsValid to
 * false.
 */
using solroFen.Studio.Core.Entities.SolutionItems;

namespace solroFen.Studio.Web.Controls.Routes
{
    public class FolderNodeViewModel : NodeViewModel
    {
        public override string Icon => "FolderIcon";
        public override bool IsValid => false;

        public FolderNodeViewModel(FolderAsset folder)
        {
            Name = folder.Name;
        }
    }
}
