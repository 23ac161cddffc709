/*
 * Changes the properties, names, positions and sizes of workflow items, then writes a log line
 * describing each change. After each change it pushes an undo unit whose action calls the same
 * method with the values that were replaced. Because undo re-enters these methods, undoing a
 * change itself records a new unit holding the values it overwrote. Rename also passes the
 * requested name through the naming scope manager and raises a renamed message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Messages;
using solroFen.Studio.Core.Entities.Undo;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Contract.Workflow;
using solroFen.Studio.Core.WorkflowRoutines.Properties;

namespace solroFen.Studio.Core.WorkflowRoutines
{
    internal class WorkflowItemModifier : IWorkflowItemModifier
    {
        private readonly ITypeToNaturalLanguageConverter _typeConverter;
        private readonly INamingScopeManager _namingScopeManager;
        private readonly IMessageBroker _broker;
        private readonly IWorkflowLogger _logger;

        public WorkflowItemModifier(ITypeToNaturalLanguageConverter typeConverter, INamingScopeManager namingScopeManager,
            IMessageBroker broker, IWorkflowLogger logger)
        {
            _typeConverter = typeConverter;
            _namingScopeManager = namingScopeManager;
            _broker = broker;
            _logger = logger;
        }

        public void SetValue(WorkflowItem item, string propertyName, object newValue)
        {
            // Name changes go through Rename so they get naming-scope handling and the renamed
            // message. A non-string value for Name falls through to the plain reflection path
            // below.
            if (propertyName == nameof(WorkflowItem.Name) && newValue is string s)
            {
                Rename(item, s);
                return;
            }

            var type = item.GetType();
            var property = type.GetProperty(propertyName);
            if (property == null)
                return;

            var currentValue = property.GetValue(item);
            // Equal values return early, so a no-op write adds no undo unit and no log entry.
            // Equals also treats two nulls as equal.
            if (Equals(currentValue, newValue))
                return;

            // The description is captured before the write so that the log names the item as it
            // was before the change.
            var itemDescription = item.ToString();
            property.SetValue(item, newValue);

            var propertyNameText = _typeConverter.Convert(propertyName);

            item.Workflow.UndoManager.Add(new UndoUnit(Translations.SetValue, () => SetValue(item, propertyName, currentValue!)));
            Report(item, itemDescription!, $"Set {propertyNameText} of", currentValue, newValue);
        }

        public void Rename(WorkflowItem item, string newName)
        {
            // The comparison uses the name returned by the scope manager, not the requested one.
            // If that result matches the current name, nothing is recorded.
            newName = _namingScopeManager.ApplyNamingScope(item, newName);
            if (item.Name == newName)
                return;

            var oldName = item.Name;
            var oldDescription = item.ToString();
            item.Name = newName;

            item.Workflow.UndoManager.Add(new UndoUnit(Translations.RenameItem, () => Rename(item, oldName)));
            _broker.Raise(new WorkflowItemRenamedMessage(item, oldName));

            Report(item, oldDescription!, "Renamed", oldName, newName);
        }

        private void Report(WorkflowItem item, string itemDescription, string action, object? oldValue, object? newValue)
        {
            // Builds a path from the item up through each Parent. For example, an item 'x' inside
            // 'y' inside a root 'z' yields "<type> 'x' in <type> 'y' in <type> 'z'".
            var text = $"{_typeConverter.Convert(item.GetType())} '{itemDescription}'";

            var parent = item;
            while (parent.Parent != null)
            {
                parent = parent.Parent;
                var parentTypeName = _typeConverter.Convert(parent.GetType());
                text += $" in {parentTypeName} '{parent}'";
            }

            _logger.Log(item, $"{action} {text} from '{oldValue}' to '{newValue}'.");
        }

        public void MoveRange(IEnumerable<(WorkflowItem Item, Point Position)> moves)
        {
            // Old positions are snapshotted for every move before any move is applied. The undo
            // unit replays this list to restore the starting positions.
            var currentMoves = moves.Select(m => (m.Item, m.Item.Position)).ToList();

            foreach (var move in moves)
            {
                var (item, position) = move;
                // Items not contained in their workflow's Items list are skipped and not logged.
                if (!item.Workflow.Items.Contains(item))
                    continue;

                var currentPosition = item.Position;
                item.Position = position;

                var typeName = _typeConverter.Convert(item.GetType());
                _logger.Log(item, $"Moved {typeName} '{item}' from {currentPosition} to {item.Position}.");
            }

            // A single undo unit covers the whole batch and is added to the first item's workflow.
            // The moves sequence must therefore be non-empty, since First is called on it.
            moves.First().Item.Workflow.UndoManager.Add(new UndoUnit(Translations.MoveItems, () => MoveRange(currentMoves)));
        }

        public void Resize(WorkflowItem item, Point position, Size size)
        {
            var currentPosition = item.Position;
            var currentSize = item.Size;
            item.Position = position;
            item.Size = size;

            var typeName = _typeConverter.Convert(item.GetType());
            // The undo action restores both the old position and the old size in one call.
            item.Workflow.UndoManager.Add(new UndoUnit(Translations.Resize, () => Resize(item, currentPosition, currentSize)));
            _logger.Log(item, $"Resized {typeName} '{item}' from {currentSize} to {size}.");
        }
    }
}
