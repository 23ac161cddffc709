/*
 * Requires a menu item to have exactly one of child items or an action, and gives each violation
 * its own message. Only Quit, or EnterWorkflow with an endpoint set, counts as an action.
 */
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Web.Entities;

namespace solroFen.Studio.Web.Validation.Menu;

/// <summary>
/// Validates that if a menu item has a child items a menu item must not have an action and vice versa.
/// </summary>
internal class MenuItemShouldHaveEitherChildrenOrActionAnalyzer : Analyzer<MenuItem>
{
    /// <inheritdoc/>
    public override string Id => "SMN0016";

    /// <inheritdoc/>
    public override Severity Severity => Severity.Error;

    /// <inheritdoc/>
    public override string PropertyName => nameof(MenuItem.Endpoint);

    /// <inheritdoc/>
    protected override async Task<ValidationResult> EvaluateAsync(MenuItem target, EntityCache context)
    {
        await Task.Yield();

        var hasChildren = target.Children.Any();

        var hasQuit = target.Action.Type == ActionType.Quit;

        // EnterWorkflow counts as an action only once an endpoint is set, and any other action
        // type counts as none.
        var hasEndpoint = target.Action.Type == ActionType.EnterWorkflow && target.Action.Endpoint != null;
      
        var hasAction = hasQuit || hasEndpoint;

        // An item with children and a Quit action gets this message. A leaf whose EnterWorkflow
        // action has no endpoint gets the next one.
        if (hasChildren && hasAction)
        {
            return new ValidationResult("") { Message = string.Format(Properties.Translations.MenuItemShouldNotHaveBothChildrenAndActionMessage, target.Name) };
        }

        if (!hasChildren && !hasAction)
        {
            return new ValidationResult("") { Message = string.Format(Properties.Translations.MenuItemShouldHaveChildrenOrActionMessage, target.Name) };
        }

        return ValidationResult.ValidResult;
    }
}
