/*
 * Describes a named, typed value whose changes go through the base class's persistent change
 * tracking. When the value implements INotifyPropertyChanged, its own change events are re-raised
 * as a change of Value. The subscription moves to the new value whenever Value is replaced.
 */
using solroFen.Studio.Core.Contract;
using System.ComponentModel;

namespace solroFen.Studio.Core.Entities;

public class CustomProperty : PersistentObject
{
    private string _name;
    private Type _type;
    private object? _value;

    public CustomProperty(string name, Type type)
    {
        _name = name;
        _type = type;
        // Only bool, int and double get a default; other types start with a null value. The
        // default is assigned through Value, so it goes through the same tracking as any later
        // assignment.
        if (Type == typeof(bool))
            Value = false;
        if (Type == typeof(int))
            Value = 0;
        if (Type == typeof(double))
            Value = 0.0;
    }

    public CustomProperty(string name, Type type, object? value)
    {
        _name = name;
        _type = type;
        _value = value;
        if (_value is INotifyPropertyChanged npc)
            npc.PropertyChanged += Value_PropertyChanged;
    }

    public string Name
    {
        get { return _name; }
        set { SetPersistentProperty(ref _name, value); }
    }

    public Type Type
    {
        get { return _type; }
        set { SetPersistentProperty(ref _type, value); }
    }

    public object? Value
    {
        get { return _value; }
        set
        {
            var old = _value;
            if (SetPersistentProperty(ref _value, value))
            {
                if (old is INotifyPropertyChanged onpc)
                    onpc.PropertyChanged -= Value_PropertyChanged;
                if (_value is INotifyPropertyChanged npc)
                    npc.PropertyChanged += Value_PropertyChanged;
            }
        }
    }

    private void Value_PropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        RaisePropertyChanged(nameof(Value));
    }
}
