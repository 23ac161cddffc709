/*
 * Wraps an Equals entity as a root workflow item in the mobile editor. It shows a translated type
 * name and lists itself among its output items, after the items the base type supplies.
 */
using solroFen.Studio.Mobile.Contract.Managers;
using solroFen.Studio.Mobile.WorkflowEditor.Base;
using solroFen.Studio.Mobile.WorkflowEditor.Properties;
using System.Collections.Generic;
using System.Linq;

namespace solroFen.Studio.Mobile.WorkflowEditor.Equals
{
    public class EqualsViewModel : MobileRootWorkflowItemViewModel<Entities.Equals>
    {
        public EqualsViewModel(MobileWorkflowEditorViewModel editor, Entities.Equals model) : base(editor, model)
        {

        }

        public override string TypeName => Translations.EqualsAction;

        public override IEnumerable<IMobileWorkflowItemViewModel> OutputItems => base.OutputItems.Concat([this]);
    }
}
