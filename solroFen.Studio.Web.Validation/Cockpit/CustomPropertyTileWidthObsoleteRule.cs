using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Validation.Properties;
using System.Linq;
using System.Threading.Tasks;

namespace solroFen.Studio.Web.Validation.Cockpit;

internal class CustomPropertyTileWidthObsoleteRule : ValidationRule<Tile>
{
    /// <summary>
    /// Gets the ID of the rule.
    /// </summary>
    public override string Id => "SCP0001";

    /// <summary>
    /// Gets the severity level of the rule.
    /// </summary>
    public override Severity Severity => Severity.Error;

    /// <summary>
    /// Gets the name of the property to validate.
    /// </summary>
    public override string PropertyName { get; } = "width";

    /// <summary>
    /// The array order defines the width units: a value's position plus one becomes Tile.Width.
    /// </summary>
    private static readonly string[] _widths = ["131px", "263px", "395px"];

    /// <summary>
    /// Asynchronously evaluates the tile target to ensure it meets the validation criteria.
    /// </summary>
    /// <param name="target">The tile target to evaluate.</param>
    /// <param name="context">The validation context.</param>
    /// <returns>A task that represents the asynchronous operation. The task result contains the validation result.</returns>
    protected override async Task<ValidationResult> EvaluateAsync(Tile target, ValidationContext context)
    {
        // Simulate some asynchronous work to ensure the method is truly awaited
        await Task.Yield();
        var property = target.CustomProperties.FirstOrDefault(cp => cp.Name == PropertyName);
        if (property is null)
            return ValidationResult.ValidResult;

        // Only exact matches are flagged; any other width text, for example "130px", is left as a
        // custom property.
        if (_widths.Contains(property.Value))
        {
            return new(Id)
            {
                Message = string.Format(Translations.TileCustomPropertyCanBeRemoved, target.Name, target.Parent?.Name, PropertyName),
                PropertyMessage = string.Format(Translations.CustomPropertyIsObsolete, PropertyName)
            };
        }
        else
        {
            return ValidationResult.ValidResult;
        }
    }

    public override System.Action<Tile> Fix => target =>
    {
        var property = target.CustomProperties.FirstOrDefault(cp => cp.Name == PropertyName);
        if (property is null)
            return;
        if (_widths.Contains(property.Value))
        {
            // For example "263px" is at index 1, so Width becomes 2; matching is exact and
            // case-sensitive.
            target.Width = System.Array.IndexOf(_widths, property.Value) + 1;
            target.CustomProperties.Remove(property);
        }
    };
}
