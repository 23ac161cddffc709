/*
 * Item owned by a FormatText that holds an inline value as a persistent property. It shares the
 * FormatText's workflow and keeps a reference to it.
 */
using solroFen.Studio.Core.Contract.Attributes;
using solroFen.Studio.Core.Entities.Workflow;

namespace solroFen.Studio.Mobile.Entities
{
   [HasIcon(Icons.LabelIcon)]
   public class FormatString : MobileWorkflowItem
   {
      #region Fields
      private string _inlineValue;
      #endregion

      public FormatString(FormatText action)
         : base(action.Workflow)
      {
         FormatText = action;
      }

      public FormatText FormatText
      {
         get;
      }

      public override string Icon => Icons.LabelIcon;

      public string InlineValue
      {
         get { return _inlineValue; }
         set
         {
            if (!SetPersistentProperty(ref _inlineValue, value))
               return;
         }
      }
   }
}
