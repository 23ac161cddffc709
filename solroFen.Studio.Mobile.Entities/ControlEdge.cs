/*
 * Control-flow edge between two mobile workflow items. It stores start and end points, the items
 * at each end and a display mode as persistent properties. It implements IEdge explicitly, so
 * generic edge code can read and write the same values through WorkflowItem-typed members.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Attributes;
using solroFen.Studio.Core.Entities.Workflow;

namespace solroFen.Studio.Mobile.Entities
{
   [HasIcon(Icons.EdgeIcon)]
   public class ControlEdge : MobileWorkflowItem, IEdge
   {
      #region Fields
      private Point _start;
      private MobileWorkflowItem _startItem;
      private Point _end;
      private MobileWorkflowItem _endItem;
      private DisplayMode _mode;
      #endregion

      #region Instance Management

      public ControlEdge(Workflow workflow) 
         : base(workflow)
      {
         // A new edge is a horizontal segment 100 units long: Size is 100 by 0, which matches a
         // start at (0, 0) and an end at (100, 0).
         Size = new Size(100, 0);

         // These initial points are written to the fields directly instead of going through the
         // Start and End setters.
         _start = new Point(0, 0);
         _end = new Point(100, 0);
      }
      #endregion

      #region Properties
      public override string Icon => Icons.EdgeIcon;

      public Point Start
      {
         get => _start;
         set => SetPersistentProperty(ref _start, value);
      }

      WorkflowItem IEdge.StartItem
      {
         get => StartItem;
         // The cast throws InvalidCastException when an IEdge caller passes a WorkflowItem that is
         // not a MobileWorkflowItem; a null value passes through unchanged.
         set => StartItem = (MobileWorkflowItem)value;
      }

      public MobileWorkflowItem StartItem
      {
         get => _startItem;
         set => SetPersistentProperty(ref _startItem, value);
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
         set => SetPersistentProperty(ref _endItem, value);
      }

      public override NamingScope NamingScope => NamingScope.UseWorkflow;

      public DisplayMode Mode
      {
         get => _mode;
         set => SetPersistentProperty(ref _mode, value);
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
