/*
 * Reports an error when an enabled capability leads to a menu whose tiles do not lead to the kind
 * of item the capability calls for. The capability's first successor is taken as the menu. Each
 * tile's successors are then located with a filter chosen by the capability name, and the first
 * tile that fails the name-specific test ends the check with a message naming that tile.
 */
using System;
using System.Linq;
using System.Threading.Tasks;

using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Mobile.Contract;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.Validation.Properties;

namespace solroFen.Studio.Mobile.Validation.Workflow;

internal class CapabilityTilesMustPointToCorrectActionTypeRule : ValidationRule<Capability>
{
    private readonly IWorkflowItemLocator _locator;

    public CapabilityTilesMustPointToCorrectActionTypeRule(IWorkflowItemLocator locator)
    {
        _locator = locator;
    }

    public override string Id => "MWF0009";

    public override Severity Severity => Severity.Error;

    public override string PropertyName => "OutgoingControlItem";

    protected override async Task<ValidationResult> EvaluateAsync(Capability target, ValidationContext context)
    {
        // Disabled capabilities are not checked at all.
        if (target.IsEnabled is false)
        {
            return ValidationResult.ValidResult;
        }

        var menu = (await _locator.FindSuccessorsAsync(target, new LocateOptions
        {
            Cache = new EntityCache(context.Entities)
        })).FirstOrDefault() as Menu;

        // Only the first successor is considered; if it is missing or is not a Menu, nothing is
        // reported here.
        if (menu is null)
        {
            return ValidationResult.ValidResult;
        }

        var category = FormatCategory(target);
        // Only List is described as expecting a view; every other name is described as expecting
        // an action.
        var expectedType = target.Name is "List" ? Translations.View : Translations.Action;
        // One options object, and so one cache, is shared by the successor lookups of all tiles in
        // the loop.
        var options = new LocateOptions
        {
            Cache = new EntityCache(context.Entities)
        };

        // Scan, List and Create narrow which successors the locator returns; other names, such as
        // Search, leave the filter unset.
        if (target.Name is "Scan")
        {
            options.Filter = i => i is ScanCode or MobileView;
        }
        else if (target.Name is "List")
        {
            options.Filter = i => i is MobileView;
        }
        else if (target.Name is "Create")
        {
            options.Filter = i => i is CreateEntity or AddFile or MobileView;
        }

        foreach (var tile in menu.Tiles)
        {
            var successors = await _locator.FindSuccessorsAsync(tile, options);

            // A tile passes when it has at least one successor and, for Scan, all are ScanCode,
            // for List all are List, and for Create all are CreateEntity or AddFile. For example,
            // a Create tile whose filtered successors are one CreateEntity and one MobileView
            // fails on the All test. A Search tile passes with any non-empty set of successors.
            if (successors.Any()
                && !(target.Name is "Scan" && successors.Any(s => s is not ScanCode))
                && !(target.Name is "List" && successors.Any(s => s is not List))
                && (target.Name is not "Create" || successors.All(s => s is CreateEntity or AddFile)))
            {
                continue;
            }

            // Returns on the first failing tile, so at most one tile is named per evaluation.
            return new ValidationResult
            {
                Message = string.Format(Translations.MenuTileMustPointToCorrectTargetMessage, tile, category, target.Parent, expectedType),
                PropertyMessage = string.Format(Translations.MenuTileMustPointToCorrectTargetMessage, tile, category, target.Parent, expectedType)
            };
        }

        return ValidationResult.ValidResult;
    }

    /// <summary>
    /// Known names map to localized resource strings, and any other name is shown unchanged.
    /// </summary>
    private string FormatCategory(Capability target)
    {
        return target.Name switch
        {
            "Scan" => Translations.ResourceManager.GetString("Scan"),
            "Search" => Translations.ResourceManager.GetString("Search"),
            "List" => Translations.ResourceManager.GetString("List"),
            "Create" => Translations.ResourceManager.GetString("Create"),
            _ => target.Name
        };
    }
}
