/*
 * Removes workflow items from their parent container or from the workflow's item list, detaching
 * every edge that starts or ends at them, and makes the removal undoable. Before anything is
 * removed, the metadata creator records each item's parent, index and attached edges.
 * RemoveRangeInternal and InsertRangeInternal then share that one metadata list, and each pushes
 * an undo unit that calls the other, so undo and redo alternate on the same snapshot. Each
 * direction raises messages and logs one line, naming the item when there is one and giving a
 * count when there are several.
 */
using System.Collections.Generic;
using System.Linq;
using solroFen.Studio.Core.Contract.Messages;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Undo;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Core.Contract.Internal.Messages;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Contract.Workflow;
using solroFen.Studio.Core.WorkflowRoutines;

namespace solroFen.Studio.Core.WorkflowRoutines
{
    internal class WorkflowItemRemover : IWorkflowItemRemover
    {
        /// <summary>
        /// Built here rather than injected, using the type converter passed to the constructor.
        /// </summary>
        private readonly MetaDataCreator _metaDataCreator;
        private readonly IMessageBroker _broker;
        private readonly IWorkflowLogger _logger;

        public WorkflowItemRemover(ITypeToNaturalLanguageConverter typeConverter, IMessageBroker messageBroker, IWorkflowLogger logger)
        {
            _metaDataCreator = new MetaDataCreator(typeConverter);
            _broker = messageBroker;
            _logger = logger;
        }

        public void Remove(WorkflowItem item)
        {
            RemoveRange([item]);
        }

        public void RemoveRange(IEnumerable<WorkflowItem> items)
        {
            // Empty input returns before any metadata is built, because the internal methods call
            // First on the list.
            if (!items.Any())
                return;

            var metaData = _metaDataCreator.CreateMetaData(items);
            RemoveRangeInternal(metaData);
        }

        private void InsertRangeInternal(IEnumerable<WorkflowItemMetaData> items)
        {
            var success = false;
            // Every item is attempted. The compound OR leaves success true if at least one item
            // was reinserted.
            items.ToList().ForEach(i => success |= InsertInternal(i));
            // The undo unit is added even when no item went back in, and its action removes the
            // same metadata again.
            items.First().Item.Workflow.UndoManager.Add(new UndoUnit(Properties.Translations.RemoveItems, () => RemoveRangeInternal(items)));

            if (success)
            {
                ReportInsertion(items);
            }
        }

        private bool InsertInternal(WorkflowItemMetaData metaData)
        {
            // An Index of -1 marks an item with no recorded position, so it cannot be put back.
            if (metaData.Index == -1)
                return false;

            var success = false;

            if (metaData.Parent is IHaveChildren parent)
            {
                // The recorded parent chooses which of its child lists holds this item. A null
                // result leaves the item out.
                var list = parent.GetChildContainer(metaData.Item);
                if (list == null)
                    return false;

                list.Insert(metaData.Index, metaData.Item);
                success = true;
            }
            else if (metaData.Parent is Entities.Workflow.Workflow workflow)
            {
                workflow.Items.Insert(metaData.Index, metaData.Item);
                success = true;
            }

            if (!success)
                return false;

            // Edges are reconnected only after a successful insert: each recorded edge gets its
            // start or end set back to the item stored with it.
            metaData.BeginningEdges.ToList().ForEach(t => t.Edge.StartItem = t.Item);
            metaData.EndingEdges.ToList().ForEach(t => t.Edge.EndItem = t.Item);
            return true;
        }

        private void ReportInsertion(IEnumerable<WorkflowItemMetaData> items)
        {
            if (!items.Any())
                return;

            // Each reinserted item that is itself an edge raises an EdgeUpdatedMessage with true
            // and null as its further arguments.
            foreach (var edge in items.Select(i => i.Item).OfType<IEdge>())
                _broker.Raise(new EdgeUpdatedMessage(edge, true, null));

            var item = items.First();
            var workflow = item.Item.Workflow;

            // A single item is logged together with its parent when the recorded parent has
            // children, and otherwise as added to the workflow. Several items produce one summary
            // line; for example, three items log "Added 3 items to their parents."
            if (items.Count() == 1)
            {
                if (item.Parent is IHaveChildren parent)
                    _logger.Log(workflow, $"Added {item.TypeName} '{item.Item}' to {item.ParentTypeName} '{parent}'.");
                else
                    _logger.Log(workflow, $"Added {item.TypeName} '{item.Item}' to the workflow.");
            }
            else
            {
                _logger.Log(workflow, $"Added {items.Count()} items to their parents.");
            }
        }

        private void RemoveRangeInternal(IEnumerable<WorkflowItemMetaData> items)
        {
            // Every item is attempted, and RemoveInternal's result is not checked here. The undo
            // unit and the removal report are therefore produced for the whole batch.
            items.ToList().ForEach(i => RemoveInternal(i));
            items.First().Item.Workflow.UndoManager.Add(new UndoUnit(Properties.Translations.RemoveItems, () => InsertRangeInternal(items)));

            ReportRemoval(items);
        }

        private bool RemoveInternal(WorkflowItemMetaData metaData)
        {
            var item = metaData.Item;
            var success = false;

            // Removal uses the item's live Parent, whereas insertion uses the Parent recorded in
            // the metadata.
            if (item.Parent is IHaveChildren parent)
            {
                var list = parent.GetChildContainer(item);
                if (list == null)
                    return false;

                list.Remove(item);
                success = true;
            }
            else if (item.Workflow.Items.Contains(item))
            {
                // Items without a child-holding parent are removed from the workflow's own list,
                // and success follows the result of Remove.
                success = item.Workflow.Items.Remove(item);
            }

            if (!success)
                return false;

            // Edge ends are set to null rather than the edges being deleted, so undo can reattach
            // them from the same metadata.
            metaData.BeginningEdges.ToList().ForEach(t => t.Edge.StartItem = null);
            metaData.EndingEdges.ToList().ForEach(t => t.Edge.EndItem = null);
            return true;
        }

        private void ReportRemoval(IEnumerable<WorkflowItemMetaData> items)
        {
            if (!items.Any())
                return;

            // A single message lists every item in the batch.
            _broker.Raise(new WorkflowItemsRemovedMessage(items.Select(i => i.Item).ToArray()));

            var item = items.First();
            var workflow = item.Item.Workflow;
            if (items.Count() == 1)
            {
                if (item.Parent is IHaveChildren parent)
                    _logger.Log(workflow, $"Removed {item.TypeName} '{item.Item}' from {item.ParentTypeName} '{parent}'.");
                else
                    _logger.Log(workflow, $"Removed {item.TypeName} '{item.Item}' from the workflow.");
            }
            else
            {
                _logger.Log(workflow, $"Removed {items.Count()} items from their parents.");
            }
        }
    }
}
