namespace solroFen.Studio.Core.Entities.Workflow
{
    using solroFen.Studio.Core.Contract;

    /// <summary>
    /// This interface is implemented by all edges in a workflow.
    /// </summary>
    public interface IEdge
    {
        /// <summary>
        /// Gets or sets the start of the edge.
        /// </summary>
        /// <value>
        /// The start.
        /// </value>
        Point Start { get; set; }

        /// <summary>
        /// Gets or sets the start item of the edge.
        /// </summary>
        WorkflowItem StartItem { get; set; }

        /// <summary>
        /// Gets or sets the end of the edge.
        /// </summary>
        Point End { get; set; }

        /// <summary>
        /// Gets or sets the end item of the edge.
        /// </summary>
        /// <value>
        /// The end item.
        /// </value>
        WorkflowItem EndItem { get; set; }

        /// <summary>
        /// Gets or sets the position.
        /// </summary>
        /// <value>
        /// The position.
        /// </value>
        Point Position { get; set; }

        /// <summary>
        /// Gets or sets the size.
        /// </summary>
        /// <value>
        /// The size.
        /// </value>
        Size Size { get; set; }

        /// <summary>
        /// Gets the workflow the edge belongs to.
        /// </summary>
        Workflow Workflow { get; }
    }
}
