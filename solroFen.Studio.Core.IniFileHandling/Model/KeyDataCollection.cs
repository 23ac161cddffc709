namespace solroFen.Studio.Core.IniFileHandling.Model;

/// <summary>
/// The keys of one INI section in the order they were first set; setting a key again replaces
/// its value.
/// </summary>
public class KeyDataCollection
{
    private readonly List<string> _keys = [];
    private readonly Dictionary<string, string> _values = [];

    public string this[string key]
    {
        get => _values[key];
        set
        {
            if (!_values.ContainsKey(key))
            {
                _keys.Add(key);
            }

            _values[key] = value;
        }
    }

    public IEnumerable<KeyValuePair<string, string>> Keys => _keys.Select(k => new KeyValuePair<string, string>(k, _values[k]));
}
