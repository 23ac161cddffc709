/*
 * Warns when a mobile project has no start route and offers an action that opens the project's
 * settings window. Evaluation checks StartRoute only for null. The failure carries a message built
 * from the project name, plus a property message tied to the "StartRoute" property.
 */
using System;
using System.Threading.Tasks;
using solroFen.Studio.Core.Contract.Internal.Services;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.Validation.Properties;

namespace solroFen.Studio.Mobile.Validation.Project;

internal class ProjectNeedsStartRouteAnalyzer : Analyzer<MobileProject>
{
    IProjectRegistryInternal _projectRegistry;

    public ProjectNeedsStartRouteAnalyzer(IProjectRegistryInternal projectRegistry)
    {
        _projectRegistry = projectRegistry;
    }

    public override string Id => "MP0001";

    public override string PropertyName => "StartRoute";

    public override Severity Severity => Severity.Warning;

    public override Action<MobileProject> Action => (target) =>
    {
        // The presenter is looked up by project id each time the action runs. When the registry
        // returns null, the action does nothing.
        var presenter = _projectRegistry.GetProjectPresenterForProject(target.Id);
        presenter?.ShowProjectSettingsWindow(target);
    };

    protected override async Task<ValidationResult> EvaluateAsync(MobileProject target, EntityCache context)
    {
        await Task.Yield();

        if (target.StartRoute is null)
        {
            return new ValidationResult("") { Message = string.Format(Translations.ProjectNeedsStartRouteMessage, target.Name), PropertyMessage = Translations.ProjectNeedsStartRoutePropertyMessage };
        }

        return ValidationResult.ValidResult;
    }
}
