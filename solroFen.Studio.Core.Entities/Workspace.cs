/*
 * Holds the open documents and the active solution, raising change notifications for the solution.
 * Editors narrows the documents to editors. IsPreview and Version are plain properties, and
 * Version defaults to a translated no-version text.
 */
using solroFen.Studio.Core.Entities.Properties;
using solroFen.Studio.Core.Entities.SolutionItems;
using System.Collections.ObjectModel;
using solroFen.Studio.Core.Contract;

namespace solroFen.Studio.Core.Entities;

/// <summary>
/// Represents the user's current visual configuration within the IDE.
/// </summary>
public class Workspace : ObservableObject
{
    private Solution? _activeSolution;

    public ObservableCollection<Document> Documents { get; } = new();

    public Solution? ActiveSolution
    {
        get => _activeSolution;
        set => SetProperty(ref _activeSolution, value);
    }

    public IEnumerable<Editor> Editors => Documents.OfType<Editor>();
    public bool IsPreview { get; set; }
    public string Version { get; set; } = Translations.NoVersionDetected;
}
