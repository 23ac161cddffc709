using solroFen.Studio.Core.FileStorage.DataClasses;

namespace solroFen.Studio.Mobile.FileStorage.Data;

/// <summary>
/// The data edge as stored before version 2.5 (read by DataTransitionParser).
/// </summary>
public class DataTransitionData : EdgeData
{
    public string? StartPort { get; set; }
    public string? EndPort { get; set; }
}
