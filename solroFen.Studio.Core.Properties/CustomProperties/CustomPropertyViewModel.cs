/*
 * Presents one CustomProperty as a row: type and value read through to the property, the hierarchy
 * Name is copied from it, and the property's change notifications become the row's own.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Workflow;
using solroFen.Studio.Core.Entities;
using System.ComponentModel;
using solroFen.Studio.Core.Entities.Issues;
using System.Windows;

namespace solroFen.Studio.Core.Properties.CustomProperties
{
    public class CustomPropertyViewModel : HierarchyObject<CustomPropertyViewModel>
    {
        private ValidationIssue[] _issues = Array.Empty<ValidationIssue>();

        public CustomProperty CustomProperty { get; }

        public Type Type => CustomProperty.Type;

        public object Value
        {
            get => CustomProperty.Value;
            set => CustomProperty.Value = value;
        }

        /// <summary>
        /// Array and object properties count as vertical and expandable; a string or int row shows
        /// no expander, which is hidden by default rather than collapsed.
        /// </summary>
        public bool IsVertical => Type == typeof(object[]) || Type == typeof(object);

        public bool CanExpand => IsVertical;

        public Visibility ExpanderVisibility => CanExpand ? Visibility.Visible : ExpanderInvisibilityBehaviour;

        internal Visibility ExpanderInvisibilityBehaviour { get; set; } = Visibility.Hidden;

        public CustomPropertyManager Manager { get; }

        public ValidationIssue[] Issues
        {
            get => _issues;
            set => SetProperty(ref _issues, value);
        }


        public CustomPropertyViewModel(CustomProperty customProperty, CustomPropertyManager manager)
        {
            CustomProperty = customProperty;

            Name = CustomProperty.Name;

            // The weak event manager subscribes without the property holding a strong reference to
            // this row, so rows discarded by Update are not kept alive; the empty name listens to
            // every property.
            PropertyChangedEventManager.AddHandler(CustomProperty, CustomProperty_PropertyChanged, string.Empty);

            Manager = manager;

            IsExpanded = true;
        }

        private void CustomProperty_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(CustomProperty.Value):
                    RaisePropertyChanged(nameof(Value));
                    // A value change also rebuilds the manager's whole list, replacing this row
                    // with a new one.
                    Manager.Update();
                    break;
                case nameof(CustomProperty.Name):
                    Name = CustomProperty.Name;
                    break;
                case nameof(CustomProperty.Type):
                    RaisePropertyChanged(nameof(Type));
                    RaisePropertyChanged(nameof(IsVertical));
                    break;
            }
        }
    }
}
