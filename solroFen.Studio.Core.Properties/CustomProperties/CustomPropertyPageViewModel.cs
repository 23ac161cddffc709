/*
 * Backs the add and edit dialog for a custom property, holding the entered name, the chosen type
 * option and the value. The two dictionaries map type options to CLR types and back: the
 * constructor turns an existing type into an option, and GetPropertyType turns the option back
 * into a type when the dialog is confirmed. Choosing another option resets Value to that option's
 * default.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Commands;
using solroFen.Studio.Core.Entities.Issues;

namespace solroFen.Studio.Core.Properties.CustomProperties
{
    public class CustomPropertyPageViewModel : ObservableObject
    {
        private CustomPropertyTypeSelection _selectedCustomPropertyType;
        private string _name;
        private object _value;
        private readonly IEnumerable<string> _takenCustomPropertyNames;

        public CustomPropertyTypeSelection SelectedCustomPropertyType
        {
            get => _selectedCustomPropertyType;
            set
            {
                // SetDefaultValue runs only when the option actually changes, so reselecting the
                // same option keeps the entered value.
                if (SetProperty(ref _selectedCustomPropertyType, value))
                    SetDefaultValue();
            }
        }

        public string Name
        {
            get => _name;
            set => SetProperty(ref _name, value);
        }

        public object Value
        {
            get => _value;
            set => SetProperty(ref _value, value);
        }
        
        
        /// <summary>
        /// Has to stay the exact inverse of _customPropertyTypeSelectionMapping.
        /// </summary>
        private readonly Dictionary<CustomPropertyTypeSelection, Type> _customPropertyTypeMapping = new Dictionary<CustomPropertyTypeSelection, Type>
        {
            { CustomPropertyTypeSelection.Text, typeof(string) },
            { CustomPropertyTypeSelection.Boolean, typeof(bool) },
            { CustomPropertyTypeSelection.Integer, typeof(int) },
            { CustomPropertyTypeSelection.Double, typeof(double) },
            { CustomPropertyTypeSelection.Array, typeof(object[]) },
            { CustomPropertyTypeSelection.Object, typeof(object) }
        };

        private readonly Dictionary<Type, CustomPropertyTypeSelection> _customPropertyTypeSelectionMapping = new Dictionary<Type, CustomPropertyTypeSelection>
        {
            { typeof(string), CustomPropertyTypeSelection.Text },
            { typeof(bool), CustomPropertyTypeSelection.Boolean },
            { typeof(int), CustomPropertyTypeSelection.Integer },
            { typeof(double), CustomPropertyTypeSelection.Double },
            { typeof(object[]), CustomPropertyTypeSelection.Array },
            { typeof(object), CustomPropertyTypeSelection.Object }
        };


        public CustomPropertyPageViewModel(IEnumerable<string> takenCustomPropertyNames, string name = null, Type type = null, object value = null)
        {
            // The names are stored as given and only enumerated when IsValid runs.
            _takenCustomPropertyNames = takenCustomPropertyNames;

            _name = name ?? string.Empty;

            // New properties, and types missing from the mapping such as long, start as Text.
            CustomPropertyTypeSelection selection = CustomPropertyTypeSelection.Text;
            if (type != null && _customPropertyTypeSelectionMapping.TryGetValue(type, out CustomPropertyTypeSelection mappedSelection))
            {
                selection = mappedSelection;
            }

            // Order matters: setting the option may reset Value to a default, so the passed value
            // is assigned afterwards and wins, even when it is null.
            SelectedCustomPropertyType = selection;
            Value = value;
        }


        public Type GetPropertyType()
        {
            // Every option listed in the mapping resolves; any other value falls back to string.
            if (_customPropertyTypeMapping.TryGetValue(SelectedCustomPropertyType, out Type type))
            {
                return type;
            }

            return typeof(string); // fallback
        }

        /// <summary>
        /// A name is valid when it is not blank and not among the taken names ignoring case; with
        /// "Count" taken, both "COUNT" and " " fail.
        /// </summary>
        public bool IsValid()
        {
            if (string.IsNullOrWhiteSpace(Name))
                return false;

            if (_takenCustomPropertyNames.Contains(Name, StringComparer.OrdinalIgnoreCase))
                return false;

            return true;
        }

        private void SetDefaultValue()
        {
            // Array and Object start as an empty bracket pair split over two line breaks, such as
            // "[", a blank line, then "]"; Boolean starts as true, and every other option starts
            // as null.
            if (SelectedCustomPropertyType == CustomPropertyTypeSelection.Array)
            {
                Value = $"[{Environment.NewLine}{Environment.NewLine}]";
            }
            else if (SelectedCustomPropertyType == CustomPropertyTypeSelection.Object)
            {
                Value = $"{{{Environment.NewLine}{Environment.NewLine}}}";
            }
            else if (SelectedCustomPropertyType == CustomPropertyTypeSelection.Boolean)
            {
                Value = true;
            }
            else
            {
                Value = null;
            }
        }
    }
}
