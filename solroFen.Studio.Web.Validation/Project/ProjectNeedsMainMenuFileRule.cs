/*
 * Reports an error when a web project has no main menu file, and offers an action that opens the
 * project settings window, where the user can choose one. The presenter for that window comes from
 * the injected project registry, looked up by project Id.
 */
using solroFen.Studio.Core.Contract.Internal.Services;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Web.Entities;
using Newtonsoft.Json;
using Translations = global::solroFen.Studio.Web.Validation.Properties.Translations;

namespace solroFen.Studio.Web.Validation.Project;

internal class ProjectNeedsMainMenuFileRule : ValidationRule<WebProject>
{
    private readonly IProjectRegistryInternal _projectRegistry;

    public ProjectNeedsMainMenuFileRule(IProjectRegistryInternal projectRegistry)
    {
        _projectRegistry = projectRegistry;
    }

    public override string Id => "WP0001";

    public override string PropertyName => nameof(WebProject.MainMenuFile);

    public override Severity Severity => Severity.Error;

    protected override async Task<ValidationResult> EvaluateAsync(WebProject target, ValidationContext context)
    {
        await Task.Yield();
        // Only null is flagged; the rule does not check whether an assigned file exists or is a
        // menu.
        if (target.MainMenuFile is null)
        {
            return new ValidationResult
            {
                Message = string.Format(Translations.ProjectNeedsMainMenuFileMessage, target.Name),
                PropertyMessage = Translations.ProjectNeedsMainMenuFilePropertyMessage
            };
        }
        return ValidationResult.ValidResult;
    }

    /// <summary>
    /// No automatic change is made; the user picks the file in the window that opens.
    /// </summary>
    public override Action<WebProject>? Action => target =>
    {
        var presenter = _projectRegistry.GetProjectPresenterForProject(target.Id);
        // If no presenter is registered for the project, the action does nothing.
        presenter?.ShowProjectSettingsWindow(target);
    };
}
