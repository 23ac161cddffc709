/*
 * Empty subclass that gives sections their own child control type in the workflow editor.
 */
using solroFen.Studio.Mobile.WorkflowEditor.Base;

namespace solroFen.Studio.Mobile.WorkflowEditor.Form;

public class SectionControl : MobileWorkflowItemChildControl
{
}
