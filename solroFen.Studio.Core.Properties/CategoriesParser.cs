using solroFen.Studio.Core.Contract.Services;

namespace solroFen.Studio.Core.Properties
{
    /// <summary>
    /// Remembers which property categories the user collapsed, by their description, in the user
    /// settings, so they stay collapsed for the next selection and the next session.
    /// </summary>
    public class CategoriesParser
    {
        private const string CollapsedCategoriesSetting = "Properties.CollapsedCategories";

        private readonly PropertyExplorerViewModel _explorer;
        private readonly ISettingsProvider _settingsProvider;

        public CategoriesParser(PropertyExplorerViewModel explorer, ISettingsProvider settingsProvider)
        {
            _explorer = explorer;
            _settingsProvider = settingsProvider;
        }

        public IReadOnlyCollection<string> LoadCollapsedCategories()
        {
            return _settingsProvider.LoadSetting<string[]>(CollapsedCategoriesSetting) ?? [];
        }

        /// <summary>
        /// The categories shown now are saved as they are; categories saved before that are not
        /// shown now keep their state.
        /// </summary>
        public void SaveCollapsedCategories()
        {
            var shownCategories = _explorer.AllItems.Select(p => p.Category.Description).ToHashSet();
            var collapsedCategories = LoadCollapsedCategories()
                .Where(c => !shownCategories.Contains(c))
                .Concat(_explorer.AllItems.Where(p => !p.IsCategoryExpanded).Select(p => p.Category.Description))
                .Distinct()
                .ToArray();

            _settingsProvider.SaveSetting(CollapsedCategoriesSetting, collapsedCategories);
        }
    }
}
