namespace solroFen.Studio.Core.Entities.Undo
{
    /// <summary>
    /// Tracks which stack a unit sits on; Normal means neither stack.
    /// </summary>
    public enum UndoState
    {
        /// <summary>
        ///   This is the state used when the item is neither in the undo stack nor the redo stack.
        /// </summary>
        Normal,
        /// <summary>
        ///   This state is in effect when the item is on the undo stack.
        /// </summary>
        Undo,
        /// <summary>
        ///   This state is in effect when the item is on the redo stack.
        /// </summary>
        Redo
    }
    /// <summary>
    /// One reversible step, shown to users by its Label.
    /// </summary>
    public interface IUndoUnit
    {
        string Label { get; }

        void Execute();
    }
}
