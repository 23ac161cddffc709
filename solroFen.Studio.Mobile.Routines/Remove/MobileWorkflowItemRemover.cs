/*
 * Removes workflow items with undo support. RemoveRange snapshots the items through
 * MetaDataCreator, then RemoveRangeInternal detaches each item along with its root ports and its
 * edge endpoints. Each direction registers an undo unit that runs the other direction on the same
 * snapshot, so undo re-inserts through InsertRangeInternal, which in turn registers a unit that
 * removes again. After each change a broker message is raised and a log line is written for the
 * workflow.
 */
using solroFen.Studio.Core.Contract.Internal.Messages;
using solroFen.Studio.Core.Contract.Messages;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Contract.Workflow;
using solroFen.Studio.Core.Entities.Undo;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Contract;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.Routines.Properties;
using System.Collections;

namespace solroFen.Studio.Mobile.Routines.Remove;
internal class MobileWorkflowItemRemover : IMobileWorkflowItemRemover
{
    private readonly MetaDataCreator _metaDataCreator;
    private readonly IMessageBroker _broker;
    private readonly IWorkflowLogger _logger;

    public MobileWorkflowItemRemover(ITypeToNaturalLanguageConverter typeConverter,
        IMessageBroker messageBroker, IWorkflowLogger logger)
    {
        // The creator is built here and shares the converter that supplies the type names used in
        // log lines.
        _metaDataCreator = new(typeConverter);
        _broker = messageBroker;
        _logger = logger;
    }

    public void Remove(WorkflowItem item)
    {
        RemoveRange([item]);
    }

    public void RemoveRange(IEnumerable<WorkflowItem> items)
    {
        // An empty request does nothing, so it produces no undo unit and no message.
        if (!items.Any())
        {
            return;
        }
        // Metadata must be gathered before anything is removed, since indices and edge endpoints
        // are read from the current tree.
        var metaData = _metaDataCreator.CreateMetaData(items);
        RemoveRangeInternal(metaData);
    }

    private void InsertRangeInternal(IEnumerable<WorkflowItemMetaData> items)
    {
        // Sorting by hierarchy level puts parents back before their children, and sorting by
        // ascending index restores each sibling at its recorded slot. For example, removing b and
        // d from [a,b,c,d,e] leaves [a,c,e]; inserting b at 1 gives [a,b,c,e], then inserting d at
        // 3 gives [a,b,c,d,e].
        foreach (var item in items.OrderBy(i => i.Item.HierarchyLevel).ThenBy(i => i.Index))
        {
            if (item.Parent.GetChildContainer(item.Item) is not { } list)
            {
                continue;
            }

            list.Insert(item.Index, item.Item);
        }
        // Ascending order across all items for the same reason as the item insertion above.
        foreach (var input in items.SelectMany(i => i.Inputs.Select(p => (i.Root, Port: p))).OrderBy(t => t.Port.Index))
        {
            input.Root?.Inputs.Insert(input.Port.Index, input.Port.Input);
        }
        foreach (var output in items.SelectMany(i => i.Outputs.Select(p => (i.Root, Port: p))).OrderBy(t => t.Port.Index))
        {
            output.Root?.Outputs.Insert(output.Port.Index, output.Port.Output);
        }
        // Edges are reconnected only after items and ports are back, so each endpoint points at an
        // object that is in the workflow again.
        foreach (var item in items)
        {
            item.BeginningControlEdges.ToList().ForEach(t => t.Edge.StartItem = t.Item);
            item.EndingControlEdges.ToList().ForEach(t => t.Edge.EndItem = t.Item);
            item.BeginningDataEdges.ToList().ForEach(t => t.Edge.StartPort = t.Output);
            item.EndingDataEdges.ToList().ForEach(t => t.Edge.EndPort = t.Input);
        }
        // Registering the removal as the undo of this insertion lets the same snapshot be toggled
        // back and forth.
        items.First().Item.Workflow.UndoManager.Add(new UndoUnit(Translations.RemoveItems, () =>
        {
            RemoveRangeInternal(items);
        }));
        ReportInsertion(items);
    }

    private void ReportInsertion(IEnumerable<WorkflowItemMetaData> items)
    {
        if (!items.Any())
        {
            return;
        }
        // Only re-inserted items that are themselves edges raise EdgeUpdatedMessage. Reconnected
        // edges that stayed in the workflow raise none.
        foreach (var edge in items.Select(i => i.Item).OfType<IEdge>())
        {
            _broker.Raise(new EdgeUpdatedMessage(edge, true, null));
        }

        var item = items.First();
        var workflow = item.Item.Workflow;
        // A single item is logged by name, with or without its parent, and a batch is logged by
        // count.
        if (items.Count() == 1)
        {
            if (item.Parent is not null)
            {
                _logger.Log(workflow, $"Added {item.TypeName} '{item.Item}' to parent {item.ParentTypeName} '{item.Parent}'.");
            }
            else
            {
                _logger.Log(workflow, $"Added {item.TypeName} '{item.Item}' to the workflow.");
            }
        }
        else
        {
            _logger.Log(workflow, $"Added {items.Count()} items to their parents.");
        }
    }

    private void RemoveRangeInternal(IEnumerable<WorkflowItemMetaData> items)
    {
        // Each item is removed on its own, and the whole batch then becomes one undo unit.
        items.ToList().ForEach(i => RemoveInternal(i));
        items.First().Item.Workflow.UndoManager.Add(new UndoUnit(Translations.RemoveItems, () =>
        {
            InsertRangeInternal(items);
        }));
        ReportRemoval(items);
    }

    private bool RemoveInternal(WorkflowItemMetaData metaData)
    {
        var item = metaData.Item;
        bool wasRemoved = false;
        // Items with an IHaveChildren parent are removed from that parent's container. Other items
        // are removed from Workflow.Items, but only if they are in it.
        if (item.Parent is IHaveChildren parent)
        {
            if (parent.GetChildContainer(item) is not IList list)
            {
                return false;
            }
            list.Remove(item);
            wasRemoved = true;
        }
        else
        {
            if (item.Workflow.Items.Contains(item))
            {
                wasRemoved = item.Workflow.Items.Remove(item);
            }
        }

        // Ports and edges are left as they are when the item was not found.
        if (!wasRemoved)
        {
            return false;
        }

        metaData.Inputs.ToList().ForEach(t => metaData.Root?.Inputs.Remove(t.Input));
        metaData.Outputs.ToList().ForEach(t => metaData.Root?.Outputs.Remove(t.Output));
        // Edge endpoints are set to null rather than the edges being deleted, so reinsertion can
        // restore them from the stored values.
        metaData.BeginningControlEdges.ToList().ForEach(t => t.Edge.StartItem = null);
        metaData.EndingControlEdges.ToList().ForEach(t => t.Edge.EndItem = null);
        metaData.BeginningDataEdges.ToList().ForEach(t => t.Edge.StartPort = null);
        metaData.EndingDataEdges.ToList().ForEach(t => t.Edge.EndPort = null);
        return true;
    }

    private void ReportRemoval(IEnumerable<WorkflowItemMetaData> items)
    {
        if (!items.Any())
        {
            return;
        }

        // One message carries every removed item, rather than one message per item.
        _broker.Raise(new WorkflowItemsRemovedMessage([.. items.Select(i => i.Item)]));

        var item = items.First();
        var workflow = items.First().Item.Workflow;
        if (items.Count() == 1)
        {
            if (item.Parent is not null)
            {
                _logger.Log(workflow, $"Removed {item.TypeName} '{item.Item}' from parent {item.ParentTypeName} '{item.Parent}'.");
            }
            else
            {
                _logger.Log(workflow, $"Removed {item.TypeName} '{item.Item}' from the workflow.");
            }
        }
        else
        {
            _logger.Log(workflow, $"Removed {items.Count()} items from their parents.");
        }
    }
}
