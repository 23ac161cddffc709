using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.WorkflowEditor.WorkflowItems.Button;

namespace solroFen.Studio.Web.WorkflowEditor.WorkflowItems.Base;

/// <summary>
/// A view model of a view with a bar of buttons, as the <see cref="Strategies.ViewBarStrategy"/>
/// sees it.
/// </summary>
public interface IBarViewViewModel : IWebWorkflowItemViewModel
{
    BarView BarView { get; }

    ButtonViewModel CreateButton();
}
