namespace solroFen.Studio.Core.Contract;

/// <summary>
/// Is told whenever a persistent object it observes changes (e.g. an editor that becomes modified).
/// </summary>
public interface IChangeObserver
{
    void ChangesOccurred(object? sender);
}
