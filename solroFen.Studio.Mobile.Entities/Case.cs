/*
 * One branch of a SwitchAction. It carries a match value and a flag marking it as the default
 * branch, and it keeps its Name in step with its Value.
 */
using solroFen.Studio.Core.Contract.Attributes;
using solroFen.Studio.Core.Contract.Extensions;
using solroFen.Studio.Core.Entities.Workflow;

namespace solroFen.Studio.Mobile.Entities
{
   [HasIcon(Icons.CaseIcon)]
   public class Case : MobileWorkflowItem
   {
      #region Fields
      private bool _isDefault;
      private string _value;
      #endregion Fields

      public Case(SwitchAction switchAction)
         : base(switchAction.Workflow)
      {
         SwitchAction = switchAction;
      }

      public SwitchAction SwitchAction
      {
         get;
      }

      public override string Icon => Icons.CaseIcon;

      public override NamingScope NamingScope => NamingScope.UseParent;

      public bool IsDefault
      {
         get { return _isDefault; }
         set
         {
            if (!SetPersistentProperty(ref _isDefault, value))
               return;
         }
      }

      public string Value
      {
         get { return _value; }
         set
         {
            // Name follows Value only when SetPersistentProperty returns true. For example, Value
            // "open" gives Name "open", and a null Value gives an empty Name.
            if (SetPersistentProperty(ref _value, value))
            {
               Name = Value ?? string.Empty;
            }
         }
      }
   }
}
