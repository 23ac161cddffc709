using solroFen.Studio.Mobile.Entities;

namespace solroFen.Studio.Mobile.Routines.Remove;

/// <summary>
/// Encapsulates the metadata related to a beginning data edge, including the edge itself and its associated output.
/// </summary>
public class BeginningDataEdgeMetaData
{
    /// <summary>
    /// Gets or sets the data edge associated with this instance.
    /// </summary>
    public required DataEdge Edge { get; set; }

    /// <summary>
    /// Gets or sets the output associated with this instance.
    /// </summary>
    public required Output Output { get; set; }
}
