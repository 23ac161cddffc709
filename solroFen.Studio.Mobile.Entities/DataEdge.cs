/*
 * Data edge that links an Output port of one mobile workflow item to an Input port of another. At
 * each end, the item and port properties update each other. Choosing an item picks that item's
 * first port unless the current port already belongs to it, and choosing a port sets the item to
 * the port's owner. The edge also keeps points and a size for drawing and exposes them through an
 * explicit IEdge implementation.
 */
using System.Linq;
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Attributes;
using solroFen.Studio.Core.Entities.Workflow;

namespace solroFen.Studio.Mobile.Entities
{
   [HasIcon(Icons.DataEdgeIcon)]
   public class DataEdge : MobileWorkflowItem, IEdge
   {
      #region Fields
      private Point _start;
      private MobileWorkflowItem _startItem;
      private Output _startPort;
      private Point _end;
      private MobileWorkflowItem _endItem;
      private Input _endPort;
      #endregion

      #region Instance Management
      public DataEdge(Workflow workflow) 
         : base(workflow)
      {
         Size = new Size(100, 0);

         // The initial points go through the setters, giving a 0,0 to 100,0 segment that matches
         // the 100 by 0 Size.
         Start = new Point(0, 0);
         End = new Point(100, 0);
      }
      #endregion

      #region Properties
      public override NamingScope NamingScope => NamingScope.UseWorkflow;
      
      public override string Icon => Icons.DataEdgeIcon;

      public Point Start
      {
         get => _start;
         set => SetPersistentProperty(ref _start, value);
      }

      WorkflowItem IEdge.StartItem
      {
         get => StartItem;
         set => StartItem = (MobileWorkflowItem)value;
      }

      public MobileWorkflowItem StartItem
      {
         get => _startItem;
         set
         {
            if (!SetPersistentProperty(ref _startItem, value))
               return;

            // For example, set StartItem to item A while StartPort belongs to item B. The setter
            // selects A's first output, o1, and the StartPort setter then sets StartItem to o1's
            // WorkflowItem. Clearing the item also clears the port.
            if (_startItem == null)
               StartPort = null;
            else if (_startItem != StartPort?.WorkflowItem)
               StartPort = _startItem.Outputs.FirstOrDefault();
         }
      }

      public Output StartPort
      {
         get => _startPort;
         set
         {
            if (!SetPersistentProperty(ref _startPort, value))
               return;

            StartItem = _startPort?.WorkflowItem;
         }
      }

      public Point End
      {
         get => _end;
         set => SetPersistentProperty(ref _end, value);
      }

      WorkflowItem IEdge.EndItem
      {
         get => EndItem;
         set => EndItem = (MobileWorkflowItem)value;
      }

      public MobileWorkflowItem EndItem
      {
         get => _endItem;
         set
         {
            if (!SetPersistentProperty(ref _endItem, value))
               return;

            if (_endItem == null)
               EndPort = null;
            else if (_endItem != EndPort?.WorkflowItem)
               EndPort = _endItem.Inputs.FirstOrDefault();
         }
      }

      /// <summary>
      /// Setting a port also sets EndItem to the port's owner, or to null for a null port. The
      /// EndItem setter then keeps this port, because its owner already matches.
      /// </summary>
      public Input EndPort
      {
         get => _endPort;
         set
         {
            if (!SetPersistentProperty(ref _endPort, value))
               return;

            EndItem = _endPort?.WorkflowItem;
         }
      }

      Point IEdge.Position
      {
         get => Position;
         set => Position = value;
      }

      Size IEdge.Size
      {
         get => Size;
         set => Size = value;
      }

      Workflow IEdge.Workflow => Workflow;
      #endregion
   }
}
