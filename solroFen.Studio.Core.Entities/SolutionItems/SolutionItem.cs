namespace solroFen.Studio.Core.Entities.SolutionItems;

/// <summary>
/// Anything shown in the solution explorer: the solution, its projects and their items.
/// </summary>
public abstract class SolutionItem : ExtensibleEntity
{
}
