/*
 * Watches a dotted property path such as "Item.Values[2].Name" starting at an inspectable and
 * exposes the final value as Value. It keeps a chain of notifiers, one per hop, and subscribes to
 * each. When one of them reports a change to its own part of the path, the notifiers after it are
 * dropped and the chain is rebuilt from that point. A source that does not notify leaves Value
 * null and nothing watched. Dispose unsubscribes from every notifier still held.
 */
using System.ComponentModel;
using System.Reflection;
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Selection;

namespace solroFen.Studio.Core.Properties
{
    public sealed class PropertyMonitor : ObservableObject, IDisposable
    {
        #region Properties

        public object? Value
        {
            get => _value;
            private set => SetProperty(ref _value, value);
        }
        #endregion

        #region Fields

        /// <summary>
        /// Position i holds the object on which path part i is read; position 0 is the source.
        /// </summary>
        private readonly List<INotifyPropertyChanged> _notifiers = [];
        private readonly string[] _propertyParts;
        private object? _value;

        #endregion

        public PropertyMonitor(IInspectable source, string propertyPath)
        {
            _propertyParts = propertyPath.Split(".");
            if (source is INotifyPropertyChanged notifier)
            {
                _notifiers.Add(notifier);
                notifier.PropertyChanged += OnNotifierPropertyChanged;
                // Reads part 0 on the source and extends the chain from there.
                Update(1);
            }
        }

        private void Update(int startIndex)
        {
            // Rebuilds from startIndex when there are parts left to walk; for "Item.Name",
            // Update(1) reads Item on the source and, if it notifies, adds it as notifier 1. A
            // single-part path skips straight to UpdateValue.
            if (_propertyParts.Length > startIndex && _notifiers.Count > startIndex - 1)
            {
                for (int i = _notifiers.Count - 1; i >= startIndex; i--)
                {
                    var notifier = _notifiers[i];
                    notifier.PropertyChanged -= OnNotifierPropertyChanged;
                    _notifiers.Remove(notifier);
                }

                var currentTarget = _notifiers[startIndex - 1];
                var currentValue = GetValue(currentTarget, _propertyParts[startIndex - 1]);

                // A null or non-notifying hop ends the chain early. UpdateValue then sets Value
                // to null.
                if (currentValue != null)
                {
                    for (var i = startIndex; i < _propertyParts.Length; i++)
                    {
                        if (currentValue is not INotifyPropertyChanged notifier)
                        {
                            break;
                        }

                        _notifiers.Add(notifier);
                        notifier.PropertyChanged += OnNotifierPropertyChanged;
                        var propertyName = _propertyParts[i];
                        currentValue = GetValue(currentValue, propertyName);
                    }
                }
            }

            UpdateValue();
        }

        private void UpdateValue()
        {
            // Value is read only when the chain reaches the object owning the last part, for
            // "Item.Name" two notifiers; a shorter chain means a hop was null or non-notifying,
            // and Value becomes null.
            var propertyName = _propertyParts.Last();
            var index = Array.IndexOf(_propertyParts, propertyName);
            if (_notifiers.Count != index + 1)
            {
                Value = null;
                return;
            }

            var notifier = _notifiers[index];
            var value = GetValue(notifier, propertyName);
            Value = value;
        }

        private object? GetValue(object? target, string propertyPath)
        {
            // An indexed part like "Values[2]" reads Values by name and, when it is an IList and
            // the index parses, returns that element; otherwise lookup falls through to a property
            // named by the whole string.
            if (propertyPath.EndsWith(']'))
            {
                int indexOfOpenBracket = propertyPath.IndexOf('[');
                int indexOfCloseBracket = propertyPath.IndexOf(']');

                var beforeBrackets = propertyPath.Substring(0, indexOfOpenBracket);
                var insideBrackets = propertyPath.Substring(indexOfOpenBracket + 1, indexOfCloseBracket - indexOfOpenBracket - 1);

                if (int.TryParse(insideBrackets, out int index)
                    && target?.GetType().GetProperties().FirstOrDefault(p => p.Name == beforeBrackets)?.GetValue(target) is System.Collections.IList list)
                {
                    return  list[index];
                }
            }

            var getProperty = target?.GetType().GetProperty(propertyPath);
            return getProperty?.GetValue(target);
        }

        private void OnNotifierPropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            // A change to "Values" also matches the indexed part "Values[2]".
            if (!_propertyParts.Any(p => p == e.PropertyName || p.StartsWith(e.PropertyName + "[", StringComparison.Ordinal)))
            {
                return;
            }

            
            // Uses the first matching part, and the sender must be the notifier at that position,
            // so same-named changes on other objects in the chain are ignored.
            var propertyNameIndex = Array.FindIndex(_propertyParts, p => p == e.PropertyName || p.StartsWith(e.PropertyName + "[", StringComparison.Ordinal));
            if (_notifiers.Count <= propertyNameIndex)
            {
                return;
            }

            if (_notifiers[propertyNameIndex] != sender)
            {
                return;
            }

            Update(propertyNameIndex + 1);
        }

        #region IDisposable

        public void Dispose()
        {
            foreach (var notifier in _notifiers)
            {
                notifier.PropertyChanged -= OnNotifierPropertyChanged;
            }
        }

        #endregion
    }
}
