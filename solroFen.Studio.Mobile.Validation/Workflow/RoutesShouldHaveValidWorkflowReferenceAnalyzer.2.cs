/*
 * Raises an error on a route whose endpoint workflow name matches no .mwf file in the route's
 * project, judging by file name alone without loading the workflow.
 */
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.Validation.Properties;

namespace solroFen.Studio.Mobile.Validation.Workflow
{
	/// <summary>
	/// Analyzer for the workflow reference in a <see cref="Route"/>
	/// </summary>
	internal class RoutesShouldHaveValidWorkflowReferenceAnalyzer : Analyzer<Route>
	{
		public override string Id => "MWF0004";
		public override Severity Severity => Severity.Error;

		public override string PropertyName => nameof(Route.Endpoint);

		protected override async Task<ValidationResult> EvaluateAsync(Route target, EntityCache context)
		{
			await Task.Yield();
			// A route with no endpoint or no workflow name is not judged.
			if (target.Endpoint  == null)
				return ValidationResult.ValidResult;
			if (target.Endpoint .WorkflowName == null)
				return ValidationResult.ValidResult;
			// The extension test ignores case, but the names are compared with ordinal equality,
			// so workflow name main does not match Main.mwf.
			var referencedWorkflow = target.Project.AllItems.OfType<FileAsset>().Where(f => f.Name.EndsWith(".mwf",StringComparison.OrdinalIgnoreCase)).FirstOrDefault(f => f.NameWithoutExtension == target.Endpoint .WorkflowName);
			if (referencedWorkflow == null)
				return new ValidationResult(string.Empty)
				{
					Message = string.Format(Translations.WorkflowNameNotFoundMessage, target.Endpoint?.WorkflowName, target.Name),
					PropertyMessage = string.Format(Translations.WorkflowNameNotFoundPropertyMessage, target.Endpoint?.WorkflowName)
				};
			return ValidationResult.ValidResult;
		}
	}
}
