using solroFen.Studio.Core.FileStorage.DataClasses;

namespace solroFen.Studio.Mobile.FileStorage.Data;

/// <summary>
/// The control edge as stored before version 2.5 (read by MobileTransitionParser).
/// </summary>
public class MobileTransitionData : EdgeData
{
    public int Mode { get; set; }
}
