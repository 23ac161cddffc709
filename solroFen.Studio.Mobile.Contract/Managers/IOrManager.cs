/*
 * Declares creating and deleting an or item and setting how many inputs it accepts.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Entities;

namespace solroFen.Studio.Mobile.Contract.Managers;

public interface IOrManager
{
    Or CreateOr(Workflow workflow, Point position);
    void SetNumberOfInputs(Or or, int numberOfInputs);
    void DeleteOr(Or or);
}
