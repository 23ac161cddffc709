using solroFen.Studio.Core.FileStorage.DataClasses;

namespace solroFen.Studio.Mobile.FileStorage.Data;

/// <summary>
/// A data edge; the ports are stored by name.
/// </summary>
public class DataEdgeData : EdgeData
{
    public string? StartPort { get; set; }
    public string? EndPort { get; set; }
}
