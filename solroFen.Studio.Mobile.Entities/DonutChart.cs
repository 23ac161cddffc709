/*
 * A donut chart view of a mobile workflow; it gets its setup from MobileView, sets a default size
 * and reports the donut chart icon key.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Attributes;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.Entities.Workflow;

namespace solroFen.Studio.Mobile.Entities
{
   /// <summary>
   /// Same default size as BarChart and Form: 250 by 150.
   /// </summary>
   [HasIcon(Icons.DonutChartIcon)]
   public class DonutChart : MobileView
   {
      public DonutChart(Workflow workflow)
         : base(workflow)
      {

         Size = new Size(250, 150);
      }

      /// <summary>
      /// Returns the same key the HasIcon attribute on the class names.
      /// </summary>
      public override string Icon => Icons.DonutChartIcon;
   }
}
