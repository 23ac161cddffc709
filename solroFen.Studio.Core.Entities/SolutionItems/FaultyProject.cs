/*
 * Project that carries a FaultState, defaulting to NotSupported, and its own icon. Clone builds a
 * new faulty project from the same id, name, solution and fault state.
 */
namespace solroFen.Studio.Core.Entities.SolutionItems;

public class FaultyProject : Project
{
    private FaultState _faultState;

    public FaultyProject(string? id, string name, Solution solution, FaultState faultState = FaultState.NotSupported) : base(id, name, solution)
    {
        FaultState = faultState;
    }

    public override string Icon => "FaultyProjectIcon";

    public FaultState FaultState
    {
        get => _faultState;
        set => SetProperty(ref _faultState, value);
    }

    public override object Clone()
    {
        return new FaultyProject(Id, Name, Solution, FaultState);
    }
}
