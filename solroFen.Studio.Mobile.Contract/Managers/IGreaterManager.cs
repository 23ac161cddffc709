/*
 * Defines creating a Greater item in a workflow at a position and deleting it.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Entities;

namespace solroFen.Studio.Mobile.Contract.Managers;

public interface IGreaterManager
{
    Greater? CreateGreater(Workflow? workflow, Point position);
    void DeleteGreater(Greater? greater);
}
