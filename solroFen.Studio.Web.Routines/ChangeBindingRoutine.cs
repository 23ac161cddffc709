/*
 * Rebinds donut and numeric value charts to a new domain class and carries their attribute paths
 * over to it by name. Each public method stores the new binding, then rebuilds each set path
 * through TryAssignSameAttributeFromNewClass. That method walks the path class by class and hands
 * back the original object when a step cannot be matched. The callers detect that case by
 * reference equality, keep the old path, and list it in a caution appended to the single message
 * from LogBindingChange.
 */
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Web.Contract;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Entities.Interfaces;

namespace solroFen.Studio.Web.Routines;

internal class ChangeBindingRoutine : IBindingChanger
{
    private readonly ILogger _logger;

    public ChangeBindingRoutine(ILogger logger)
    {
        _logger = logger;
    }

    public void ChangeDonutChartBinding(DonutChart donutChart, DomainClass? binding)
    {
        DomainClass? initialBinding = donutChart.Binding;

        // This is a reference comparison, so rebinding to the same class, including null to null,
        // changes nothing and writes no log.
        if (initialBinding == binding)
        {
            return;
        }
        
        donutChart.Binding = binding;
        
        List<string> invalidChildren = new List<string>();

        if (donutChart.Attribute != null)
        {
            // Example: the path Customer.Name on a chart bound to Order, rebound to Invoice with a
            // Customer attribute whose class has Name, yields a new path Invoice.Customer,
            // Customer.Name. If Invoice has no Customer attribute, the same object comes back and
            // is reported.
            ComplexAttribute newAttribute = TryAssignSameAttributeFromNewClass(donutChart.Attribute, binding);

            if (newAttribute == donutChart.Attribute)
            {
                invalidChildren.Add($"Attribute '{donutChart.Attribute}'");
            }
            
            donutChart.Attribute = newAttribute;
        }
            
        // This runs after Attribute was reassigned, so the color attribute is resolved against the
        // class that the new path ends in. With an empty path there is no such class, and the
        // color attribute is left unchanged.
        if (donutChart.ColorAttribute != null && donutChart.Attribute != null && donutChart.Attribute.Attributes.Length > 0)
        {
            // If the donutChart has attributes it means that attribute is of a reference type.
            DomainClass? newBinding = donutChart.Attribute.Attributes[^1].ReferenceClass;
            
            ComplexAttribute newColorAttribute = TryAssignSameAttributeFromNewClass(donutChart.ColorAttribute, newBinding);
            
            if (newColorAttribute == donutChart.ColorAttribute)
            {
                invalidChildren.Add($"ColorAttribute '{donutChart.ColorAttribute}'");
            }
            
            donutChart.ColorAttribute = newColorAttribute;
        }
        
        LogBindingChange(donutChart, initialBinding, binding, invalidChildren);
    }

    public void ChangeNumericValueChartBinding(NumericValueChart numericValueChart, DomainClass? binding)
    {
        DomainClass? initialBinding = numericValueChart.Binding;

        if (initialBinding == binding)
        {
            return;
        }
        
        numericValueChart.Binding = binding;
        
        List<string> invalidChildren = new List<string>();
        
        if (numericValueChart.XAxis != null)
        {
            // Both axes resolve from the new binding itself, unlike the donut chart's color
            // attribute.
            ComplexAttribute newXAxis = TryAssignSameAttributeFromNewClass(numericValueChart.XAxis, binding);
            
            if (newXAxis == numericValueChart.XAxis)
            {
                invalidChildren.Add($"XAxis '{numericValueChart.XAxis}'");
            }
            
            numericValueChart.XAxis = newXAxis;
        }
        
        if (numericValueChart.YAxis != null)
        {
            ComplexAttribute newYAxis = TryAssignSameAttributeFromNewClass(numericValueChart.YAxis, binding);
            
            if (newYAxis == numericValueChart.YAxis)
            {
                invalidChildren.Add($"YAxis '{numericValueChart.YAxis}'");
            }
            
            numericValueChart.YAxis = newYAxis;
        }

        LogBindingChange(numericValueChart, initialBinding, binding, invalidChildren);
    }

    private ComplexAttribute TryAssignSameAttributeFromNewClass(ComplexAttribute? complexAttribute, DomainClass? binding) 
    {
        // A null binding returns the original object, which the callers then report as not
        // updated.
        if (binding == null)
        {
            return complexAttribute;
        }

        DomainClass? owningClass = binding;
        List<DomainAttribute> newAttributes = new List<DomainAttribute>();
        
        // owningClass follows the path, so each step is looked up in the class referenced by the
        // previous step.
        foreach (DomainAttribute? attribute in complexAttribute.Attributes)
        {
            DomainAttribute newAttribute = TryAssignSameAttributeFromNewClass(attribute, owningClass);

            // A name that is not found returns the old attribute, which is added only if it
            // already belongs to the current class; otherwise the count check below fails.
            if (newAttribute.OwningClass == owningClass)
            {
                newAttributes.Add(newAttribute);
            }
            
            owningClass = newAttribute?.ReferenceClass;

            if (owningClass == null)
            {
                // We can't resolve this attribute, so we break
                break;
            }
        }

        if (newAttributes.Count != complexAttribute.Attributes.Length)
        {
            // If the same attributes could not be resolved, give back the previous complex attribute
            return complexAttribute;
        }
        
        // A fresh object is built so that callers can tell success from failure by reference.
        return new ComplexAttribute { Attributes = newAttributes.ToArray() };
    }

    private DomainAttribute TryAssignSameAttributeFromNewClass(DomainAttribute? attribute, DomainClass? binding)
    {
        if (binding == null)
        {
            return attribute;
        }
        
        // Matching is by name only, and the first attribute with that name wins.
        DomainAttribute? newAttribute = binding.Attributes.FirstOrDefault(a => a.Name == attribute.Name);

        if (newAttribute == null)
        {
            return attribute;
        }

        return newAttribute;
    }
    
    private void LogBindingChange(Entity entity, DomainClass? oldBinding, DomainClass? newBinding, List<string>? invalidChildren)
    {
        // The entity's type name is lowercased, so a DonutChart appears as "donutchart" in the
        // message.
        string message = $"Changed binding of {entity.GetType().Name.ToLower()} '{entity}' from '{oldBinding}' to '{newBinding}'.";

        // The ?. makes a null list behave like an empty one, so no caution is added.
        if (invalidChildren?.Count > 0)
        {
            message += $" CAUTION: These items could not be updated automatically to the new binding: {string.Join(", ", invalidChildren)}.";
        }
        
        _logger.Log(message);
    }
}
