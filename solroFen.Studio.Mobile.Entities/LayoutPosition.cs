/*
 * Places one Cell inside one Layout by row, column and span, each stored through
 * SetPersistentProperty. Row and column start at 0 and both spans start at 1, so a new position
 * covers exactly one slot, for example row 0, column 0.
 */
using solroFen.Studio.Core.Entities.Workflow;

namespace solroFen.Studio.Mobile.Entities
{
    public class LayoutPosition : MobileWorkflowItem
    {
        private int _row;
        private int _column;
        private int _rowSpan = 1;
        private int _columnSpan = 1;


        /// <summary>
        /// The base call takes the cell's workflow. The layout is stored but not checked to belong
        /// to the cell's grid.
        /// </summary>
        public LayoutPosition( Cell cell, Layout layout) : base( cell.Workflow )
        {
            Cell = cell;
            Layout = layout;
        }


        public Cell Cell { get; }


        public Layout Layout { get; }


        public override string Icon => string.Empty;


        public int Row
        {
            get => _row;
            set => SetPersistentProperty( ref _row, value );
        }


        public int Column
        {
            get => _column;
            set => SetPersistentProperty( ref _column, value );
        }


        public int RowSpan
        {
            get => _rowSpan;
            set => SetPersistentProperty( ref _rowSpan, value );
        }


        public int ColumnSpan
        {
            get => _columnSpan;
            set => SetPersistentProperty( ref _columnSpan, value );
        }
    }
}
