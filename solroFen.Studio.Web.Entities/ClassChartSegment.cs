namespace solroFen.Studio.Web.Entities
{
    public partial class ClassChartSegment
    {
        /// <summary>
        /// The segment belongs to the chart's cockpit.
        /// </summary>
        public ClassChartSegment(ClassChart classChart) : base(classChart.Cockpit)
        {
            _classChart = classChart;
        }
    }
}
