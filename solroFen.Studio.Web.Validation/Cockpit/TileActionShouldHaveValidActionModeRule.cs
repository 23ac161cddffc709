/*
 * Requires a tile whose action type is Action to use one of four accepted action modes, and
 * reports an error with the tile name otherwise; tiles of other action types are not checked.
 */
using System.Threading.Tasks;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Validation.Properties;

namespace solroFen.Studio.Web.Validation.Cockpit;

internal class TileActionShouldHaveValidActionModeRule : ValidationRule<Tile>
{
    public override string Id => "SCP0027";
    public override Severity Severity => Severity.Error;
    public override string PropertyName => "ActionMode";

    protected override async Task<ValidationResult> EvaluateAsync(Tile target, ValidationContext context)
    {
        await Task.Yield();
        // Route tiles and other non-Action tiles return valid here, so their ActionMode value is
        // never inspected.
        if (target.Action.Type != ActionType.Action)
        {
            return ValidationResult.ValidResult;
        }

        // CallFunctionWithHandler is accepted here, since the obsolete-property fix can
        // set it.
        if (target.Action.ActionMode is ActionMode.ApiCallDelete or ActionMode.CallFunction or ActionMode.CallUrl or ActionMode.CallFunctionWithHandler)
        {
            return ValidationResult.ValidResult;
        }

        // Every mode outside the four listed lands here, so adding another accepted mode means
        // extending the pattern above.
        return new ValidationResult()
        {
            Message = string.Format(Translations.TileActionModeNotValidMessage, target.Name),
            PropertyMessage = Translations.ActionModeNotValidPropertyMessage,
        };
    }
}
