/*
 * A cell of a Grid that holds LayoutPosition children. It lists them after the base items and
 * reports Positions as the container for any LayoutPosition.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using solroFen.Studio.Core.Contract.Attributes;
using solroFen.Studio.Core.Entities.Workflow;

namespace solroFen.Studio.Mobile.Entities
{
   [HasIcon(Icons.CellIcon)]
   public class Cell : MobileWorkflowItem, IHaveChildren
   {
      #region Instance Management
      public Cell(Grid grid)
         : base(grid.Workflow)
      {
         Grid = grid;

         // Positions is created by its property initializer, which runs before this constructor
         // body, so the collection is non-null when the handler is attached.
         Positions.CollectionChanged += Items_CollectionChanged;
      }
      #endregion

      #region Properties

      public Grid Grid
      {
         get;
      }

      public override NamingScope NamingScope => NamingScope.UseParent;

      public ObservableCollection<LayoutPosition> Positions
      {
         get;
      } = new ObservableCollection<LayoutPosition>();

      public override IEnumerable<WorkflowItem> Items
      {
         get => base.Items.Concat(Positions);
      }

      public override string Icon => Icons.CellIcon;
      #endregion

      #region Methods
      /// <summary>
      /// Any item other than a LayoutPosition gets null, meaning the cell has no container for it.
      /// </summary>
      public IList GetChildContainer(WorkflowItem item)
      {
         return item switch
         {
            LayoutPosition _ => Positions,
            _ => null
         };
      }
      #endregion
   }
}
