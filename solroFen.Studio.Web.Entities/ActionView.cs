/*
 * A workflow node for an action that holds an action mode, an address string and a class formula,
 * each stored through SetPersistentProperty; it starts at a 120 by 30 size and reports the
 * ActionIcon key.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Workflow;

namespace solroFen.Studio.Web.Entities
{
    public class ActionView : WebWorkflowItem
    {
        public ActionView(Core.Entities.Workflow.Workflow workflow) : base(workflow)
        {
            Size = new Size(120, 30);
        }

        /// <summary>
        /// Both strings start empty rather than null, so readers get an empty value until one is
        /// set.
        /// </summary>
        private string _address = string.Empty;
        private string _classFormula = string.Empty;
        private ActionMode _actionMode;

        public override string Icon => "ActionIcon";

        public ActionMode ActionMode
        {
            get => _actionMode;
            set => SetPersistentProperty(ref _actionMode, value);
        }

        public string Address
        {
            get => _address;
            set => SetPersistentProperty(ref _address, value);
        }

        public string ClassFormula
        {
            get => _classFormula;
            set => SetPersistentProperty(ref _classFormula, value);
        }
    }
}
