/*
 * Event node for one Field, built like ChangedEvent: it is bound to the field, named after its own
 * type and parented to the field's Section. Its Section and Form are read through the field.
 */
using solroFen.Studio.Core.Contract.Attributes;
using solroFen.Studio.Core.Entities.Workflow;

namespace solroFen.Studio.Mobile.Entities
{
   [HasIcon(Icons.DynamicIcon)]
   public class DynamicEvent : MobileWorkflowItem
   {
      #region Instance Management

      public DynamicEvent(Field field)
         : base(field.Workflow)
      {
         Field = field;
         Name = nameof(DynamicEvent);

         Parent = field.Section;
      }
      #endregion

      #region Properties

      public Field Field
      {
         get;
      }

      public Section Section => Field.Section;

      public Form Form => Field.Form;
      public override string Icon => Icons.DynamicIcon;
      #endregion
   }
}
