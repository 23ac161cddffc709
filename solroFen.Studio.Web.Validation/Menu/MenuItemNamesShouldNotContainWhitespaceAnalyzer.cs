/*
 * Reports menu item names that contain whitespace and offers a fix that strips the whitespace and
 * keeps translations in step with the new name. Fix first asks through a three-button dialog
 * whether to apply the change to every item of the target's menu, or only to the target. ApplyFix
 * then handles each item: it removes whitespace and makes the result unique among all translation
 * keys across the solution's languages. It then either re-keys existing translations that use the
 * old name or adds one translation per language whose value is the old name.
 */
using solroFen.Studio.Core.Contract.Extensions;
using solroFen.Studio.Core.Contract.Internal.Presentation;
using solroFen.Studio.Core.Contract.Internal.Services;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Core.Entities.Localization;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Validation.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace solroFen.Studio.Web.Validation.Menu
{
    /// <summary>
    /// Represents the validator for checking whether menu item names contain whitespaces.
    /// </summary>
    internal class MenuItemNamesShouldNotContainWhitespaceAnalyzer : Analyzer<MenuItem>
    {
        /// <summary>
        /// Only Fix and ApplyFix use these services; evaluation needs none of them.
        /// </summary>
        private readonly ITranslationManager _translationManager;
        private readonly IDialogPresenter _dialogPresenter;
        private readonly INameGenerator _nameGenerator;

        public MenuItemNamesShouldNotContainWhitespaceAnalyzer(ITranslationManager translationManager, IDialogPresenter dialogPresenter, INameGenerator nameGenerator)
        {
            _translationManager = translationManager;
            _dialogPresenter = dialogPresenter;
            _nameGenerator = nameGenerator;
        }

        public override string Id => "SMN0014";

        public override Severity Severity => Severity.Error;

        public override string PropertyName => nameof(MenuItem.Name);

        protected override async Task<ValidationResult> EvaluateAsync(MenuItem target, EntityCache context)
        {
            await Task.Yield();

            if (target.Name.ContainsWhitespace())
            {
                return new ValidationResult(Id)
                {
                    Message = string.Format(Translations.MenuItemNamesShouldNotContainWhitespaceMessage, target.Name),
                    PropertyMessage = Translations.MenuItemNamesShouldNotContainWhitespacePropertyMessage
                };
            }
            return ValidationResult.ValidResult;
        }

        public override Action<MenuItem> Fix => (MenuItem target) =>
        {
            var items = new[] { target }.AsEnumerable();
            // The dialog offers Yes, No and Cancel.
            var result = _dialogPresenter.ShowContentDialog(Translations.ApplyToAllCockpitItems,
                null,
                primaryText: Translations.Yes,
                secondaryText: Translations.No,
                closeText: Translations.Cancel);

            // Result None aborts with nothing changed; any other non-Primary result keeps the list
            // to the target alone.
            if (result == ContentDialogResult.None)
            {
                return;
            }
            if (result == ContentDialogResult.Primary)
            {
                // Primary widens the fix to every item in the target's menu, including items whose
                // names have no whitespace, which ApplyFix skips.
                items = target.Menu.AllItems;
            }

            // This is a deferred LINQ query, so each use inside ApplyFix enumerates the languages'
            // translations as they stand at that moment.
            var allTranslations = target.Solution.Languages.SelectMany(l => l.Translations);

            foreach (var item in items)
            {
                ApplyFix(item, allTranslations);
            }
        };

        private void ApplyFix(MenuItem item, IEnumerable<Translation> allTranslations)
        {
            // For example, "Main Menu" becomes "MainMenu"; a name without whitespace is left
            // untouched.
            string newName = item.Name.RemoveWhitespaces();
            if (newName != item.Name)
            {
                // The stripped name is checked against every existing translation key, so the
                // generator can return a different name when "MainMenu" is already taken.
                newName = _nameGenerator.GenerateUniqueName(newName, allTranslations.Select(t => t.Key));
                // ToList captures the matches before any key is changed, so renaming does not
                // alter the list being walked.
                var matchTranslations = allTranslations.Where(t => t.Key == item.Name).ToList();
                if (matchTranslations.Count == 0)
                {
                    // With no translation keyed by the old name, each language gets a new entry
                    // whose value is the old name, so the displayed text stays "Main Menu".
                    item.Solution.Languages.ToList().ForEach(l => _translationManager.AddTranslation(l, new Translation(l) { Key = newName, Value = item.Name }));
                }
                else
                {
                    matchTranslations.ForEach(t => _translationManager.UpdateKey(t, newName));
                }
                // The name is assigned last because the translation lookup above matches on the
                // old name.
                item.Name = newName;
            }
        }
    }
}
