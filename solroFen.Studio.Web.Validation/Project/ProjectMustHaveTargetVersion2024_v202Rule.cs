/*
 * Reports an error when a web project's TargetVersion is anything other than "2024_v2.0.2", and
 * offers an action that opens the project settings window instead of changing the value itself.
 * The injected project registry supplies the presenter for that window.
 */
using solroFen.Studio.Core.Contract.Internal.Services;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Web.Entities;
using Translations = global::solroFen.Studio.Web.Validation.Properties.Translations;

namespace solroFen.Studio.Web.Validation.Project;

internal class ProjectMustHaveTargetVersion2024_v202Rule : ValidationRule<WebProject>
{
    private readonly IProjectRegistryInternal _projectRegistry;

    public ProjectMustHaveTargetVersion2024_v202Rule(IProjectRegistryInternal projectRegistry)
    {
        _projectRegistry = projectRegistry;
    }

    public override string Id => "WP0002";

    public override Severity Severity => Severity.Error;

    public override string PropertyName => nameof(WebProject.TargetVersion);

    protected override async Task<ValidationResult> EvaluateAsync(WebProject target, ValidationContext context)
    {
        await Task.Yield();
        // Exact, case-sensitive comparison, so a null or differently cased version fails.
        if (target.TargetVersion != "2024_v2.0.2")
        {
            return new ValidationResult
            {
                Message = string.Format(Translations.ProjectMustHaveTargetVersion2024_v202Message, target.Name)
            };
        }
        return ValidationResult.ValidResult;
    }

    /// <summary>
    /// Action only opens the settings window, so the project stays unchanged until the user edits
    /// it there.
    /// </summary>
    public override Action<WebProject>? Action => target =>
    {
        var presenter = _projectRegistry.GetProjectPresenterForProject(target.Id);
        // If no presenter is registered for the project's Id, the action does nothing.
        presenter?.ShowProjectSettingsWindow(target);
    };
}
