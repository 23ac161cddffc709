/*
 * Base for items of a mobile project. Through SetDomainProperty, a property change marks the
 * project so that its contract version is incremented on export.
 */
using System.Runtime.CompilerServices;
using solroFen.Studio.Core.Entities.SolutionItems;

namespace solroFen.Studio.Mobile.Entities
{
   public abstract class DomainItem : ProjectItem
   {
      #region Instance Management
      protected DomainItem(MobileProject project)
         : base(project)
      {
         MobileProject = project;
      }
      #endregion

      #region Properties
      public MobileProject MobileProject
      {
         get;
      }
      #endregion

      #region Methods
      protected bool SetDomainProperty<T>(ref T field, T value, [CallerMemberName]string propertyName = "")
      {
         if (!SetPersistentProperty(ref field, value, propertyName))
            return false;

         // This line is reached only when SetPersistentProperty returned true, so assignments it
         // reports as unchanged leave the flag alone.
         MobileProject.IncrementContractVersionOnExport = true;

         return true;
      }
      #endregion
   }
}
