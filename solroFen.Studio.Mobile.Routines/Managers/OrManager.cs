/*
 * Creates, resizes and deletes Or items in a workflow. Creation and deletion go straight to the
 * injected creator and remover, while resizing is handled here. The public SetNumberOfInputs
 * clamps the request and builds either the Input objects to add or the tail inputs to drop, each
 * with its incoming edges. It hands them to a private overload, which applies the change, logs the
 * new count and, when there is something to add or remove, records an undo unit that replays the
 * overload with the two dictionaries swapped.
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

public class OrManager : IOrManager
{
    private readonly IWorkflowItemCreator _creator;
    private readonly IMobileWorkflowItemRemover _remover;
    private readonly IWorkflowLogger _logger;

    public OrManager(IWorkflowItemCreator creator,
        IMobileWorkflowItemRemover remover,
        IWorkflowLogger logger)
    {
        _creator = creator;
        _remover = remover;
        _logger = logger;
    }

    public Or CreateOr(Workflow workflow, Point position)
    {
        return _creator.CreateRootItem<Or>(workflow, position, nameof(Or));
    }

    public void SetNumberOfInputs(Or or, int numberOfInputs)
    {
        // Requests are clamped to the range 2 to 5, so 0 becomes 2 and 7 becomes 5; if the clamped
        // count equals the current one, the call returns without an undo entry.
        if (numberOfInputs < 2)
        {
            numberOfInputs = 2;
        }

        if (numberOfInputs > 5)
        {
            numberOfInputs = 5;
        }

        if (numberOfInputs == or.NumberOfInputs)
        {
            return;
        }

        var numberOfInputsToCreate = or.NumberOfInputs;

        Dictionary<Input, IEnumerable<DataEdge>> inputsAndEdges = new Dictionary<Input, IEnumerable<DataEdge>>();

        if (numberOfInputsToCreate < numberOfInputs)
        {
            for (var i = 0;
                 i < numberOfInputs - numberOfInputsToCreate;
                 i++)
            {
                // New names continue from the current Inputs count: with two inputs and a target
                // of 4, this loop makes in3 and in4, each with no edges to restore.
                var input = new Input(or, $"in{or.Inputs.Count + i + 1}",
                    Mobile.Entities.Properties.Translations.AndInputDescription, PortType.Directives);

                inputsAndEdges.Add(input, Array.Empty<DataEdge>());
            }

            SetNumberOfInputs(or,
                numberOfInputs,
                inputsAndEdges,
                new Dictionary<Input, IEnumerable<DataEdge>>());
        }
        else if (numberOfInputsToCreate > numberOfInputs)
        {
            (numberOfInputsToCreate > numberOfInputs
                    ? or.Inputs
                        .Skip(numberOfInputs)
                        .ToList()
                    : new()).ForEach(i => inputsAndEdges.Add(i,
                    [.. i.IncomingDataEdges]));

            // Going from 5 to 3, for example, the dictionary above holds the fourth and fifth
            // inputs, with their incoming edges copied into new arrays so the undo step can
            // reconnect exactly those edges.
            SetNumberOfInputs(or,
                numberOfInputs,
                new(),
                inputsAndEdges);
        }
    }

    /// <summary>
    /// Called by the public method and by both undo units; it writes the new count first, keeping
    /// the old one for undo, and reuses the same Input objects so edges return to the original
    /// inputs rather than to copies.
    /// </summary>
    private void SetNumberOfInputs(Or or,
        int numberOfInputs,
        Dictionary<Input, IEnumerable<DataEdge>> inputsToAdd,
        Dictionary<Input, IEnumerable<DataEdge>> inputsToRemove)
    {
        var currentValue = or.NumberOfInputs;
        or.NumberOfInputs = numberOfInputs;

        if (inputsToAdd.Count > 0)
        {
            AddInputs(or, inputsToAdd);

            or.Workflow.UndoManager.Add(new UndoUnit(Translations.SetNumberOfInputs, () =>
            {
                this.SetNumberOfInputs(or, currentValue, new(), inputsToAdd);
            }));
        }
        else if (inputsToRemove.Count > 0)
        {
            RemoveInputs(or, inputsToRemove);

            or.Workflow.UndoManager.Add(new UndoUnit(Translations.SetNumberOfInputs, () =>
            {
                this.SetNumberOfInputs(or, currentValue, inputsToRemove, new());
            }));
        }

        _logger.Log(or, $"Set number of inputs to {numberOfInputs} for and action '{or}'.");
    }

    private void AddInputs(Or or,
        Dictionary<Input, IEnumerable<DataEdge>> inputs)
    {
        foreach ((var input, IEnumerable<DataEdge> edges) in inputs)
        {
            or.Inputs.Add(input);
            foreach (var edge in edges)
            {
                edge.EndPort = input;
            }
        }
    }

    private void RemoveInputs(Or or,
        Dictionary<Input, IEnumerable<DataEdge>> inputs)
    {
        foreach ((var input, IEnumerable<DataEdge> edges) in inputs)
        {
            foreach (var edge in edges)
            {
                edge.EndPort = null;
            }

            or.Inputs.Remove(input);
        }
    }

    public void DeleteOr(Or or)
    {
        _remover.Remove(or);
    }
}
