/*
 * Edits a plain value at one property path across all inspected sources. UpdateValue reduces the
 * monitors' values to one shown value: null when there are none, the value itself when they all
 * agree, and null with ShowDiffFallback set when they differ. Setting Value writes the new value
 * to every source through the inspector while monitor notifications are suppressed, then
 * recomputes. The row also carries min, max and default values and an optional template id that
 * the template selector checks first.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Selection;
using System;
using System.Linq;

namespace solroFen.Studio.Core.Properties
{
    public class ValuePropertyViewModel : PropertyViewModel
    {
        private readonly object? _initialMinValue;
        private bool _showDiffFallback;
        private object? _minValue;
        private object? _value;

        public ValuePropertyViewModel(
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
            object? minValue, 
            object? maxValue, 
            object? defaultValue, 
            string? icon, 
            string? templateId)
            : base(selector, templateManager, propertyPath, name, description, priority, category, type, sources, showLabel, isVertical, isVisible, isEnabled, icon)
        {
            PropertyTemplateId = templateId;
            MinValue = minValue;
            // Kept so UpdateValue can restore MinValue after clearing it; the base constructor's
            // UpdateValue ran before this, while it was still null.
            _initialMinValue = minValue;
            MaxValue = maxValue;
            DefaultValue = defaultValue;
        }

        public bool ShowDiffFallback
        {
            get => _showDiffFallback;
            private set => SetProperty(ref _showDiffFallback, value);
        }
        public string? PropertyTemplateId { get; }
        public object? MinValue
        {
            get => _minValue;
            set => SetProperty(ref _minValue, value);
        }
        public object? MaxValue { get; }
        public object? DefaultValue { get; }
        public object? Value
        {
            get => _value;
            set
            {
                // The write to the sources happens only when the new value differs from the stored
                // one.
                if (SetProperty(ref _value, value))
                {
                    // Stops each monitor's change notice from calling UpdateValue once per source;
                    // a single UpdateValue follows the write instead.
                    _listeningToChanges = false;
                    _selector.Inspector.BeginSettingValues();
                    _selector.Inspector.SetValues(Sources, PropertyPath, Value);
                    _selector.Inspector.EndSettingValues();
                    _listeningToChanges = true;
                    UpdateValue();
                }
            }
        }

        protected override void UpdateValue()
        {
            // Distinct uses default equality, so boxed values compare by value and null counts as
            // a value. For example, sources holding 5, 5 and 7 give {5, 7}, a count of 2, so the
            // diff fallback is shown.
            var validValues = _monitors.Select(m => m.Value).Distinct();

            if (!validValues.Any())
            {
                ShowDiffFallback = false;
                // The field is written directly because the Value setter would write back to the
                // sources; the change is announced at the end.
                _value = null;
            }
            else if (validValues.Count() > 1)
            {
                ShowDiffFallback = true;
                _value = null;
            }
            else
            {
                ShowDiffFallback = false;
                _value = validValues.First();
            }

            // MinValue is cleared whenever there is no single shared value and is otherwise
            // restored from the constructor's value.
            MinValue = _value == null ? null : _initialMinValue;
            RaisePropertyChanged(nameof(Value));
        }

        /// <summary>
        /// A row the base filter rejects can still match when its current value's text contains the
        /// filter, ignoring case; a row showing no single value has a null Value and so fails this
        /// second test.
        /// </summary>
        public override bool MatchesFilter(string? filter)
        {
            if (!base.MatchesFilter(filter))
            {
                return Value?.ToString()?.Contains(filter!, StringComparison.OrdinalIgnoreCase) == true;
            }

            return true;
        }
    }
}
