using System.Diagnostics.CodeAnalysis;

namespace solroFen.Studio.Core.Properties;

/// <summary>Repräsentiert eine Kategorie im Eigenschaftsfenster.</summary>
public class PropertyCategory
{
    /// <summary>Ruft die Priorität der Kategorie ab oder legt diese fest.</summary>
    public int Priority { get; set; }
    
    /// <summary>Ruft die Beschreibung der Kategorie ab oder legt diese fest.</summary>
    [NotNull]
    public required string Description { get; set; }
    
    /// <summary>Gibt die Beschreibung der Kategorie zurück.</summary>
    /// <returns>Die Beschreibung.</returns>
    public override string ToString() => Description;
}
