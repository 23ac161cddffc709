namespace solroFen.Studio.Core.Entities.Undo;

/// <summary>
/// This class allows putting several undo/redo steps into a single group.
/// </summary>
internal class UndoGroup : IUndoUnit
{
    private readonly UndoManager _manager;
    private readonly List<IUndoUnit> _units = new();

    /// <summary>
    /// Units are stored in the order given.
    /// </summary>
    public UndoGroup(string label, IEnumerable<IUndoUnit> units, UndoManager manager)
    {
        Label = label;
        _units.AddRange(units);
        _manager = manager;
    }

    public string Label { get; }

    /// <summary>
    /// Replaying inside StartGroup and FinishGroup turns the inverse units this replay records into
    /// a single group on the opposite stack.
    /// </summary>
    public void Execute()
    {
        _manager.StartGroup();
        _units.ForEach(unit => unit.Execute());
        _manager.FinishGroup(Label);
    }
}
