/*
 * Defines creating and deleting an And item in a workflow, plus setting how many inputs it takes.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Entities;

namespace solroFen.Studio.Mobile.Contract.Managers;

public interface IAndManager
{
    And? CreateAnd(Workflow? workflow, Point position);
    void SetNumberOfInputs(And? and, int numberOfInputs);
    void DeleteAnd(And? and);
}
