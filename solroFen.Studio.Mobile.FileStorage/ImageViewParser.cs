/*
 * Rebuilds a mobile Image from its stored view record: MobileViewParser fills the common view
 * fields, then the image-specific fields are set, and custom properties are loaded last. The image
 * file is found by id among the workflow project's items, so the assets must already be in the
 * project.
 */
using System;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.FileStorage;
using solroFen.Studio.Core.Entities.Workflow;
using System.Linq;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Core.FileStorage.Parsing;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.FileStorage.Data;

namespace solroFen.Studio.Mobile.FileStorage.Parsing;

[Obsolete("This class is deprecated since version 2.5. It will be removed in Version 2.11. Use the new class ImageParser instead.")]
internal class ImageViewParser
{
    private readonly MobileViewParser _mobileViewParser = new MobileViewParser();
    private readonly CustomPropertiesParser _customPropertiesParser = new CustomPropertiesParser();
    
    internal solroFen.Studio.Mobile.Entities.Image LoadImage(ImageViewData viewData, Workflow workflow)
    {
        var image = new Image(workflow);
            
        _mobileViewParser.LoadMobileView(image, viewData);

        // Image file
        image.ImageFile = workflow.Project.AllItems
            .OfType<FileAsset>().FirstOrDefault(f => f.Id == viewData.ImageId);

        // A null stored color skips the assignment, so the Image keeps whatever background it
        // already had.
        if (viewData.BackgroundColor != null)
        {
            image.BackgroundColor = new Core.Entities.Color
            {
                Value = viewData.BackgroundColor
            };
        }

        // The cast does no range check, so an unknown stored number comes through as an undefined
        // Stretch value.
        image.Stretch = (Stretch)viewData.Stretch;
        
        // Set custom properties
        _customPropertiesParser.LoadCustomProperties(image, viewData);

        return image;
    }
}
