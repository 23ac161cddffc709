/*
 * Builds a Teaser for the cockpit from an optional JSON dashboard teaser, returning null when none
 * is given. The image path is matched against the project's file assets, and custom properties are
 * copied last.
 */
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Import.Results;
using solroFen.Studio.Web.Import.WorkflowItems;
using solroFen.Studio.Web.Json;
using System.Linq;

namespace solroFen.Studio.Web.Import.Cockpit;
internal class TeaserImporter
{
    private readonly Entities.Cockpit cockpit;

    private readonly CustomPropertyImporter _customPropertyImporter;

    public TeaserImporter(Entities.Cockpit cockpit)
    {
        this.cockpit = cockpit;

        _customPropertyImporter = new CustomPropertyImporter();
    }


    public Teaser? ImportTeaser(DashboardTeaser? jsonTeaser, Project project)
    {
        if (jsonTeaser == null)
        {
            return null;
        }

        // TextColor is always created; a missing JSON color becomes a Color whose value is an
        // empty string.
        var teaser = new Teaser(cockpit)
        {
            Name = jsonTeaser.Title ?? string.Empty,
            TextColor = new Core.Entities.Color { Value = jsonTeaser.Color ?? string.Empty },
            Image = ImportImage(jsonTeaser.Image, project)
        };

        _customPropertyImporter.ImportCustomProperties(teaser, jsonTeaser.CustomProperties);

        return teaser;
    }


    /// <summary>
    /// Returns the first file asset whose Id, with backslashes turned into forward slashes, equals
    /// the path exactly; for example, Id "img\a.png" matches "img/a.png". The comparison is
    /// case-sensitive, and an unmatched path gives null.
    /// </summary>
    private FileAsset? ImportImage(string? image, Project project)
    {
        if (image == null)
        {
            return null;
        }

        IEnumerable<FileAsset> fileAssets = project.AllItems.OfType<FileAsset>();
        return fileAssets.FirstOrDefault(f => f.Id.Replace("\\", "/") == image);
    }
}
