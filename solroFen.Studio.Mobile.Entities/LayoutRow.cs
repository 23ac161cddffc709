/*
 * Represents a row of a Layout that is named "*" on creation; ToString returns Name. It is built
 * like LayoutColumn apart from its icon.
 */
using solroFen.Studio.Core.Entities.Workflow;

namespace solroFen.Studio.Mobile.Entities
{
    public class LayoutRow : MobileWorkflowItem
    {
        public LayoutRow( Layout layout ) : base( layout.Workflow )
        {
            Layout = layout;
            Name = "*";
        }


        public Layout Layout { get; }


        public override string Icon => "RowIcon";


        public override string ToString()
        {
            return Name;
        }
    }
}
