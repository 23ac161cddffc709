/*
 * Checks that a tile whose action endpoint names a cockpit points to an existing cockpit file,
 * that is, a file asset in the tile's web project whose name ends in .scp. Tiles without an
 * endpoint or without a cockpit name pass.
 */
using System.Linq;
using System.Threading.Tasks;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Validation.Properties;

namespace solroFen.Studio.Web.Validation.Cockpit;

internal class TileRouteShouldHaveValidCockpitReferenceRule : ValidationRule<Tile>
{
    public override string Id => "SCP0005";
    public override Severity Severity => Severity.Error;
    public override string PropertyName => "Endpoint";

    protected override async Task<ValidationResult> EvaluateAsync(Tile target, ValidationContext context)
    {
        await Task.Yield();
        if (target.Action.Endpoint == null)
        {
            return ValidationResult.ValidResult;
        }

        if (target.Action.Endpoint.CockpitName == null)
        {
            return ValidationResult.ValidResult;
        }

        // The query is deferred and only runs when FirstOrDefault below enumerates it.
        var cockpits = target.WebProject.AllItems.OfType<FileAsset>().Where(f => f.Name.EndsWith(".scp", System.StringComparison.OrdinalIgnoreCase));
        // The .scp suffix matches in any letter case, but the name comparison is exact; e.g. a
        // file "Main.SCP" satisfies the cockpit name "Main" but not "main".
        if (cockpits.FirstOrDefault(f => f.NameWithoutExtension == target.Action.Endpoint.CockpitName) == null)
        {
            return new ValidationResult()
            {
                Message = string.Format(Translations.CockpitNameNotFoundMessage,
                        target.Action.Endpoint?.CockpitName, target.Name),
                PropertyMessage = string.Format(Translations.CockpitNameNotFoundPropertyMessage,
                    target.Action.Endpoint?.CockpitName)
            };
        }

        return ValidationResult.ValidResult;
    }
}
