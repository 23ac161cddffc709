/*
 * Reports an error when a web project has no main menu file, with both a project message and a
 * message for the MainMenuFile property, and offers an action that opens the project settings
 * window.
 */
using solroFen.Studio.Core.Contract.Internal.Services;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Validation.Properties;

namespace solroFen.Studio.Web.Validation.Project
{
	internal class ProjectNeedsMainMenuFileAnalyzer : Analyzer<WebProject>
	{
		private readonly IProjectRegistryInternal _projectRegistry;

		public ProjectNeedsMainMenuFileAnalyzer(IProjectRegistryInternal projectRegistry)
		{
			_projectRegistry = projectRegistry;
		}

		public override string Id => "WP0001";

		public override string PropertyName => nameof(WebProject.MainMenuFile);

		public override Severity Severity => Severity.Error;

		protected override async Task<ValidationResult> EvaluateAsync(WebProject target, EntityCache context)
		{
			await Task.Yield();
			// Only null is checked, so whether the assigned file exists is not examined here.
			if (target.MainMenuFile == null)
			{
				return new ValidationResult
				{
					Message = string.Format(Translations.ProjectNeedsMainMenuFileMessage, target.Name),
					PropertyMessage = Translations.ProjectNeedsMainMenuFilePropertyMessage
				};
			}
			return ValidationResult.ValidResult;
		}

		public override Action<WebProject> Action => delegate(WebProject target)
		{
			// The null-conditional call skips the window when no presenter is registered for the
			// project id.
			_projectRegistry.GetProjectPresenterForProject(target.Id)?.ShowProjectSettingsWindow(target);
		};
	}
}
