/*
 * Defines creating an If item in a workflow at a position and deleting it.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Entities;

namespace solroFen.Studio.Mobile.Contract.Managers;

public interface IIfManager
{
    If? CreateIf(Workflow? workflow, Point position);
    void DeleteIf(If? @if);
}
