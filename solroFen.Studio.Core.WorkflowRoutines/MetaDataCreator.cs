/*
 * Captures, for each workflow item, its index in its parent's child container and the edges that
 * start or end on it or on its descendants. The records come back sorted by that index.
 */
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Entities.Workflow;

namespace solroFen.Studio.Core.WorkflowRoutines;

internal class MetaDataCreator
{
    private readonly ITypeToNaturalLanguageConverter _typeConverter;

    public MetaDataCreator(ITypeToNaturalLanguageConverter typeConverter)
    {
        _typeConverter = typeConverter;
    }

    public List<WorkflowItemMetaData> CreateMetaData(IEnumerable<WorkflowItem> items)
    {
        var metaData = new List<WorkflowItemMetaData>();
        foreach (var item in items)
        {
            // Items whose parent is not IHaveChildren are recorded against the workflow root.
            // Items that have no container there are skipped.
            var parent = item.Parent as IHaveChildren ?? item.Workflow;
            var container = parent.GetChildContainer(item);
            if (container == null)
                continue;
            metaData.Add(new WorkflowItemMetaData
            {
                Item = item,
                TypeName = _typeConverter.Convert(item.GetType()),
                Index = container.IndexOf(item),
                Parent = parent,
                ParentTypeName = _typeConverter.Convert(parent.GetType()),
                BeginningEdges = GetBeginningEdgeMetaData(item),
                EndingEdges = GetEndingEdgeMetaData(item)
            });
        }

        // OrderBy is stable, so items with equal indexes, possibly in different containers, keep
        // their input order. For example, indexes 3, 0, 3 come out as 0, 3, 3, with the two 3s in
        // their original order.
        return metaData.OrderBy(i => i.Index).ToList();
    }

    private EdgeMetaData[] GetBeginningEdgeMetaData(WorkflowItem item)
    {
        var items = item.AllItems.Concat(new[] {item});
        // Only edges in the workflow's root Items are searched. An edge is included when its start
        // item is this item or any descendant, and Item records which one.
        return item.Workflow.Items.OfType<IEdge>().Where(t => t.StartItem != null && items.Contains(t.StartItem)).Select(t =>
            new EdgeMetaData
            {
                Edge = t,
                Item = t.StartItem
            }).ToArray();
    }

    private EdgeMetaData[] GetEndingEdgeMetaData(WorkflowItem item)
    {
        var items = item.AllItems.Concat(new[] {item});
        // Same search as for beginning edges, matched on EndItem instead.
        return item.Workflow.Items.OfType<IEdge>().Where(t => t.EndItem != null && items.Contains(t.EndItem)).Select(t =>
            new EdgeMetaData
            {
                Edge = t,
                Item = t.EndItem
            }).ToArray();
    }
}
