/*
 * Reports an error when a web project's target version is anything other than one fixed string,
 * and offers an action that opens that project's settings window.
 */
using solroFen.Studio.Core.Contract.Internal.Services;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Validation.Properties;

namespace solroFen.Studio.Web.Validation.Project
{
	internal class ProjectMustHaveTargetVersion2024_v202Analyzer : Analyzer<WebProject>
	{
		private readonly IProjectRegistryInternal _projectRegistry;

		public ProjectMustHaveTargetVersion2024_v202Analyzer(IProjectRegistryInternal projectRegistry)
		{
			_projectRegistry = projectRegistry;
		}

		public override string Id => "WP0002";

		public override string PropertyName => nameof(WebProject.TargetVersion);

		public override Severity Severity => Severity.Error;

		protected override async Task<ValidationResult> EvaluateAsync(WebProject target, EntityCache context)
		{
			await Task.Yield();
			// The comparison is exact and case-sensitive, so a null or differently written version
			// is also reported.
			if (target.TargetVersion != "2024_v2.0.2")
			{
				return new ValidationResult
				{
					Message = string.Format(Translations.ProjectMustHaveTargetVersion2024_v202Message, target.Name)
				};
			}
			return ValidationResult.ValidResult;
		}

		public override Action<WebProject> Action => delegate(WebProject target)
		{
			// If the registry returns no presenter for the project id, the action does nothing.
			_projectRegistry.GetProjectPresenterForProject(target.Id)?.ShowProjectSettingsWindow(target);
		};
	}
}
