/*
 * Raises an error on a route whose endpoint names an item that does not exist in the named
 * workflow. The workflow comes from the entity cache when it is there; otherwise it is loaded from
 * the project's matching .mwf file through the repository and added to the cache, so later
 * analyzers using the same cache find it without loading it again.
 */
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Contract;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.Validation.Properties;

namespace solroFen.Studio.Mobile.Validation.Workflow
{
	/// <summary>
	/// Analyzer for the element reference in a <see cref="Route"/>
	/// </summary>
	internal class RoutesShouldHaveValidElementReferenceAnalyzer : Analyzer<Route>
	{
		public RoutesShouldHaveValidElementReferenceAnalyzer(IMobileWorkflowRepository repository)
		{
			_repository = repository;
		}

		/// <summary>
		/// Set once by the constructor and used only when the workflow is not already cached.
		/// </summary>
		IMobileWorkflowRepository _repository;

		public override string Id => "MWF0005";
		public override Severity Severity => Severity.Error;

		public override string PropertyName => nameof(Route.Endpoint);
		
		protected override async Task<ValidationResult> EvaluateAsync(Route target, EntityCache context)
		{
			// Endpoints lacking the endpoint, the workflow name or the item name pass, since
			// nothing can be looked up.
			if (target.Endpoint == null)
				return ValidationResult.ValidResult;
			if (target.Endpoint.WorkflowName == null)
				return ValidationResult.ValidResult;
			if (target.Endpoint.ItemName == null)
				return ValidationResult.ValidResult;
			// The cached workflows are searched first, and only those belonging to the route's
			// own project count.
			var referencedWorkflow = context.Entities.OfType<global::solroFen.Studio.Core.Entities.Workflow.Workflow>().FirstOrDefault(w => w.Project == target.Project && w.Name == target.Endpoint.WorkflowName);
			if (referencedWorkflow == null)
			{
				// A missing file also passes; the extension test ignores case, so Route.MWF
				// matches workflow name Route.
				var file = target.Project.AllItems.OfType<FileAsset>().Where(f => f.Name.EndsWith(".mwf", StringComparison.OrdinalIgnoreCase)).FirstOrDefault(f => f.NameWithoutExtension == target.Endpoint.WorkflowName);
				if (file == null)
					return ValidationResult.ValidResult;
				referencedWorkflow = await _repository.LoadWorkflowAsync(file);
				if(referencedWorkflow != null)
					context.Entities.Add(referencedWorkflow);
			}
			// Any MobileWorkflowItem among AllItems counts here, not just activators; a failed
			// load also ends up here and is reported as not found.
			if (referencedWorkflow?.AllItems.OfType<MobileWorkflowItem>().FirstOrDefault(v => v.Name == target.Endpoint.ItemName) == null)
				return new ValidationResult(string.Empty)
				{
					Message = string.Format(Translations.ElementNameNotFoundMessage, target.Endpoint?.ItemName, target.Name),
					PropertyMessage = string.Format(Translations.ElementNameNotFoundPropertyMessage, target.Endpoint?.ItemName)
				};
			return ValidationResult.ValidResult;
		}
	}
}
