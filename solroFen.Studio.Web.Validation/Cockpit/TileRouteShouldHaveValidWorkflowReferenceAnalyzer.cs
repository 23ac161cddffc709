using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Web.Entities;
using System.Linq;

namespace solroFen.Studio.Web.Validation.Cockpit
{
    
    /// <summary>
    /// Warns when a tile's endpoint names a workflow with no matching ".swf" file in the tile's web
    /// project.
    /// </summary>
    internal class TileRouteShouldHaveValidWorkflowReferenceAnalyzer : Analyzer<Tile>
    {

        public override string Id => "SCP0006";
        public override Severity Severity => Severity.Warning;

        public override string PropertyName => nameof(CockpitAction.Endpoint);

        protected override async System.Threading.Tasks.Task<ValidationResult> EvaluateAsync(Tile target, EntityCache context)
        {
            await Task.Yield();

            if (target.Action.Endpoint?.WorkflowName is null)
                return ValidationResult.ValidResult;

            // Extension match ignores case, but the name without extension must match the
            // endpoint's workflow name exactly.
            var workflow = target.WebProject
                .AllItems
                .OfType<FileAsset>()
                .Where(f => f.Name.EndsWith(".swf", StringComparison.OrdinalIgnoreCase))
                .FirstOrDefault(f => f.NameWithoutExtension == target.Action.Endpoint.WorkflowName);

            if (workflow is null)
            {
                return new ValidationResult(Id)
                {
                    Message = string.Format(Properties.Translations.WorkflowNameNotFoundMessage, target.Action.Endpoint.WorkflowName, target.Name),
                    PropertyMessage = string.Format(Properties.Translations.WorkflowNameNotFoundPropertyMessage, target.Action.Endpoint.WorkflowName),
                };
            }

            return ValidationResult.ValidResult;
        }
    }
}
