/*
 * Reports cockpit items whose name contains whitespace and offers a fix that strips it. The fix
 * first asks whether to apply the change to every item of the cockpit. For each chosen item it
 * builds a whitespace-free name that is unique among all translation keys in the solution. It
 * keeps the translations in step: translations keyed by the old name get the new key, and if none
 * exist, each language gets a new translation mapping the new key to the old name. The item's name
 * is changed last.
 */
using solroFen.Studio.Core.Contract.Extensions;
using solroFen.Studio.Core.Contract.Internal.Presentation;
using solroFen.Studio.Core.Contract.Internal.Services;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Validation.Properties;

namespace solroFen.Studio.Web.Validation.Cockpit;

internal class CockpitItemNamesShouldNotContainWhitespaceAnalyzer (ITranslationManager translationManager, INameGenerator nameGenerator, IDialogPresenter dialogPresenter) : Analyzer<CockpitItem>
{
    private readonly ITranslationManager _translationManager = translationManager;
    private readonly INameGenerator _nameGenerator = nameGenerator;
    private readonly IDialogPresenter _dialogPresenter = dialogPresenter;

    public override string Id => "SCP0017";

    public override Severity Severity => Severity.Warning;

    public override string PropertyName => nameof(CockpitItem.Name);

    protected override async Task<ValidationResult> EvaluateAsync(CockpitItem target, EntityCache context)
    {
        // Yielding makes the rest of the check run as a continuation, so the caller receives an
        // incomplete task first.
        await Task.Yield();

        if (target.Name.ContainsWhitespace())
        {
            return new(Id)
            {
                Message = string.Format(Translations.CockpitItemNamesShouldNotContainWhitespaceMessage, target.Name),
                PropertyMessage = Translations.CockpitItemNamesShouldNotContainWhitespacePropertyMessage
            };
        }

        return ValidationResult.ValidResult;
    }

    public override Action<CockpitItem> Fix => (target) =>
    {
        var itemsToProcess = new[]
        {
            target
        }.AsEnumerable();

        // Primary (Yes) widens the fix to every item in the cockpit, Cancel aborts, and any other
        // result fixes only the target.
        var dialogResult = _dialogPresenter.ShowContentDialog(
            Translations.ApplyToAllCockpitItems,
            null,
            Translations.Yes,
            Translations.No,
            Translations.Cancel);

        if (dialogResult == ContentDialogResult.Cancel)
        {
            return;
        }

        if (dialogResult == ContentDialogResult.Primary)
        {
            itemsToProcess = target.Cockpit.AllItems;
        }

        // This is a deferred query, so each enumeration reads the languages' current translations;
        // keys added or renamed for one item are seen when the next item's unique name is
        // generated.
        var allTranslations = target.Solution.Languages.SelectMany(l => l.Translations);

        foreach (CockpitItem item in itemsToProcess)
        {
            ApplyFix(item, allTranslations);
        }
    };

    private void ApplyFix(CockpitItem item, IEnumerable<Core.Entities.Localization.Translation> allTranslations)
    {
        var newName = item.Name.RemoveWhitespaces();

        // Names without whitespace are left alone, and so are their translations.
        if (newName != item.Name)
        {
            newName = _nameGenerator.GenerateUniqueName(newName, allTranslations.Select(t => t.Key));
            // The list is materialized before any key changes, because UpdateKey alters the very
            // Key this filter tests; the filter also uses item.Name, which is why the name is
            // assigned only at the end.
            var translations = allTranslations.Where(t => t.Key == item.Name).ToList();

            if (translations.Count == 0)
            {
                var languages = item.Solution.Languages.ToList();
                languages.ForEach(l =>
                {
                    // The old spaced name becomes the value, e.g. "Sales Overview" gets the key
                    // "SalesOverview" (or a unique variant from the generator) with the value
                    // "Sales Overview" in each language.
                    _translationManager.AddTranslation(l, new Core.Entities.Localization.Translation(l) { Key = newName, Value = item.Name });
                });
            }
            else
            {
                translations.ForEach(t => _translationManager.UpdateKey(t, newName));
            }

            item.Name = newName;
        }
    }
}
