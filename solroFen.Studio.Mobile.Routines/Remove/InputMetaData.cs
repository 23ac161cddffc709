using solroFen.Studio.Mobile.Entities;

namespace solroFen.Studio.Mobile.Routines.Remove;

/// <summary>
/// Encapsulates the metadata related to an input, including the input itself and its index.
/// </summary>
public class InputMetaData
{
    /// <summary>
    /// Gets or sets the input associated with this instance.
    /// </summary>
    public required Input Input { get; set; }

    /// <summary>
    /// Gets or sets the index associated with this instance.
    /// </summary>
    public required int Index { get; set; }
}
