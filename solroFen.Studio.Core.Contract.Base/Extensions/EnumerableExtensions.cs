namespace solroFen.Studio.Core.Contract.Extensions;

public static class EnumerableExtensions
{
    /// <summary>
    /// Lists the items and, after each item, all of its descendants (depth first).
    /// </summary>
    public static IEnumerable<T> Flatten<T>(this IEnumerable<T> items, Func<T, IEnumerable<T>> getChildren)
    {
        foreach (var item in items)
        {
            yield return item;
            foreach (var child in getChildren(item).Flatten(getChildren))
                yield return child;
        }
    }
}
