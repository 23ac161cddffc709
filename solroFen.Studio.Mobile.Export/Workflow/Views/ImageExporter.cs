/*
 * Turns an image view into its JSON form with title, file path, background color, menu and aspect,
 * then lets the custom property exporter add to that same object.
 */
using solroFen.Studio.Mobile.Json;
using Image = solroFen.Studio.Mobile.Entities.Image;

namespace solroFen.Studio.Mobile.Export.Workflow.Views;

internal class ImageExporter(MenuExporter menuExporter, CustomPropertyExporter customPropertyExporter) {
	internal Json.Image Export(Image image) {
		// With no image file the path is an empty string; Stretch None and any unlisted value
		// leave Aspect null.
		var jsonImage = new Json.Image {
			Type = "image",
			Title = image.Title,
			Path = image.ImageFile != null ? image.ImageFile.Id.Replace("\\", "/") : string.Empty,
			BackgroundColor = image.BackgroundColor?.Value,
			Menu = menuExporter.ExportMenu(image),
			Aspect = image.Stretch switch {
				Core.Entities.Stretch.Fill => "Fill",
				Core.Entities.Stretch.AspectFit => "AspectFit",
				Core.Entities.Stretch.AspectFill => "AspectFill",
				Core.Entities.Stretch.None => null,
				_ => null,
			},
		};
		customPropertyExporter.ExportCustomProperties(image, jsonImage);
		return jsonImage;
	}
}
