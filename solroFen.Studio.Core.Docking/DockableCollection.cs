using System.Collections.ObjectModel;

namespace solroFen.Studio.Core.Docking;

/// <summary>
/// Represents an observable collection which can
/// suppress notification.
/// </summary>
/// <typeparam name="T">The type of the collection items.</typeparam>
public class DockableCollection<T> : ObservableCollection<T>
{
    /// <summary>
    /// Adds elements to the end of the collection without notify.
    /// </summary>
    /// <param name="item">The item to add.</param>
    public void AddWithoutNotifying(T item)
    {
        // Writes to the protected Items list, which skips the CollectionChanged event, so
        // listeners see no change until a later notifying change or reset.
        Items.Add(item);
    }
}
