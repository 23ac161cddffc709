/*
 * Converts an image view to and from ImageData. Shared view fields go through MobileViewParser,
 * and custom properties are handled last. The file itself is stored only by id and resolved
 * against the project's file assets on load. The background color and stretch mode are stored as
 * plain values.
 */
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Core.FileStorage;
using System.Linq;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.FileStorage.Data;

namespace solroFen.Studio.Mobile.FileStorage.Parsing;

internal class ImageParser
{
    private readonly MobileViewParser _mobileViewParser = new MobileViewParser();

    private readonly global::solroFen.Studio.Core.FileStorage.CustomPropertiesParser _customPropertiesParser = new CustomPropertiesParser();

    internal Image LoadImage(ImageData viewData, Core.Entities.Workflow.Workflow workflow)
    {
        var view = new Image(workflow);
        _mobileViewParser.LoadMobileView(view, viewData);

        // Looks the file up by id among every FileAsset in the project. An unknown id, or the
        // empty id written for an image with no file, leaves ImageFile null.
        view.ImageFile = workflow.Project.AllItems
            .OfType<FileAsset>()
            .FirstOrDefault(f => (f.Id == viewData.ImageId));

        // A color object is created only when a value was stored; SaveImage writes null for a
        // missing color, so its absence survives a save and reload.
        if (viewData.BackgroundColor != null)
        {
            view.BackgroundColor = new Color
            {
                Value = viewData.BackgroundColor
            };
        }

        // Stretch is stored as its integer value and cast straight back.
        view.Stretch = (Stretch)viewData.Stretch;

        _customPropertiesParser.LoadCustomProperties(view, viewData);
        return view;
    }

    internal ImageData SaveImage(Image view)
    {
        var viewData = new ImageData();
        _mobileViewParser.SaveMobileView(view, viewData);
        viewData.ImageId = view.ImageFile?.Id ?? string.Empty;
        viewData.BackgroundColor = view.BackgroundColor?.Value;
        viewData.Stretch = (int)view.Stretch;

        _customPropertiesParser.SaveCustomProperties(view, viewData);
        return viewData;
    }
}
