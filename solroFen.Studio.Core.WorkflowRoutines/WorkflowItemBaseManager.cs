/*
 * Forwards item creation, renaming, moving, resizing and removal to the injected creator, modifier
 * and remover. It applies property values itself, by reflection on each value's Context object.
 * Those property writes go straight to the context object rather than through the modifier, so
 * nothing here adds an undo unit or a log line for them.
 */
using System.Collections.Generic;
using System.Linq;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Contract.Workflow;

namespace solroFen.Studio.Core.WorkflowRoutines
{
    public class WorkflowItemBaseManager : IWorkflowItemBaseManager
    {
        private readonly IWorkflowItemCreator _creator;
        private readonly IWorkflowItemModifier _modifier;
        private readonly IWorkflowItemRemover _remover;
        private readonly ITypeToNaturalLanguageConverter _converter;

        public WorkflowItemBaseManager(IWorkflowItemCreator creator, IWorkflowItemModifier modifier, IWorkflowItemRemover remover,
            ITypeToNaturalLanguageConverter converter)
        {
            _creator = creator;
            _modifier = modifier;
            _remover = remover;
            _converter = converter;
        }

        public void AddItem(WorkflowItem item, WorkflowItem parent, Point position) => _creator.AddItem(item, parent, position);

        public void Rename(WorkflowItem workflowItem, string newName)
        {
            _modifier.Rename(workflowItem, newName);
        }

        public void MoveRange(IEnumerable<(WorkflowItem Item, Point Position)> moves)
        {
            _modifier.MoveRange(moves);
        }

        public void Resize(WorkflowItem item, Point position, Size size)
        {
            _modifier.Resize(item, position, size);
        }

        /// <summary>
        /// Branches on the count. An empty sequence does nothing, and a single value goes through
        /// SetValue. Two or more values are each written by SetValueCore in sequence order, and
        /// then the runtime type of the first value's Context is passed to the converter.
        /// </summary>
        public void SetValues(IEnumerable<PropertyValueMetaData> values)
        {
            switch (values.Count())
            {
                case 0:
                    return;
                case 1:
                    SetValue(values.First());
                    return;
            }

            foreach (var value in values)
            {
                SetValueCore(value);
            }

            var propertyName = values.First().PropertyName;
            var newValue = values.First().NewValue;
            // Reached only with two or more values; a first value without a Context gets no
            // description.
            var type = values.First().Context?.GetType();
            if (type == null)
            {
                return;
            }

            var description = _converter.Convert(type);
        }

        public void SetValue(PropertyValueMetaData value)
        {
            SetValueCore(value);
        }

        private void SetValueCore(PropertyValueMetaData value)
        {
            // Looks up a public property named PropertyName on the runtime type of Context. A null
            // Context or an unknown property name turns the whole chain into a no-op. A NewValue
            // that cannot be assigned to the property's type makes SetValue throw.
            value.Context?.GetType().GetProperty(value.PropertyName)?.SetValue(value.Context, value.NewValue);
        }

        public void RemoveRange(IEnumerable<WorkflowItem> items)
        {
            _remover.RemoveRange(items);
        }
    }
}
