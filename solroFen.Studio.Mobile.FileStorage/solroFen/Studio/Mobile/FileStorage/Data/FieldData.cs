using solroFen.Studio.Core.FileStorage.DataClasses;
using System.ComponentModel;

namespace solroFen.Studio.Mobile.FileStorage.Data;

/// <summary>
/// A field of a form section; Attribute is the attribute path ("Class:Attribute", then names).
/// IsReadonly and RaiseChangedEvent are only read from older files.
/// </summary>
public class FieldData : WorkflowItemData
{
    public string[]? Attribute { get; set; }
    /// <summary>
    /// The attribute and the initializer both say 4, the width of a new field, so that width is not
    /// written and a missing one loads as 4.
    /// </summary>
    [DefaultValue(4)]
    public int Width { get; set; } = 4;
    public int ControlType { get; set; }
    public int UserInteraction { get; set; }
    public bool IsReadonly { get; set; }
    public bool RaiseChangedEvent { get; set; }
    public bool HasCustomAction { get; set; }
    public ChangedEventData? ChangedEvent { get; set; }
    public DynamicEventData? DynamicEvent { get; set; }
}
