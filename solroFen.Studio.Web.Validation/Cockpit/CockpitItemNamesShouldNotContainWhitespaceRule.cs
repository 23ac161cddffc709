/*
 * Warns about cockpit items whose names contain whitespace and renames them, carrying the
 * translation keys along. Fix asks whether to apply the change to every item of the cockpit and
 * then calls ApplyFix for each chosen item. ApplyFix strips the whitespace and picks a name unused
 * by any translation key. It then either re-keys the matching translations or creates new ones
 * before renaming the item.
 */
using solroFen.Studio.Core.Contract.Extensions;
using solroFen.Studio.Core.Contract.Internal.Presentation;
using solroFen.Studio.Core.Contract.Internal.Services;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Core.Entities.Localization;
using solroFen.Studio.Web.Contract;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Validation.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace solroFen.Studio.Web.Validation.Cockpit;

internal class CockpitItemNamesShouldNotContainWhitespaceRule(ITranslationManager translationManager, INameGenerator nameGenerator, IDialogPresenter dialogPresenter) : ValidationRule<CockpitItem>
{
    private readonly ITranslationManager _translationManager = translationManager;
    private readonly INameGenerator _nameGenerator = nameGenerator;
    private readonly IDialogPresenter _dialogPresenter = dialogPresenter;

    public override string Id => "SCP0033";

    public override Severity Severity => Severity.Warning;

    public override string PropertyName { get; } = nameof(CockpitItem.Name);

    protected override async Task<ValidationResult> EvaluateAsync(CockpitItem target, ValidationContext context)
    {
        // Simulate some asynchronous work to ensure the method is truly awaited
        await Task.Yield();

        if (target.Name.ContainsWhitespace())
        {
            return new(Id)
            {
                Message = string.Format(Translations.CockpitItemNamesShouldNotContainWhitespaceMessage, target.Name),
                PropertyMessage = Translations.CockpitItemNamesShouldNotContainWhitespacePropertyMessage,
            };
        }

        return ValidationResult.ValidResult;
    }

    public override Action<CockpitItem> Fix => (target) =>
    {
        IEnumerable<CockpitItem> cockpitItems = [target];
        var result = _dialogPresenter.ShowContentDialog(Translations.ApplyToAllCockpitItems, null, Translations.Yes, Translations.No, Translations.Cancel);
        // A None result aborts without changes, Primary widens the fix to all items of the
        // cockpit, and any other result keeps only the target.
        if (result == ContentDialogResult.None)
        {
            return;
        }
        else if (result == ContentDialogResult.Primary)
        {
            cockpitItems = target.Cockpit.AllItems;
        }
        // The query is deferred, so each use inside ApplyFix enumerates the solution's current
        // translations across all languages again.
        var allTranslations = target.Solution.Languages.SelectMany(l => l.Translations);
        foreach (var item in cockpitItems)
        {
            ApplyFix(item, allTranslations);
        }
    };

    private void ApplyFix(CockpitItem item, IEnumerable<Translation> allTranslations)
    {
        string newName = item.Name.RemoveWhitespaces();
        // Names without whitespace are left alone, so running the fix over all items changes only
        // the offending ones.
        if (newName != item.Name)
        {
            // Uniqueness is checked against the translation keys of every language: "Sales
            // Overview" becomes "SalesOverview", or another name from the generator if that key is
            // taken.
            newName = _nameGenerator.GenerateUniqueName(newName, takenNames: allTranslations.Select(t => t.Key));
            // This must run while item.Name still holds the old name, and ToList fixes the set
            // before UpdateKey changes the keys.
            var translations = allTranslations.Where(t => t.Key == item.Name).ToList();

            // With no translation under the old name, one is added per language, keyed by the new
            // name and holding the old name as its value, so the displayed text keeps its spaces.
            if (translations.Count == 0)
            {
                item.Solution.Languages.ToList().ForEach(l => _translationManager.AddTranslation(l, new Translation(l)
                {
                    Key = newName,
                    Value = item.Name
                }));
            }
            else
            {
                // Existing translations under the old name are re-keyed and keep their values for
                // each language.
                translations.ForEach(t => _translationManager.UpdateKey(t, newName));
            }
            item.Name = newName;
        }
    }
}
