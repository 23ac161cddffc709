using System.Runtime.CompilerServices;

namespace solroFen.Studio.Core.Contract;

/// <summary>
/// An observable object whose persistent properties report their changes to a change observer.
/// </summary>
public abstract class PersistentObject : ObservableObject
{
    private IChangeObserver? _changeObserver;

    /// <summary>
    /// The observer told about changes of persistent properties; setting it calls
    /// OnChangeObserverSet so owners can hand it on to their children.
    /// </summary>
    public IChangeObserver? ChangeObserver
    {
        get => _changeObserver;
        set
        {
            _changeObserver = value;
            OnChangeObserverSet();
        }
    }

    protected virtual void OnChangeObserverSet()
    {
    }

    /// <summary>
    /// Like SetProperty, and a real change is also reported to the change observer.
    /// </summary>
    protected bool SetPersistentProperty<T>(ref T field, T value, [CallerMemberName] string? propertyName = null)
    {
        if (!SetProperty(ref field, value, propertyName))
            return false;

        ChangeObserver?.ChangesOccurred(this);
        return true;
    }
}
