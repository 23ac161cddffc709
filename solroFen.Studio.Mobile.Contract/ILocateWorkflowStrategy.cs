/*
 * Defines an asynchronous lookup that finds the workflow an endpoint points to within a given
 * project, possibly yielding null.
 */
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Entities;

namespace solroFen.Studio.Mobile.Contract;

public interface ILocateWorkflowStrategy
{
    Task<Workflow?> LocateWorkflowAsync(Endpoint route, Project project);    
}
