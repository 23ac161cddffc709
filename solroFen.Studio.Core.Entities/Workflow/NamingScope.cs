namespace solroFen.Studio.Core.Entities.Workflow
{
    /// <summary>
    /// Explicit values run from narrowest scope to widest, so ordering comparisons follow scope
    /// size.
    /// </summary>
    public enum NamingScope
    {
        None = 0,
        Parent = 1,
        Workflow = 2,
        Project = 3,
        Solution = 4,
        /// <summary>
        /// The name follows the parent's naming.
        /// </summary>
        UseParent = 5,
        /// <summary>
        /// The name follows the workflow's naming.
        /// </summary>
        UseWorkflow = 6,
        /// <summary>
        /// The name belongs to the data flow of the workflow.
        /// </summary>
        DataFlow = 7,
        /// <summary>
        /// Unique among the items of the same parent.
        /// </summary>
        Local = Parent,
        /// <summary>
        /// Unique among the items at the top of the workflow.
        /// </summary>
        Global = Workflow
    }
}
