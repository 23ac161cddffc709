/*
 * Suggests renaming a view whose name is shared by another view in the same workflow. All workflow
 * items are narrowed to views and the target itself is removed. Any remaining view with an equal
 * name triggers the result.
 */
namespace solroFen.Studio.Web.Validation.Workflow;

using System.Linq;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Validation.Properties;

internal class ViewNamesMustBeUniqueAnalyzer : Analyzer<WebView>
{
    public override string Id => "SWF0001";

    public override string PropertyName => nameof(WebView.Name);

    public override Severity Severity => Severity.Suggestion;

    protected override async Task<ValidationResult> EvaluateAsync(WebView target, EntityCache context)
    {
        await Task.Yield();
        // String equality is ordinal and case-sensitive, so Home and home do not clash.
        if (target.Workflow.AllItems.OfType<WebView>().Except([target]).Where(v => v.Name == target.Name).Any())
        {
            return new(Id)
            {
                Message = string.Format(Translations.ViewNamesMustBeUniqueMessage, target.Name),
                PropertyMessage = string.Format(Translations.ViewNamesMustBeUniquePropertyMessage, target.Name)
            };
        }

        return ValidationResult.ValidResult;
    }
}
