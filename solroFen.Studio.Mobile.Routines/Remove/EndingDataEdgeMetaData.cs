using solroFen.Studio.Mobile.Entities;

namespace solroFen.Studio.Mobile.Routines.Remove;

/// <summary>
/// Encapsulates the metadata related to an ending data edge, including the edge itself and its associated input.
/// </summary>
public class EndingDataEdgeMetaData
{
    /// <summary>
    /// Gets or sets the data edge associated with this instance.
    /// </summary>
    public required DataEdge Edge { get; set; }

    /// <summary>
    /// Gets or sets the input associated with this instance.
    /// </summary>
    public required Input Input { get; set; }
}
