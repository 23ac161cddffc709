/*
 * Loads and saves a cockpit teaser, resolving its image id to a FileAsset of the project passed to
 * the constructor. Before the lookup, an image id whose first backslash-separated segment equals
 * the project name has that segment removed. Saving writes the matched asset's Id unchanged, so a
 * teaser that is saved again no longer carries the prefix.
 */
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Core.FileStorage;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.FileStorage.DataClasses;

namespace solroFen.Studio.Web.FileStorage.Parsing;

internal class TeaserParser
{
    public TeaserParser(Project project)
    {
        _project = project;
        _customPropertiesParser = new CustomPropertiesParser();
    }

    private Project _project;
    private readonly CustomPropertiesParser _customPropertiesParser;

    internal Teaser LoadTeaser(TeaserData teaserData, Cockpit cockpit)
    {
        // A null data object yields a null teaser, and SaveTeaser mirrors this for a null entity.
        if (teaserData == null)
        {
            return null;
        }

        var imageId = ConvertPossibleLegacyFileId(teaserData.ImageId);

        var teaser = new Teaser(cockpit)
        {
            Id = teaserData.Id,
            Name = teaserData.Title,
            TextColor = new Color { Value = teaserData.TextColor },
            Image = _project.AllItems.OfType<FileAsset>().FirstOrDefault(f => f.Id == imageId)
        };

        _customPropertiesParser.LoadCustomProperties(teaser, teaserData);

        return teaser;
    }

    /// <summary>
    /// Converts old, possible legacy file asset paths that start with the project name.
    /// </summary>
    /// <param name="fileId">The legacy item id</param>
    /// <returns>Returns the Id of in the current format (Without the project name)</returns>
    private string ConvertPossibleLegacyFileId(string fileId)
    {
        if (fileId == null)
        {
            return null;
        }

        // Example with project name Demo: Demo\img\a.png splits into Demo, img and a.png; the
        // first segment matches, so img\a.png is rejoined and returned. An id of img\a.png stays
        // as it is.
        var splitPath = fileId.Split("\\");
        if (splitPath.First() == _project.Name)
        {
            fileId = string.Join("\\", splitPath.Skip(1));
        }

        return fileId;
    }

    internal TeaserData SaveTeaser(Teaser teaser)
    {
        if (teaser == null)
        {
            return null;
        }

        var teaserData = new TeaserData
        {
            Id = teaser.Id,
            Title = teaser.Name,
            TextColor = teaser.TextColor.Value,
            ImageId = teaser.Image?.Id
        };

        _customPropertiesParser.SaveCustomProperties(teaser, teaserData);

        return teaserData;
    }
}
