namespace solroFen.Studio.Core.Entities.Undo;

/// <summary>
/// A simple undo unit that executes a given action.
/// </summary>
public class UndoUnit : IUndoUnit
{
    private readonly Action _action;

    /// <summary>
    /// The label is stored but Execute only runs the action.
    /// </summary>
    public UndoUnit(string label, Action action)
    {
        _action = action;
        Label = label;
    }

    public string Label { get; }

    public void Execute()
    {
        _action();
    }
}
