/*
 * For each edge leaving a tab or page, checks that the next workflow item is the kind of view the
 * item's mode requires. The view locator finds the subsequent item. Form mode needs a Form and
 * every other mode needs a List. A mismatch yields a suggestion naming the tab or page, its tab
 * bar or wizard, and the found item's type.
 */
namespace solroFen.Studio.Web.Validation.Workflow;

using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Web.Contract;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Entities.Interfaces;
using solroFen.Studio.Web.Validation.Properties;

internal class TabOrPageMustHaveCorrectChildViewAnalyzer(IValidationContextViewLocator viewLocator) : Analyzer<WebEdge>
{
    public override string Id => "SWF0034";

    public override Severity Severity => Severity.Suggestion;

    public override string PropertyName => string.Empty;

    protected override async Task<ValidationResult> EvaluateAsync(WebEdge target, EntityCache context)
    {
        var view = target.StartItem;
        if (view is not ITab tabItem)
        {
            return ValidationResult.ValidResult;
        }

        var child = await viewLocator.FindSubsequentWorkflowItemAsync(view, context);
        var childName = child?.GetType().Name ?? string.Empty;
        // Uses the localized text stored under the type name when the resource set has one,
        // otherwise keeps the raw type name.
        childName = Translations.ResourceManager.GetString(childName) ?? childName;

        switch (tabItem.Mode)
        {
            // A null child also fails this test, so a form-mode tab with nothing after it is
            // reported.
            case TabMode.Form when child is not Form:
                {
                    if (view is Tab tab)
                    {
                        return new(Id)
                        {
                            Message = string.Format(Translations.TabNeedsConnectedFormMessage, tab, tab.TabBar, childName, child),
                        };
                    }
                    else if (view is Page page)
                    {
                        return new(Id)
                        {
                            Message = string.Format(Translations.PageNeedsConnectedFormMessage, page, page.Wizard, childName, child),
                        };
                    }

                    // Reached only for an ITab that is neither Tab nor Page, which then passes as
                    // valid.
                    break;
                }

            // Covers list mode and any other non-form mode. For example, a list-mode page followed
            // by a Form is reported.
            case not TabMode.Form when child is not List:
                {
                    if (view is Tab tab)
                    {
                        return new(Id)
                        {
                            Message = string.Format(Translations.TabNeedsConnectedListMessage, tab, tab.TabBar, childName, child),
                        };
                    }
                    else if (view is Page page)
                    {
                        return new(Id)
                        {
                            Message = string.Format(Translations.PageNeedsConnectedListMessage, page, page.Wizard, childName, child),
                        };
                    }

                    break;
                }

            default:
                break;
        }

        return ValidationResult.ValidResult;
    }
}
