using solroFen.Studio.Core.Contract.Extensions;
using solroFen.Studio.Core.Contract.Internal.Presentation;
using solroFen.Studio.Core.Contract.Internal.Services;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Contract.Workflow;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Validation.Properties;

namespace solroFen.Studio.Web.Validation.Workflow;
/// <summary>
/// Flags workflow items whose name contains whitespace and offers a fix that renames them and keeps
/// every language's translation keys in step.
/// </summary>
internal class WorkflowItemNamesShouldNotContainWhitespaceAnalyzer : solroFen.Studio.Core.Entities.Issues.Analyzer<WebWorkflowItem>
{
    private readonly IWorkflowItemModifier _workflowItemModifier;
    private readonly ITranslationManager _translationManager;
    private readonly INameGenerator _nameGenerator;
    private readonly IDialogPresenter _dialogPresenter;

    public WorkflowItemNamesShouldNotContainWhitespaceAnalyzer(IWorkflowItemModifier workflowItemModifier, IDialogPresenter presenter, INameGenerator nameGenerator, ITranslationManager translationManager)
    {
        _workflowItemModifier = workflowItemModifier;
        _translationManager = translationManager;
        _nameGenerator = nameGenerator;
        _dialogPresenter = presenter;
    }
    public override string Id => "SWF0045";

    public override Severity Severity => Severity.Warning;

    public override string PropertyName => "Name";

    protected override async Task<ValidationResult> EvaluateAsync(WebWorkflowItem target, EntityCache context)
    {
        await Task.Yield();

        if (target.Name.ContainsWhitespace())
        {
            return new ValidationResult("")
            {
                Message = string.Format(Translations.WorkflowItemNamesShouldNotContainWhitespaceMessage, target.Name),
                PropertyMessage = Translations.WorkflowItemNamesShouldNotContainWhitespacePropertyMessage
            };
        }

        return ValidationResult.ValidResult;
    }

    public override Action<solroFen.Studio.Core.Entities.Workflow.WorkflowItem> Fix => target =>
    {
        // Apply for all workflow items
        IEnumerable<Core.Entities.Workflow.WorkflowItem> items = [target];

        // Primary applies the fix to every item in the workflow, Secondary to this item only, None
        // cancels without changing anything.
        var result = _dialogPresenter.ShowContentDialog(Translations.ApplyToAllItems, null, Translations.Yes, Translations.No, Translations.Cancel);

        if (result == Core.Contract.Internal.Presentation.ContentDialogResult.None)
        {
            return;
        }

        if (result == Core.Contract.Internal.Presentation.ContentDialogResult.Primary)
        {
            items = target.Workflow.AllItems;
        }

        // Deferred query over every language's translations, so each ApplyFix sees keys already
        // renamed by earlier items in the same run.
        IEnumerable<Core.Entities.Localization.Translation> allTranslations = target.Solution.Languages.SelectMany(l => l.Translations);

        foreach (var item in items)
        {
            ApplyFix(item, allTranslations);
        }
    };

    private void ApplyFix(Core.Entities.Workflow.WorkflowItem item, IEnumerable<Core.Entities.Localization.Translation> allTranslations)
    {
        string newName = item.Name.RemoveWhitespaces();
        // Items whose name has no whitespace are left untouched, so applying to all items only
        // renames the offending ones.
        if (newName != item.Name)
        {
            // We generate a unique name, so each name is unique and a new one has no more duplicates.
            newName = _nameGenerator.GenerateUniqueName(newName, allTranslations.Select(t => t.Key), format: "{0}{1}");

            // Materialized before any key changes, because UpdateKey rewrites the keys this query
            // filters on.
            var usages = allTranslations.Where(t => t.Key == item.Name).ToList();

            // We have some old items that are not translated at all.
            // We need to make sure we add the missing translations to each language
            if (usages.Count == 0)
            {
                // With no existing entry, each language gets the new key with the old name as its
                // text, so the displayed label stays as before.
                item.Solution.Languages.ToList().ForEach(l => _translationManager.AddTranslation(l, new Core.Entities.Localization.Translation(l)
                {
                    Key = newName,
                    Value = item.Name
                }));
            }
            // We need to rebind these keys, so they get the new name.
            else
            {
                // Every language's entry for the old name is moved to the new key, keeping the
                // languages in step.
                usages.ForEach(t => _translationManager.UpdateKey(t, newName));
            }

            // Finally we rename the item, so changes will trigger translations to reload (and give fresh output in UI)
            _workflowItemModifier.Rename(item, newName);
        }
    }
}
