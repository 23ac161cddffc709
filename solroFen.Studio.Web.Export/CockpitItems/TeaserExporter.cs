/*
 * Converts a teaser into a dashboard teaser with its title, text color, custom properties and an
 * optional image path.
 */
using solroFen.Studio.Web.Json;

namespace solroFen.Studio.Web.Export.CockpitItems
{
    using Entities;
    using global::System.IO;

    /// <summary>
    /// Represents a <see cref="Teaser"/> for export.
    /// </summary>
    internal class TeaserExporter
    {
        private readonly CustomPropertyExporter _customPropertyExporter;

        public TeaserExporter(CustomPropertyExporter customPropertyExporter)
        {
            _customPropertyExporter = customPropertyExporter;  
        }
        public DashboardTeaser ExportTeaser(Teaser teaser)
        {
            // A null teaser yields null instead of throwing.
            if (teaser is null)
            {
                return null;
            }

            DashboardTeaser result = new DashboardTeaser
            {
                Title = teaser.Name,
                Color = teaser.TextColor.Value
            };

            result.CustomProperties = _customPropertyExporter.ExportCustomProperties(teaser, result);
            if (teaser.Image != null)
            {
                string imageId = teaser.Image.Id;
                // For the "Legacy" target, the image id is placed under assets/config/images.
                // Path.Combine uses the platform separator, so the replace below turns, for
                // example, assets\config\images\logo.png into assets/config/images/logo.png.
                if (teaser.WebProject.TargetVersion == "Legacy")
                {
                    imageId = Path.Combine("assets","config","images", imageId);
                }

                imageId = imageId.Replace("\\", "/");
                result.Image = imageId;
            }

            return result;
        }
    }
}
