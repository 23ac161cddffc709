/*
 * Represents a view whose children are cells and the layouts that place them, with one layout that
 * can be marked active. Both child lists report changes through Items_CollectionChanged, and Items
 * yields the base items, then the cells, then the layouts.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Entities.Workflow;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace solroFen.Studio.Mobile.Entities
{
    public class Grid : MobileView, IHaveChildren
    {

        private Layout _activeLayout;



        public Grid( Core.Entities.Workflow.Workflow workflow ) : base( workflow )
        {
            Cells = new ObservableCollection<Cell>();
            Layouts = new ObservableCollection<Layout>();
            // A new grid starts at a design size of 250 by 150.
            Size = new Size( 250, 150 );

            Cells.CollectionChanged += Items_CollectionChanged;
            Layouts.CollectionChanged += Items_CollectionChanged;
        }


        public override string Icon => "GridIcon";


        public ObservableCollection<Cell> Cells { get; }


        public ObservableCollection<Layout> Layouts { get; }


        public override IEnumerable<WorkflowItem> Items => base.Items.Concat( Cells ).Concat( Layouts );


        public Layout ActiveLayout
        {
            get => _activeLayout;
            // The value is not checked against Layouts, so any layout, or null, can be assigned.
            set => SetPersistentProperty( ref _activeLayout, value );
        }


        /// <summary>
        /// Maps a child to the list that owns it: a Cell to Cells, a Layout to Layouts, and
        /// anything else to null.
        /// </summary>
        public IList GetChildContainer( WorkflowItem item )
        {
            if( item is Cell )
            {
                return Cells;
            }
            else if( item is Layout )
            {
                return Layouts;
            }

            return null;
        }
    }
}
