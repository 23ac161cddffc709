/*
 * Represents a capability that hangs under another mobile workflow item and holds a result limit,
 * defaulting to 5, and a find-in-results switch. Both values are stored through
 * SetPersistentProperty.
 */
using solroFen.Studio.Core.Contract;

namespace solroFen.Studio.Mobile.Entities
{
    public class Capability : MobileWorkflowItem
    {
        private int _resultLimit = 5;
        private bool _useFindInResults;


        /// <summary>
        /// Shares the given item's workflow and records that item as Parent. List uses this to
        /// create its Search capability with itself as parent.
        /// </summary>
        public Capability( MobileWorkflowItem workflowItem ) : base( workflowItem.Workflow )
        {
            Parent = workflowItem;
        }


        public override string Icon => "CapabilityIcon";


        public int ResultLimit
        {
            get => _resultLimit;
            set => SetPersistentProperty( ref _resultLimit, value );
        }


        public bool UseFindInResults
        {
            get => _useFindInResults;
            set => SetPersistentProperty( ref _useFindInResults, value );
        }
    }
}
