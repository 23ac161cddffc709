using solroFen.Studio.Core.Contract;

namespace solroFen.Studio.Core.Entities.Workflow
{
    /// <summary>
    ///  selectable directional connection between two WorkflowItems
    /// </summary>
    public class Edge : WorkflowItem, IEdge
    {
        /// <summary>
        /// Backing store for the <see cref="Start"/> property.
        /// </summary>
        private Point _start;

        /// <summary>
        /// Backing store for the <see cref="End"/> property.
        /// </summary>
        private Point _end;

        /// <summary>
        /// The start WorkflowItem
        /// </summary>
        private WorkflowItem _startItem;

        /// <summary>
        /// The end WorkflowItem 
        /// </summary>
        private WorkflowItem _endItem;

        /// <summary>
        /// Initializes a new instance of the <see cref="Edge"/> class.
        /// </summary>
        /// <param name="workflow">
        /// The workflow that contains the item.
        /// </param>
        public Edge(Workflow workflow)
            : base(workflow)
        {
            // The default size spans 100 units wide with zero height, matching the default start
            // and end points so a new edge draws as a flat line.
            this.Size = new Size(100, 0);

            // Start and end are set through the backing fields, so building an edge does not go
            // through SetPersistentProperty.
            this._start = new Point(0, 0);
            this._end = new Point(100, 0);
        }

        /// <summary>
        /// gets the name of the resource that holds the icon for the item.
        /// </summary>
        public override string Icon { get { return "EdgeIcon"; } }

        /// <summary>
        /// gets or sets the starting point of the connection
        /// </summary>
        public Point Start 
        {
            get => _start;
            // Assigning through SetPersistentProperty marks the change for persistence; writing
            // the field directly would skip it.
            set => SetPersistentProperty(ref _start, value);
        }

        /// <summary>
        /// Gets or sets the start WorkflowItem
        /// </summary>
        public WorkflowItem StartItem
        {
            get => _startItem;
            // The start item is stored apart from Start, so moving one does not update the other.
            set => SetPersistentProperty(ref _startItem, value);
        }

        /// <summary>
        /// gets or sets the ending point of the connection
        /// </summary>
        public Point End 
        {
            get => _end;
            set => SetPersistentProperty(ref _end, value);
        }

        /// <summary>
        /// Gets or sets the end WorkflowItem 
        /// </summary>
        public WorkflowItem EndItem
        {
            get => _endItem;
            // The end item is stored apart from End, and either may stay null.
            set => SetPersistentProperty(ref _endItem, value);
        }
    }
}
