/*
 * Creates and deletes AND workflow items, and resizes their input list. The public
 * SetNumberOfInputs clamps the requested count, then works out which new Input objects to add or
 * which trailing inputs to drop, together with their incoming data edges. It passes these to a
 * private overload that applies the change. That overload registers an undo unit that calls it
 * again with the old count and the add and remove sets swapped, so the same Input objects and
 * edges are reconnected or detached.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Workflow;
using solroFen.Studio.Core.Entities.Undo;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Contract;
using solroFen.Studio.Mobile.Contract.Managers;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.Routines.Properties;

namespace solroFen.Studio.Mobile.Routines.Managers;

public class AndManager : IAndManager
{
    private readonly IWorkflowItemCreator _creator;
    private readonly IMobileWorkflowItemRemover _remover;
    private readonly IWorkflowLogger _logger;
    
    public AndManager(IWorkflowItemCreator creator, IMobileWorkflowItemRemover remover, IWorkflowLogger logger)
    {
        _creator = creator;
        _remover = remover;
        _logger = logger;
    }
    
    public And CreateAnd(Studio.Core.Entities.Workflow.Workflow workflow, Point position)
    {
        return _creator.CreateRootItem<And>(workflow, position, nameof(And));
    }

    public void SetNumberOfInputs(And and, int numberOfInputs)
    {
        // The count is held between 2 and 5: a request for 1 becomes 2 and one for 7 becomes 5. A
        // clamped value equal to the current count returns with no change or undo entry.
        if (numberOfInputs < 2) { numberOfInputs = 2; }
        if (numberOfInputs > 5) { numberOfInputs = 5; }
        
        if (numberOfInputs == and.NumberOfInputs) { return; }
        var currentNumberOfInputs = and.NumberOfInputs;
        
        Dictionary<Input, IEnumerable<DataEdge>> inputsAndEdges = new();

        if (currentNumberOfInputs < numberOfInputs)
        {
            for (var i = 0; i < numberOfInputs - currentNumberOfInputs; i++)
            {
                // New inputs carry no edges yet; they are only built here and joined to the item
                // later in AddInputs.
                Input input = new Input(and, $"in{and.Inputs.Count+1}", Entities.Properties.Translations.AndInputDescription);
                inputsAndEdges.Add(input, Array.Empty<DataEdge>());
            }
            SetNumberOfInputs(and, numberOfInputs, inputsAndEdges, new Dictionary<Input, IEnumerable<DataEdge>>());
        }
        else if (currentNumberOfInputs > numberOfInputs)
        {
            (currentNumberOfInputs > numberOfInputs ? and.Inputs.Skip(numberOfInputs).ToList() : new List<Input>())
                .ForEach(i =>
                {
                    var inputEdges = new List<DataEdge>();
                    // Each dropped input's incoming edges are copied into a separate list before
                    // any edge is detached, so the set kept for undo is fixed.
                    inputEdges.AddRange(i.IncomingDataEdges);
                    inputsAndEdges.Add(i, inputEdges);
                });
            
            SetNumberOfInputs(and, numberOfInputs, new Dictionary<Input, IEnumerable<DataEdge>>(), inputsAndEdges);
        }
    }

    private void SetNumberOfInputs(And and, int numberOfInputs, 
        Dictionary<Input, IEnumerable<DataEdge>> inputsToAdd, Dictionary<Input, IEnumerable<DataEdge>> inputsToRemove)
    {
        var currentValue = and.NumberOfInputs;
        and.NumberOfInputs = numberOfInputs;
        
        if (inputsToAdd.Count > 0)
        {
            AddInputs(and, inputsToAdd); 
            // Undo of an add removes the same inputs again and restores the earlier count.
            and.Workflow.UndoManager.Add(new UndoUnit(Translations.SetNumberOfInputs, 
                () => SetNumberOfInputs(and, currentValue, new Dictionary<Input, IEnumerable<DataEdge>>(), inputsToAdd)));
        }
        else if (inputsToRemove.Count > 0)
        {
            RemoveInputs(and, inputsToRemove);
            // Undo of a removal re-adds the same inputs and reattaches their saved edges by
            // setting each edge's end port back to its input.
            and.Workflow.UndoManager.Add(new UndoUnit(Translations.SetNumberOfInputs, 
                () => SetNumberOfInputs(and, currentValue, inputsToRemove, new Dictionary<Input, IEnumerable<DataEdge>>())));
        } 
        
        _logger.Log(and, $"Set number of inputs to {numberOfInputs} for and action '{and}'.");
    }

    private void AddInputs(And and, Dictionary<Input, IEnumerable<DataEdge>> inputs)
    {
        foreach (var (input, inputEdges) in inputs)
        {
            // Inputs are appended to the end of the list, after the ones that were kept.
            and.Inputs.Add(input);
            foreach (var dataEdge in inputEdges)
            {
                dataEdge.EndPort = input;   
            }
        }
    }

    private void RemoveInputs(And and, Dictionary<Input, IEnumerable<DataEdge>> inputs)
    {
        foreach (var (input, inputEdges) in inputs)
        {
            foreach (var dataEdge in inputEdges)
            {
                // Edges are detached by clearing their end port before the input leaves the list.
                dataEdge.EndPort = null;   
            }
            and.Inputs.Remove(input);
        }
    }
    
    public void DeleteAnd(And and)
    {
        _remover.Remove(@and);
    }    
}
