/*
 * A workflow button with an icon and a class, both stored through SetPersistentProperty.
 */
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Workflow;

namespace solroFen.Studio.Web.Entities
{
    public class Button : WebWorkflowItem
    {
        /// <summary>
        /// The button joins its parent's workflow and records that parent, so a parent must be
        /// passed; a null parent fails on parent.Workflow.
        /// </summary>
        public Button(WebWorkflowItem parent) : base(parent.Workflow)
        {
            Parent = parent;
        }

        private FontAwesomeIcon _buttonIcon;
        private ButtonClass _class;

        public override string Icon => "ButtonIcon";

        public FontAwesomeIcon ButtonIcon
        {
            get => _buttonIcon;
            set => SetPersistentProperty(ref _buttonIcon, value);
        }

        public ButtonClass Class
        {
            get => _class;
            set => SetPersistentProperty(ref _class, value);
        }
    }
}
