/*
 * Represents a routable root item that holds an ordered list of tiles and starts at 250 by 150.
 * Tile changes go through Items_CollectionChanged, and Items yields the base items followed by the
 * tiles.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Entities.Workflow;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace solroFen.Studio.Mobile.Entities
{
    public class Menu : MobileRootWorkflowItem, IHaveChildren, IRouteTarget
    {
        public Menu( Core.Entities.Workflow.Workflow workflow ) : base( workflow )
        {
            Tiles = new ObservableCollection<Tile>();
            Size = new Size( 250, 150 );

            Tiles.CollectionChanged += Items_CollectionChanged;
        }


        public override string Icon => "MenuIcon";


        public ObservableCollection<Tile> Tiles { get; }


        public override IEnumerable<WorkflowItem> Items => base.Items.Concat( Tiles );


        /// <summary>
        /// Returns Tiles for a Tile and null for any other kind of item.
        /// </summary>
        public IList GetChildContainer( WorkflowItem item )
        {
            if( !( item is Tile ) )
            {
                return null;
            }

            return Tiles;
        }
    }
}
