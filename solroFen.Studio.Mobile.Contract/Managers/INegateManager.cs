/*
 * Declares creating a negate item at a workflow canvas point and deleting it, with no further
 * settings.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Entities;

namespace solroFen.Studio.Mobile.Contract.Managers;

public interface INegateManager
{
    Negate CreateNegate(Workflow workflow, Point position);
    void DeleteNegate(Negate negate);
}
