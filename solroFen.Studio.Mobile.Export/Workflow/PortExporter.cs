/*
 * Turns a mobile item's ports into JSON slots. Inputs carry only their names, while each output
 * also gets a source chosen by the item's kind and by whether an input shares the output's name.
 */
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Mobile.Entities;
using Slot = solroFen.Studio.Mobile.Json.Slot;
using SlotSource = solroFen.Studio.Mobile.Json.SlotSource;

namespace solroFen.Studio.Mobile.Export.Workflow;

internal class PortExporter(AttributeExporter attributeExporter)
{
    public List<Slot> ExportInputs(MobileWorkflowItem item)
    {
        var slots = new List<Slot>();
        
        foreach (var input in item.Inputs)
        {
            // The null-forgiving operator assumes every input has a name; a null name reaches the
            // slot unchanged.
            slots.Add(new Slot
            {
                Name = input.Name!
            });
        }
        
        return slots;
    }
    
    public List<Slot> ExportOutputs(MobileWorkflowItem item)
    {
        var slots = new List<Slot>();

        foreach (var output in item.Outputs)
        {
            slots.Add(new Slot
            {
                Name = output.Name!,
                Source = ExportSlotSource(item, output)
            });
        }
        
        return slots;
    }
    
    /// <summary>
    /// Cases are tried in order. A Field always gets an "input" source named "attribute", whatever
    /// the port. A Tab or Page gets the "entity" attribute of its ChildList, which must be
    /// non-null. Any other item gets "default" when it has no input of the port's name. When an
    /// input matches, the output passes that input through: an output "Order" beside an input
    /// "Order" gives Type "in", In "Order".
    /// </summary>
    private SlotSource? ExportSlotSource(MobileWorkflowItem item, Port port)
    {
        if (item is Field)
        {
            return new SlotSource
            {
                Name = "attribute",
                Type = "input"
            };
        }

        if (item is Tab tab)
        {
            return new SlotSource
            {
                Type = "in",
                In = "entity",
                Attribute = attributeExporter.Export(tab.ChildList!)
            };
        }

        if (item is Page page)
        {
            return new SlotSource
            {
                Type = "in",
                In = "entity",
                Attribute = attributeExporter.Export(page.ChildList!)
            };
        }

        if (item.Inputs.FirstOrDefault(i => i.Name == port.Name) == null)
        {
            return new SlotSource
            {
                Type = "default"
            };
        }
        
        return new SlotSource
        {
            Type = "in",
            In = port.Name
        };
    }
}
