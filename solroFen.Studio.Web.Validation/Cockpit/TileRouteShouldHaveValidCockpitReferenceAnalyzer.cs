/*
 * Warns when a tile's endpoint names a cockpit that has no matching .scp file among the tile's web
 * project items. A tile with no endpoint, or an endpoint with no cockpit name, passes unchecked. A
 * warning is reported only when no file matches.
 */
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Web.Entities;
using System.Linq;

namespace solroFen.Studio.Web.Validation.Cockpit
{
    
    internal class TileRouteShouldHaveValidCockpitReferenceAnalyzer : Analyzer<Tile>
    {

        public override string Id => "SCP0005";
        public override Severity Severity => Severity.Warning;

        public override string PropertyName => nameof(CockpitAction.Endpoint);

        protected override async System.Threading.Tasks.Task<ValidationResult> EvaluateAsync(Tile target, EntityCache context)
        {
            // Yields once so the method completes asynchronously even though the rest of its work
            // is synchronous.
            await Task.Yield();

            if (target.Action.Endpoint is null)
                return ValidationResult.ValidResult;

            if (target.Action.Endpoint.CockpitName is null)
                return ValidationResult.ValidResult;

            // The extension check ignores case, but the name comparison is ordinal and
            // case-sensitive. For example, Home.SCP matches cockpit name Home, while home.scp does
            // not.
            var cockpits = target.WebProject
                .AllItems
                .OfType<FileAsset>()
                .Where(f => f.Name.EndsWith(".scp", StringComparison.OrdinalIgnoreCase))
                .FirstOrDefault(f => f.NameWithoutExtension == target.Action.Endpoint.CockpitName);
            
            if (cockpits is null)
            {
                return new ValidationResult(Id)
                {
                    Message = string.Format(Properties.Translations.CockpitNameNotFoundMessage, target.Action.Endpoint?.CockpitName, target.Name),
                    PropertyMessage = string.Format(Properties.Translations.CockpitNameNotFoundPropertyMessage, target.Action.Endpoint?.CockpitName),
                };
            }

            return ValidationResult.ValidResult;
        }
    }
}
