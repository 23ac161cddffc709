namespace solroFen.Studio.Core.Contract.Extensions;

public static class DictionaryExtensions
{
    /// <summary>
    /// Like ContainsKey, but a null key is simply not held instead of throwing.
    /// </summary>
    public static bool HoldsKey<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey? key)
        => key is not null && dictionary.ContainsKey(key);
}
