/*
 * Workflow action node with no inputs and three string outputs that describe an added file: its
 * type, its file name and its original file name.
 */
using solroFen.Studio.Core.Contract.Attributes;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Entities.Properties;

namespace solroFen.Studio.Mobile.Entities
{
   [HasIcon(Icons.AddFileIcon)]
   public class AddFile : MobileAction
   {
      #region Instance Management
      public AddFile(Workflow workflow)
         : base(workflow)
      {
         // Outputs are added in this order, so Outputs lists type, fileName and originalFileName
         // at positions 0, 1 and 2.
         Outputs.Add(new Output(this, "type", Translations.FileTypeDescription, PortType.String));
         Outputs.Add(new Output(this, "fileName", Translations.FileNameDescription, PortType.String));
         Outputs.Add(new Output(this, "originalFileName", Translations.OriginalFileNameDescription, PortType.String));
      }
      #endregion

      #region Properties
      public override string Icon => Icons.AddFileIcon;
      #endregion
   }
}
