/*
 * Mobile view for a bar chart whose only setup is a starting size of 250 by 150.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Attributes;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.Entities.Workflow;

namespace solroFen.Studio.Mobile.Entities
{
   [HasIcon(Icons.BarChartIcon)]
   public class BarChart : MobileView
   {
      public BarChart(Workflow workflow)
         : base(workflow)
      {
         Size = new Size(250, 150);
      }
      public override string Icon => Icons.BarChartIcon;
   }
}
