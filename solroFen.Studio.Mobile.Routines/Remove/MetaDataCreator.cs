/*
 * Builds, for each workflow item about to be removed, a snapshot of where it sits and what is
 * attached to it, so the removal can be reversed later. CreateMetaData walks the items, finds each
 * one's child container and index, and asks the private helpers for root-level port positions and
 * for the control and data edges that touch the item or its AllItems. The snapshot has to be taken
 * while the items are still in place, because every index and edge lookup reads the current
 * workflow.
 */
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Entities;

namespace solroFen.Studio.Mobile.Routines.Remove;
internal class MetaDataCreator
{
    private readonly ITypeToNaturalLanguageConverter _typeConverter;

    public MetaDataCreator(ITypeToNaturalLanguageConverter typeConverter)
    {
        _typeConverter = typeConverter;
    }

    public List<WorkflowItemMetaData> CreateMetaData(IEnumerable<WorkflowItem> items)
    {
        List<WorkflowItemMetaData> data = [];
        foreach (WorkflowItem item in items.ToList())
        {
            // If the item's Parent is not an IHaveChildren, the workflow itself is used as the
            // parent.
            var parent = item.Parent as IHaveChildren ?? item.Workflow;
            // Items whose parent reports no child container are skipped and get no metadata, so
            // the remover never touches them.
            if (parent.GetChildContainer(item) is not { } parentList)
            {
                continue;
            }

            // Index is the item's current position in that container. For example, 2 means the
            // item is third, and reinsertion puts it back at index 2.
            data.Add(new() {
                Item = item,
                TypeName = _typeConverter.Convert(item.GetType()),
                Index = parentList.IndexOf(item),
                Parent = parent,
                ParentTypeName = _typeConverter.Convert(parent.GetType()),
                Root = item.Root as MobileRootWorkflowItem,
                Inputs = GetInputMetaData(item),
                Outputs = GetOutputMetaData(item),
                BeginningControlEdges = GetBeginningEdgeMetaData(item),
                EndingControlEdges = GetEndingEdgeMetaData(item),
                BeginningDataEdges = GetBeginningDataEdgeMetaData(item),
                EndingDataEdges = GetEndingDataEdgeMetaData(item),
            });
        }
        return data.ToList();
    }

    /// <summary>
    /// Pairs each of the item's inputs with its position in the root's Inputs list. Non-mobile
    /// items, and items whose root is not a MobileRootWorkflowItem, have no ports to restore.
    /// </summary>
    private InputMetaData[] GetInputMetaData(WorkflowItem item)
    {
        if (item is not MobileWorkflowItem mdlItem)
        {
            return [];
        }
        if (item.Root is not MobileRootWorkflowItem root)
        {
            return [];
        }
        return mdlItem.Inputs.Select(i => new InputMetaData {
            Input = i,
            Index = root.Inputs.IndexOf(i),
        }).ToArray();
    }

    /// <summary>
    /// Same as the input case, but against the root's Outputs list.
    /// </summary>
    private OutputMetaData[] GetOutputMetaData(WorkflowItem item)
    {
        if (item is not MobileWorkflowItem mdlItem)
        {
            return [];
        }
        if (item.Root is not MobileRootWorkflowItem root)
        {
            return [];
        }
        return mdlItem.Outputs.Select(i => new OutputMetaData {
            Output = i,
            Index = root.Outputs.IndexOf(i),
        }).ToArray();
    }

    private ControlEdgeMetaData[] GetBeginningEdgeMetaData(WorkflowItem item)
    {
        if (item is not MobileWorkflowItem)
        {
            return [];
        }
        // Edges are matched against the item and its AllItems, so removing a container also
        // captures edges that start at anything under it. Only edges held in Workflow.Items are
        // searched.
        var items = item.AllItems.Append(item);
        return item.Workflow.Items
            .OfType<ControlEdge>()
            .Where(t => t.StartItem is not null && items.Contains(t.StartItem))
            .Select(t => new ControlEdgeMetaData { Edge = t, Item = t.StartItem! })
            .ToArray();
    }

    private ControlEdgeMetaData[] GetEndingEdgeMetaData(WorkflowItem item)
    {
        if (item is not MobileWorkflowItem)
        {
            return [];
        }
        var items = item.AllItems.Append(item);
        return item.Workflow.Items.OfType<ControlEdge>()
            .Where(t => t.EndItem is not null && items.Contains(t.EndItem))
            .Select(t => new ControlEdgeMetaData { Edge = t, Item = t.EndItem! })
            .ToArray();
    }

    private BeginningDataEdgeMetaData[] GetBeginningDataEdgeMetaData(WorkflowItem item)
    {
        if (item is not MobileWorkflowItem)
        {
            return [];
        }
        var items = item.AllItems.Append(item);
        // Matching is done on the start item, but what is stored is the start port, which removal
        // clears and reinsertion sets back.
        return item.Workflow.Items
            .OfType<DataEdge>()
            .Where(t => t.StartPort is not null && items.Contains(t.StartItem))
            .Select(t => new BeginningDataEdgeMetaData { Edge = t, Output = t.StartPort! })
            .ToArray();
    }

    private EndingDataEdgeMetaData[] GetEndingDataEdgeMetaData(WorkflowItem item)
    {
        if (item is not MobileWorkflowItem)
        {
            return [];
        }
        var items = item.AllItems.Append(item);
        return item.Workflow.Items.OfType<DataEdge>()
            .Where(t => t.EndPort is not null && items.Contains(t.EndItem))
            .Select(t => new EndingDataEdgeMetaData { Edge = t, Input = t.EndPort! })
            .ToArray();
    }
}
