/*
 * Declares creating and deleting a show message item and setting the message text it holds.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Entities;

namespace solroFen.Studio.Mobile.Contract.Managers;

public interface IShowMessageManager
{
    ShowMessage CreateShowMessage(Workflow workflow, Point position);

    void SetMessage(ShowMessage showMessage, string message);

    void DeleteShowMessage(ShowMessage showMessage);
}
