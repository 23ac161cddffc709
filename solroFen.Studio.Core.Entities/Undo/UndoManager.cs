/*
 * Keeps stacks of undo and redo units and tracks how far the current state is from a state marked
 * as original. Undo and Redo pop a unit and run it with the state switched, so any unit it adds
 * through Add lands on the opposite stack. In normal state Add records a new edit and drops the
 * redo history. StartGroup and FinishGroup fold the units added between them into one UndoGroup.
 */
using solroFen.Studio.Core.Contract;

namespace solroFen.Studio.Core.Entities.Undo;

public sealed class UndoManager : ObservableObject
{
    private readonly Stack<IUndoUnit> _undoStack = new();
    private readonly Stack<IUndoUnit> _redoStack = new();
    private UndoState _state = UndoState.Normal;
    /// <summary>
    /// Signed distance to the original state. A positive value counts units on the undo stack since
    /// then, a negative one counts steps undone past it, and int.MinValue means it can no longer be
    /// reached.
    /// </summary>
    private int _originalMarker = 0;
    /// <summary>
    /// Stack height recorded at StartGroup; -1 means no group is open.
    /// </summary>
    private int _recordedStackCount = 0;
    /// <summary>
    /// Set when Undo or Redo leaves the original state, so that the inverse unit added during
    /// execution moves the marker off zero.
    /// </summary>
    private bool _originalInvalidated = false;

    public bool IsOriginal => _originalMarker == 0;
    public bool CanUndo => _undoStack.Count > 0;
    public bool CanRedo => _redoStack.Count > 0;

    public void MarkStateAsOriginal()
    {
        if (_originalMarker != 0)
        {
            _originalMarker = 0;
            RaisePropertyChanged(nameof(IsOriginal));
        }
    }

    public void Add(IUndoUnit unit)
    {
        switch (_state)
        {
            case UndoState.Normal:
                ClearRedoStack();
                _undoStack.Push(unit);
                if (_undoStack.Count == 1)
                    RaisePropertyChanged(nameof(CanUndo));
                ChangeMarker(+1);
                break;
            case UndoState.Redo:
                _undoStack.Push(unit);
                if (_undoStack.Count == 1)
                    RaisePropertyChanged(nameof(CanUndo));
                // While redoing, the marker moves here only if it is positive or the original was
                // just left. A negative marker was already moved by Redo before the unit ran.
                if (_originalMarker > 0 || _originalInvalidated)
                    ChangeMarker(+1);
                break;
            case UndoState.Undo:
                _redoStack.Push(unit);
                if (_redoStack.Count == 1)
                    RaisePropertyChanged(nameof(CanRedo));
                if (_originalMarker < 0 || _originalInvalidated)
                    ChangeMarker(-1);
                break;
        }
    }

    public void ClearRedoStack()
    {
        if (_redoStack.Count > 0)
        {
            _redoStack.Clear();
            RaisePropertyChanged(nameof(CanRedo));
            // The original lay in the discarded redo history, so it becomes unreachable.
            if (_originalMarker < 0) _originalMarker = int.MinValue;
        }
    }

    public void Undo()
    {
        // Calls made while a unit is running are ignored, so Add keeps routing units by the
        // current state.
        if (_state != UndoState.Normal)
            return;

        if (_undoStack.Count == 0)
            return;

        _state = UndoState.Undo;
        var unit = _undoStack.Pop();
        // Example: a marker of 1 drops to 0 here, and the redo unit added during execution leaves
        // it there, so IsOriginal turns true. At a marker of 0 the flag is set instead, and the
        // added unit moves the marker to -1.
        if (_originalMarker == 0) _originalInvalidated = true;
        if (_originalMarker > 0) ChangeMarker(-1);
        unit.Execute();
        if (_originalMarker == 0) RaisePropertyChanged(nameof(IsOriginal));
        if (_undoStack.Count == 0)
            RaisePropertyChanged(nameof(CanUndo));
        _state = UndoState.Normal;
    }

    public void Redo()
    {
        if (_state != UndoState.Normal)
            return;

        if (_redoStack.Count == 0)
            return;

        _state = UndoState.Redo;
        var unit = _redoStack.Pop();
        if (_originalMarker == 0) _originalInvalidated = true;
        if (_originalMarker < 0) ChangeMarker(+1);
        unit.Execute();
        if (_originalMarker == 0) RaisePropertyChanged(nameof(IsOriginal));
        if (_redoStack.Count == 0)
            RaisePropertyChanged(nameof(CanRedo));
        _state = UndoState.Normal;
    }

    public void StartGroup()
    {
        _recordedStackCount = _state == UndoState.Undo ? _redoStack.Count : _undoStack.Count;
    }

    public bool FinishGroup(string label)
    {
        if (_recordedStackCount == -1)
            return false;

        // Units of the group land on the redo stack while undoing, and on the undo stack
        // otherwise.
        var stack = _state == UndoState.Undo ? _redoStack : _undoStack;
        var diff = stack.Count - _recordedStackCount;

        if (diff == 0)
            return false;

        if (_state == UndoState.Undo)
            MergeRedoStack(label, diff);
        else
            MergeUndoStack(label, diff);

        _recordedStackCount = -1;

        return true;
    }

    public void CancelGroup()
    {
        if (_recordedStackCount == -1)
            return;

        var stack = _state == UndoState.Undo ? _redoStack : _undoStack;
        var diff = stack.Count - _recordedStackCount;

        if (diff == 0)
            return;

        // Discards the units recorded since StartGroup without running them.
        if (_state == UndoState.Undo)
        {
            for (int i = 0; i < diff; ++i)
            {
                if (_redoStack.Count > 0)
                    _redoStack.Pop();
            }
        }
        else
        {
            for (int i = 0; i < diff; ++i)
            {
                if (_undoStack.Count > 0)
                    _undoStack.Pop();
            }
        }
        _recordedStackCount = -1;
    }

    private void MergeUndoStack(string label, int diff)
    {
        // Example: starting from the original, three edits bring the marker to 3. Popping them
        // brings it to 0 and sets the flag, and pushing the group moves it to 1, so one Undo
        // reaches the original again.
        var incorporatedUnits = new List<IUndoUnit>();
        while (diff > 0)
        {
            var unit = _undoStack.Pop();
            if (_originalMarker > 0)
            {
                ChangeMarker(-1);
                if (_originalMarker == 0) _originalInvalidated = true;
            }
            --diff;
            incorporatedUnits.Add(unit);
        }
        // Units were popped newest first, so the group runs them in reverse order of recording.
        var newUnit = new UndoGroup(label, incorporatedUnits, this);
        _undoStack.Push(newUnit);
        if (_originalMarker > 0 || _originalInvalidated)
            ChangeMarker(+1);
    }

    private void MergeRedoStack(string label, int diff)
    {
        var incorporatedUnits = new List<IUndoUnit>();
        while (diff > 0)
        {
            var unit = _redoStack.Pop();
            if (_originalMarker < 0)
            {
                ChangeMarker(+1);
                if (_originalMarker == 0) _originalInvalidated = true;
            }
            --diff;
            incorporatedUnits.Add(unit);
        }
        var newUnit = new UndoGroup(label, incorporatedUnits, this);
        _redoStack.Push(newUnit);
        if (_originalMarker < 0 || _originalInvalidated)
            ChangeMarker(-1);
    }

    private void ChangeMarker(int newMarker)
    {
        if (_originalMarker == int.MinValue)
            return;

        if (newMarker == 0)
            return;

        var oldMarker = _originalMarker;
        _originalMarker += newMarker;
        // A marker above the undo count points past the recorded history, so the original becomes
        // unreachable.
        if (_originalMarker > _undoStack.Count)
            _originalMarker = int.MinValue;
        _originalInvalidated = false;
        if ((oldMarker == 0 && _originalMarker != 0)
            || (oldMarker != 0 && _originalMarker == 0))
        {
            RaisePropertyChanged(nameof(IsOriginal));
        }
    }
}
