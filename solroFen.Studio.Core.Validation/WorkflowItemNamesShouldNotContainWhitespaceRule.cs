/*
 * Flags workflow items whose names contain whitespace and offers a fix that renames them. The fix
 * asks whether to apply it to every item in the workflow, then strips whitespace from each chosen
 * name. It makes the new name unique among all translation keys in all languages and moves or
 * creates the translations for that key. Only then is the item renamed.
 */
using solroFen.Studio.Core.Contract.Extensions;
using solroFen.Studio.Core.Contract.Internal.Presentation;
using solroFen.Studio.Core.Contract.Internal.Services;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Contract.Workflow;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Core.Validation.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace solroFen.Studio.Core.Validation;

internal class WorkflowItemNamesShouldNotContainWhitespaceRule : ValidationRule<WorkflowItem>
{
    private readonly IWorkflowItemModifier _workflowItemModifier;
    private readonly ITranslationManager _translationManager;
    private readonly INameGenerator _nameGenerator;
    private readonly IDialogPresenter _dialogPresenter;

    public WorkflowItemNamesShouldNotContainWhitespaceRule(
        IWorkflowItemModifier workflowItemModifier,
        IDialogPresenter presenter,
        INameGenerator nameGenerator,
        ITranslationManager translationManager)
    {
        _workflowItemModifier = workflowItemModifier;
        _translationManager = translationManager;
        _nameGenerator = nameGenerator;
        _dialogPresenter = presenter;
    }
    
    public override string Id => "STD0004";
    public override Severity Severity => Severity.Warning;
    public override string PropertyName => nameof(WorkflowItem.Name);
    
    protected override async Task<ValidationResult> EvaluateAsync(WorkflowItem target, ValidationContext context)
    {
        await Task.Yield();
        return target.Name.ContainsWhitespace()
            ? new ValidationResult
            {
                Message = string.Format(Translations.WorkflowItemNamesShouldNotContainWhitespaceMessage, target.Name),
                PropertyMessage = Translations.WorkflowItemNamesShouldNotContainWhitespacePropertyMessage
            }
            : ValidationResult.ValidResult;
    }
    
    /// <summary>
    /// A Primary dialog result widens the fix to all items of the target's workflow. A None result
    /// cancels without changes. Any other result fixes only the target.
    /// </summary>
    public override Action<WorkflowItem> Fix => target =>
    {
        IEnumerable<WorkflowItem> targets = new[] { target };
        var result = _dialogPresenter.ShowContentDialog(Translations.ApplyToAllItems, null, Translations.Yes, Translations.No, Translations.Cancel);

        if (result == Contract.Internal.Presentation.ContentDialogResult.Primary)
        {
            targets = target.Workflow.AllItems;
        }
        else if (result == Contract.Internal.Presentation.ContentDialogResult.None)
        {
            return;
        }

        // SelectMany is deferred, so each ApplyFix call enumerates the languages' translations
        // anew rather than a snapshot taken here.
        var allTranslations = target.Solution.Languages.SelectMany(l => l.Translations);
        foreach (var item in targets)
        {
            ApplyFix(item, allTranslations);
        }
    };

    private void ApplyFix(WorkflowItem item, IEnumerable<Entities.Localization.Translation> allTranslations)
    {
        // A name without whitespace comes back equal and is left untouched, so applying to all
        // items only changes the offending ones.
        var newName = item.Name.RemoveWhitespaces();
        if (newName != item.Name)
        {
            // Uniqueness is checked against translation keys across every language, not against
            // other item names.
            newName = _nameGenerator.GenerateUniqueName(newName, allTranslations.Select(t => t.Key));
            // Matches are gathered by the old name before any key or name changes, and
            // materialized so that updating keys cannot change the set while it is being iterated.
            var currentTranslations = allTranslations.Where(t => t.Key == item.Name).ToList();
            if (currentTranslations.Count == 0)
            {
                // With no existing translation, one is added per language under the new key, with
                // the original spaced name as its value.
                item.Solution.Languages.ToList().ForEach(l => _translationManager.AddTranslation(l, new Entities.Localization.Translation(l)
                {
                    Key = newName,
                    Value = item.Name
                }));
            }
            else
            {
                currentTranslations.ForEach(t => _translationManager.UpdateKey(t, newName));
            }

            // Renaming comes last, after the translations have been moved to the new key.
            _workflowItemModifier.Rename(item, newName);
        }
    }
}
