/*
 * Represents a column of a Layout that is named "*" on creation; ToString returns Name.
 */
using solroFen.Studio.Core.Entities.Workflow;

namespace solroFen.Studio.Mobile.Entities
{
    public class LayoutColumn : MobileWorkflowItem
    {
        public LayoutColumn( Layout layout ) : base( layout.Workflow )
        {
            Layout = layout;
            Name = "*";
        }


        public Layout Layout { get; }


        public override string Icon => "ColumnIcon";


        public override string ToString()
        {
            return Name;
        }
    }
}
