/*
 * Flags tiles whose "width" custom property holds one of three fixed pixel widths and replaces it
 * with the tile's numeric Width. The position in the width list is the mapping, so evaluation and
 * fix both depend on its order.
 */
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Validation.Properties;

namespace solroFen.Studio.Web.Validation.Cockpit;

internal class CustomPropertyTileWidthObsoleteAnalyzer : Analyzer<Tile>
{
    /// <summary>
    /// Order matters here: index plus one becomes the stored Width, from 1 to 3.
    /// </summary>
    private static readonly string[] _widths = ["131px", "263px", "395px"];

    public override string Id => "SCP0001";

    public override Severity Severity => Severity.Information;

    public override string PropertyName => "width";

    protected override async Task<ValidationResult> EvaluateAsync(Tile target, EntityCache context)
    {
        await Task.Yield();

        var customProperty = target.CustomProperties.FirstOrDefault(cp => cp.Name == PropertyName);

        if (customProperty == null)
        {
            return ValidationResult.ValidResult;
        }

        // Only exact matches count; any other value, such as "200px", is not reported and is not
        // changed by the fix.
        if (_widths.Contains(customProperty.Value))
        {
            return new ValidationResult(Id)
            {
                Message = string.Format(
                    Translations.TileCustomPropertyCanBeRemoved,
                    target.Name,
                    target.Parent?.Name,
                    PropertyName),
                PropertyMessage = string.Format(Translations.CustomPropertyIsObsolete, PropertyName)
            };
        }

        return ValidationResult.ValidResult;
    }

    public override Action<Tile> Fix => target =>
    {
        var customProperty = target.CustomProperties.FirstOrDefault(cp => cp.Name == PropertyName);
        if (customProperty == null)
        {
            return;
        }

        if (_widths.Contains(customProperty.Value))
        {
            // E.g. "263px" is at index 1, which gives Width 2.
            target.Width = Array.IndexOf(_widths, customProperty.Value) + 1;
            target.CustomProperties.Remove(customProperty);
        }
    };
}
