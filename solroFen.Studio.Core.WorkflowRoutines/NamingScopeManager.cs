/*
 * Turns a desired item name into one that does not clash with the names it is compared against.
 * Which names are compared depends on the item's naming scope.
 */
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Contract.Workflow;
using solroFen.Studio.Core.Entities.Workflow;

namespace solroFen.Studio.Core.WorkflowRoutines;

internal class NamingScopeManager : INamingScopeManager
{
    private readonly INameGenerator _nameGenerator;

    public NamingScopeManager(INameGenerator nameGenerator)
    {
        _nameGenerator = nameGenerator;
    }

    public string ApplyNamingScope(WorkflowItem workflowItem, string desiredName)
    {
        var comparisonSet = Array.Empty<string>() as IEnumerable<string>;
        if (workflowItem.NamingScope == NamingScope.Local)
        {
            // Local scope compares with siblings under the item's Parent, and with no parent the
            // set is empty. Global scope compares only with the workflow's root Items, not nested
            // ones.
            comparisonSet = (workflowItem.Parent?.Items.Except(new[] {workflowItem}) ??
                             Array.Empty<WorkflowItem>()).Select(s => s.Name);
            // In both scopes a blank name becomes the runtime type's simple name, for example
            // Note.
            if (string.IsNullOrWhiteSpace(desiredName))
                desiredName = workflowItem.GetType().Name;
        }
        else if (workflowItem.NamingScope == NamingScope.Global)
        {
            comparisonSet = workflowItem.Workflow.Items.Except(new[] {workflowItem}).Select(i => i.Name);
            if (string.IsNullOrWhiteSpace(desiredName))
                desiredName = workflowItem.GetType().Name;
        }

        // For any other scope the set stays empty and a blank name is passed on unchanged.
        return _nameGenerator.GenerateUniqueName(desiredName, comparisonSet, null, "{0}{1}");
    }
}
