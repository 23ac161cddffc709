/*
 * Models one slice of a DonutChart. It has a name, a string Value and a fixed link to its chart,
 * and it shares that chart's cockpit.
 */
using solroFen.Studio.Core.Contract.Attributes;
using solroFen.Studio.Core.Contract.Extensions;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Web.Entities.Interfaces;
using solroFen.Studio.Web.Entities.Properties;

namespace solroFen.Studio.Web.Entities
{
  public class DonutSegment : CockpitItem
  {
    /// <summary>
    /// Set only in the constructor, so a segment never changes owner.
    /// </summary>
    public DonutChart DonutChart { get; }

    public DonutSegment(DonutChart donutChart)
      : base(donutChart.Cockpit)
    {
      DonutChart = donutChart;
    }


    public override string Icon => "DonutSegmentIcon";

    public string Value
    {
      get => _value;
      set => SetPersistentProperty(ref _value, value, nameof(Value));
    }

    private string _value;

    public override object Clone()
    {
      // The copy keeps the same DonutChart; DonutChart.Clone builds its segments directly instead
      // of calling this.
      DonutSegment segment = new(DonutChart)
      {
        Name = Name,
        Value = Value,
      };

      return segment;
    }
  }
}
