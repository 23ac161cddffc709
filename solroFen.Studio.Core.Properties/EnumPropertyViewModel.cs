/*
 * Keeps one shared enum selection in step with the selection of several sources, in both
 * directions. A source's SelectedItem change makes UpdateValue recompute Value, and a user choice
 * on Value is written to every source and then read back once. The two flags stop either direction
 * from setting off the other while it runs. Handlers go through PropertyChangedEventManager, which
 * holds only weak references to the listeners.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Enums;
using solroFen.Studio.Core.Contract.Selection;
using System.ComponentModel;

namespace solroFen.Studio.Core.Properties
{
    /// <summary>
    /// Edits an enum choice shared by all sources. Each source holds an
    /// <see cref="EnumViewModel{T}"/>; Value offers the same entries as the first of them, shows the
    /// common selection and writes a choice to every source.
    /// </summary>
    public class EnumPropertyViewModel<T> : PropertyViewModel where T : struct, Enum
    {
        /// <summary>
        /// True while UpdateValue sets Value.SelectedItem, so Value_SelectedItemChanged ignores
        /// that change and does not write it back to the sources.
        /// </summary>
        private bool _isUpdatingValue;
        /// <summary>
        /// True while a choice is written to the sources; UpdateValue then returns at once, so each
        /// source's change event does not recompute the shared selection in the middle of the
        /// write.
        /// </summary>
        private bool _isWritingValue;
        private bool _showDiffFallback;

        public EnumPropertyViewModel(
            ISelector selector,
            IPropertyTemplateManager templateManager,
            string propertyPath,
            string name,
            string description,
            int priority,
            PropertyCategory category,
            Type type,
            IInspectable[] sources,
            bool showLabel,
            bool isVertical,
            bool isVisible,
            bool isEnabled,
            string icon)
            : base(selector, templateManager, propertyPath, name, description, priority, category, type, sources, showLabel, isVertical, isVisible, isEnabled, icon)
        {
            // Value takes its entries and item template from the first source only; with no source
            // it is created empty.
            var first = SourceValues.FirstOrDefault();
            Value = first is null
                ? new PropertyEnumViewModel<T>()
                : new PropertyEnumViewModel<T>(
                    v => first.Items.First(i => i.Value.Equals(v)),
                    v => first.Items.Any(i => i.Value.Equals(v)),
                    first.ItemTemplateSelector);

            PropertyChangedEventManager.AddHandler(Value, Value_SelectedItemChanged, nameof(EnumViewModel<T>.SelectedItem));

            foreach (var source in SourceValues)
            {
                PropertyChangedEventManager.AddHandler(source, Source_SelectedItemChanged, nameof(EnumViewModel<T>.SelectedItem));
            }

            // The call from the base constructor returned early because Value was still null.
            UpdateValue();
        }

        public EnumViewModel<T> Value { get; }

        public bool ShowDiffFallback
        {
            get => _showDiffFallback;
            private set => SetProperty(ref _showDiffFallback, value);
        }

        /// <summary>
        /// Distinct means a source reached through several monitors is counted and written only
        /// once.
        /// </summary>
        private IEnumerable<EnumViewModel<T>> SourceValues => _monitors.Select(m => m.Value).OfType<EnumViewModel<T>>().Distinct();

        protected override void UpdateValue()
        {
            if (Value == null || _isWritingValue)
            {
                return;
            }

            _isUpdatingValue = true;

            // Sources with different choices show the diff fallback and no choice.
            var values = SourceValues.Select(s => s.SelectedItem?.Value).Distinct().ToList();
            // Example: sources at A, A and B give values {A, B}, so the fallback shows and the
            // selection is null. Sources with no selection give {null}, so there is no fallback
            // and no selection. No sources give an empty list, with the same result.
            ShowDiffFallback = values.Count > 1;
            // Value's entries are separate objects from the sources' entries, so matching goes by
            // the enum value.
            Value.SelectedItem = values.Count == 1 && values[0] is { } value
                ? Value.Items.FirstOrDefault(i => i.Value.Equals(value))
                : null;

            _isUpdatingValue = false;
        }

        private void Source_SelectedItemChanged(object? sender, PropertyChangedEventArgs e)
        {
            UpdateValue();
        }

        private void Value_SelectedItemChanged(object? sender, PropertyChangedEventArgs e)
        {
            // A cleared selection is never written to the sources.
            if (_isUpdatingValue || _isWritingValue || Value.SelectedItem is not { } selectedItem)
            {
                return;
            }

            _isWritingValue = true;
            _selector.Inspector.BeginSettingValues();
            foreach (var source in SourceValues)
            {
                // A source that has no entry for the chosen value ends up with no selection.
                source.SelectedItem = source.Items.FirstOrDefault(i => i.Value.Equals(selectedItem.Value));
            }

            _selector.Inspector.EndSettingValues();
            _isWritingValue = false;

            // Source events were ignored during the write, so the shared state is computed once
            // here. If a source lacked the entry, this shows the diff fallback.
            UpdateValue();
        }
    }
}
