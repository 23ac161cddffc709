/*
 * Checks that each tile of the menu a capability leads to points to the kind of target that
 * capability expects. Disabled capabilities, and capabilities whose first successor is not a Menu,
 * pass. The check then builds one successor filter based on the capability's Name and applies it
 * to every tile. The first tile whose filtered successors break the rule for that name produces an
 * error that names the tile and the expected type, View or Action.
 */
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Mobile.Contract;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.Validation.Properties;
using System.Linq;

namespace solroFen.Studio.Mobile.Validation.Workflow;

internal class CapabilityTilesMustPointToCorrectActionTypeAnalyzer : Analyzer<Capability>
{
    private readonly IWorkflowItemLocator _locator;

    public CapabilityTilesMustPointToCorrectActionTypeAnalyzer(IWorkflowItemLocator locator)
    {
        _locator = locator;
    }

    public override string Id => "MWF0009";

    public override Severity Severity => Severity.Error;

    public override string PropertyName => nameof(Capability.OutgoingControlItem);

    protected override async Task<ValidationResult> EvaluateAsync(Capability target, EntityCache context)
    {
        // Disabled capabilities are not checked at all.
        if (!target.IsEnabled)
        {
            return ValidationResult.ValidResult;
        }

        // this only applies to menu pointing capabilities
        if ((await _locator
            .FindSuccessorsAsync(target, new LocateOptions { Cache = context }))
            .FirstOrDefault() is not Menu menu)
        {
            return ValidationResult.ValidResult;
        }

        var category = FormatCategory(target);
        // "List" expects a View; every other name, including "Search", expects an Action. This
        // value is used only in the message text.
        var expectedType = target.Name == "List" ? Translations.View : Translations.Action;

        // get tiles
        var options = new LocateOptions { Cache = context };

        if (target.Name == "Scan")
        {
            // we need either a barcode, or a view if one is bound
            options.Filter = i => i is ScanCode || i is MobileView;
        }
        else if (target.Name == "List")
        {
            // support storyboard case; we must go for at least a view
            options.Filter = i => i is MobileView;
        }
        else if (target.Name == "Create")
        {
            options.Filter = i => i is CreateEntity || i is AddFile || i is MobileView;
        }

        // The loop returns on the first failing tile, so at most one tile is reported per
        // capability.
        foreach (var tile in menu.Tiles)
        {
            var result = await _locator.FindSuccessorsAsync(tile, options);

            // A tile passes only when its filtered result is non-empty and fits the name. For
            // "Scan", every item must be a ScanCode, so [ScanCode, MobileView] fails. For "List",
            // every item must be a List. For "Create", every item must be a CreateEntity or
            // AddFile. Any other name passes on any non-empty result.
            if (result.Any()
                && !(target.Name == "Scan" && result.Any(s => s is not ScanCode))
                && !(target.Name == "List" && result.Any(s => s is not List))
                && (target.Name != "Create" || result.All(s => s is CreateEntity || s is AddFile)))
            {
                continue;
            }

            // we have a capability a tile pointing to a wrong target
            return new ValidationResult(nameof(Translations.Workflow))
            {
                Message = string.Format(
                    Translations.MenuTileMustPointToCorrectTargetMessage,
                    tile,
                    category,
                    target.Parent,
                    expectedType),
                PropertyMessage = string.Format(
                    Translations.MenuTileMustPointToCorrectTargetMessage,
                    tile,
                    category,
                    target.Parent,
                    expectedType)
            };
        }

        // Also reached when the menu has no tiles.
        return ValidationResult.ValidResult;
    }

    /// <summary>
    /// Same name-to-label mapping as in the menu-pointing analyzer: an exact match on four names,
    /// with anything else passed through unchanged.
    /// </summary>
    private string FormatCategory(Capability target)
    {
        return target.Name switch
        {
            "Scan" => Translations.Scan,
            "Search" => Translations.Search,
            "List" => Translations.List,
            "Create" => Translations.Create,
            _ => target.Name
        };
    }
}
