using solroFen.Studio.Core.FileStorage.DataClasses;

namespace solroFen.Studio.Mobile.FileStorage.Data;

/// <summary>
/// A control edge; Mode is the DisplayMode as int.
/// </summary>
public class ControlEdgeData : EdgeData
{
    public int Mode { get; set; }
}
