/*
 * Points a donut chart or a numeric value chart at a different domain class, with one method per
 * chart type.
 */
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Web.Entities;

namespace solroFen.Studio.Web.Contract;

public interface IBindingChanger
{
    void ChangeDonutChartBinding(DonutChart donutChart, DomainClass binding);
    void ChangeNumericValueChartBinding(NumericValueChart numericValueChart, DomainClass binding);
}
