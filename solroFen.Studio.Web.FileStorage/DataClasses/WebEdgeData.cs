/*
 * Workflow edge that adds an integer display mode, which defaults to 0.
 */
using solroFen.Studio.Core.FileStorage.DataClasses;

namespace solroFen.Studio.Web.FileStorage.DataClasses;

public class WebEdgeData : EdgeData
{
    // data
    public int DisplayMode { get; set; }
}
