/*
 * Title element holding text, a type, and attribute paths. Text and Type start empty, while
 * Attribute starts null.
 */
using Newtonsoft.Json;
using solroFen.Studio.Core.FileStorage.DataClasses;

namespace solroFen.Studio.Web.FileStorage.DataClasses;

public class TitleElementData : WorkflowItemData
{
    // data
    public string Text { get; set; } = string.Empty;

    public string[] Attribute { get; set; }

    public string Type { get; set; } = string.Empty;
}
