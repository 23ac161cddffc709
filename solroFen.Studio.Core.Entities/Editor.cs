/*
 * Base for an editor of one file asset that tracks unsaved edits. As a change observer, any
 * reported change sets IsModified, and subclasses react to changes of the flag through
 * OnIsModifiedChanged.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Entities.SolutionItems;

namespace solroFen.Studio.Core.Entities;

public abstract class Editor : Document, IChangeObserver
{
    private FileAsset _file;
    private bool _isModified;

    public FileAsset File
    {
        get => _file;
        set => SetPersistentProperty(ref _file, value);
    }

    public bool IsModified
    {
        get => _isModified;
        set
        {
            // The hook runs only when SetPersistentProperty reports a change.
            if (SetPersistentProperty(ref _isModified, value))
            {
                OnIsModifiedChanged();
            }
        }
    }

    protected virtual void OnIsModifiedChanged()
    {
    }

    public Editor(FileAsset file)
    {
        _file = file;
    }

    public void ChangesOccurred(object? sender)
    {
        IsModified = true;
    }
}
