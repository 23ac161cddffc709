/*
 * Suggests filling in the child list when a tab or page is in list mode but has none. Items in
 * other modes, or with a child list set, pass. The message uses tab wording for a Tab and page
 * wording for any other ITab.
 */
namespace solroFen.Studio.Web.Validation.Workflow;

using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Entities.Interfaces;
using solroFen.Studio.Web.Validation.Properties;

internal class TabOrPageListAttributeMustNotBeEmptyAnalyzer : Analyzer<ITab>
{
    public override string Id => "SWF0049";

    public override Severity Severity => Severity.Suggestion;

    public override string PropertyName => "ChildList";

    protected override async Task<ValidationResult> EvaluateAsync(ITab target, EntityCache context)
    {
        // Yields once so the method completes asynchronously; the check itself awaits nothing.
        await Task.Yield();
        if (target.Mode == TabMode.List && target.ChildList == null)
        {
            if (target is Tab)
            {
                // The property message receives the literal text ChildList through nameof.
                return new(Id)
                {
                    Message = string.Format(Translations.TabListAttributeMustNotBeEmptyMessage, target.Name),
                    PropertyMessage = string.Format(Translations.TabListAttributeMustNotBeEmptyPropertyMessage, nameof(target.ChildList))
                };
            }

            return new(Id)
            {
                Message = string.Format(Translations.PageListAttributeMustNotBeEmptyMessage, target.Name),
                PropertyMessage = string.Format(Translations.PageListAttributeMustNotBeEmptyPropertyMessage, nameof(target.ChildList))
            };
        }

        return ValidationResult.ValidResult;
    }
}
