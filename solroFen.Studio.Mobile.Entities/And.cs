/*
 * Workflow action node for a boolean AND: two boolean inputs, in1 and in2, feed one boolean result
 * output.
 */
using solroFen.Studio.Core.Contract.Attributes;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Entities.Properties;

namespace solroFen.Studio.Mobile.Entities
{
   [HasIcon(Icons.AndIcon)]
   public class And : MobileAction
   {
      #region Fields
      /// <summary>
      /// Defaults to 2, which matches the two inputs the constructor creates.
      /// </summary>
      private int _numberOfInputs = 2;
      #endregion

      #region Instance Management
      public And(Workflow workflow)
         : base(workflow)
      {
         Inputs.Add(new Input(this, "in1", Translations.AndInputDescription, PortType.Boolean));
         Inputs.Add(new Input(this, "in2", Translations.AndInputDescription, PortType.Boolean));
         Outputs.Add(new Output(this, "result", Translations.AndOutputDescription, PortType.Boolean));
      }
      #endregion

      #region Properties

      public override string Icon => Icons.AndIcon;

      /// <summary>
      /// Persisted count of inputs. Reading it returns the stored number and does not look at
      /// Inputs.
      /// </summary>
      public int NumberOfInputs
      {
         get { return _numberOfInputs; }
         set
         {
            if (!SetPersistentProperty(ref _numberOfInputs, value))
               return;
         }
      }
      #endregion
   }
}
