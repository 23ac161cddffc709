/*
 * Tree node for a cockpit file. Its name is the file name without its extension.
 */
using solroFen.Studio.Core.Entities.SolutionItems;

namespace solroFen.Studio.Web.Controls.Routes
{
    public class CockpitNodeViewModel : NodeViewModel
    {
        public override string Icon => "CockpitFileIcon";

        public CockpitNodeViewModel(FileAsset cockpitFile)
        {
            Name = cockpitFile.NameWithoutExtension;
        }
    }
}
