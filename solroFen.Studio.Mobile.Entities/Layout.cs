/*
 * Represents one arrangement of a Grid, made of rows and columns, whose Name follows its
 * LayoutType. Setting Type renames the layout. Both child lists report changes through
 * Items_CollectionChanged, and Items yields the base items, then the rows, then the columns.
 */
using solroFen.Studio.Core.Entities.Workflow;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace solroFen.Studio.Mobile.Entities
{
    public class Layout : MobileWorkflowItem, IHaveChildren
    {
        private LayoutType _type;


        public Layout( Grid grid ) : base( grid.Workflow )
        {
            Grid = grid;
            // At this point Type still holds the default LayoutType value, so a new layout is
            // named after that value.
            Name = Type.ToString();

            // Rows and Columns already exist here because their field initializers run before the
            // constructor body.
            Rows.CollectionChanged += Items_CollectionChanged;
            Columns.CollectionChanged += Items_CollectionChanged;
        }


        public Grid Grid { get; }


        public override string Icon => string.Empty;


        public LayoutType Type
        {
            get => _type;

            set
            {
                if( SetPersistentProperty( ref _type, value ) )
                {
                    // The rename happens only when SetPersistentProperty returns true.
                    Name = Type.ToString();
                }
            }
        }


        public ObservableCollection<LayoutRow> Rows { get; } = new ObservableCollection<LayoutRow>();


        public ObservableCollection<LayoutColumn> Columns { get; } = new ObservableCollection<LayoutColumn>();


        public override IEnumerable<WorkflowItem> Items => base.Items.Concat( Rows ).Concat( Columns );


        public IList GetChildContainer( WorkflowItem item )
        {
            if( item is LayoutRow )
            {
                return Rows;
            }
            else if( item is LayoutColumn )
            {
                return Columns;
            }

            return null;
        }
    }
}
