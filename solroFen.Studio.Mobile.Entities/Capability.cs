/*
 * Persistent settings attached to one mobile view: whether the feature is enabled, how many
 * results to show, and whether find-in-results is used. The capability shares the view's workflow
 * and takes the view as its parent.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Attributes;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Workflow;

namespace solroFen.Studio.Mobile.Entities
{
   [HasIcon(Icons.FunctionIcon)]
   public class Capability : MobileWorkflowItem
   {
      #region Fields
      private bool _isEnabled;
      /// <summary>
      /// The limit starts at 5 until it is set otherwise.
      /// </summary>
      private int _resultLimit = 5;
      private bool _useFindInResults;
      #endregion

      /// <summary>
      /// The owning view supplies the workflow passed to the base and is also made the Parent, so
      /// the capability sits under that view in the item tree.
      /// </summary>
      public Capability(MobileView mobileView)
         : base(mobileView.Workflow)
      {
         MobileView = mobileView;
         Parent = MobileView;
      }

      public MobileView MobileView
      {
         get;
      }

      public override string Icon => Icons.FunctionIcon;


      public bool IsEnabled
      {
         get { return _isEnabled; }
         set
         {
            if (!SetPersistentProperty(ref _isEnabled, value))
               return;
         }
      }

      public int ResultLimit
      {
         get => _resultLimit;
         set => SetPersistentProperty(ref _resultLimit, value);
      }

      public bool UseFindInResults
      {
         get => _useFindInResults;
         set => SetPersistentProperty(ref _useFindInResults, value);
      }

   }
}
