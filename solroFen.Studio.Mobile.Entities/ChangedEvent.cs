/*
 * Event node tied to one form Field. It is named after its own type and placed under the field's
 * Section, not under the field itself; its Section and Form are read through the field each time
 * they are accessed.
 */
using solroFen.Studio.Core.Contract.Attributes;
using solroFen.Studio.Core.Entities.Workflow;

namespace solroFen.Studio.Mobile.Entities
{
   [HasIcon(Icons.ActionIcon)]
   public class ChangedEvent : MobileWorkflowItem
   {
      #region Instance Management
      public ChangedEvent(Field field)
         : base(field.Workflow)
      {
         Field = field;
         Name = nameof(ChangedEvent);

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

      public override string Icon => Icons.ActionIcon;
      #endregion
   }
}
