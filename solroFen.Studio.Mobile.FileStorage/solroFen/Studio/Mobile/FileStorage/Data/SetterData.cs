using solroFen.Studio.Core.FileStorage.DataClasses;

namespace solroFen.Studio.Mobile.FileStorage.Data;

/// <summary>
/// A setter: the attribute as "Class:Attribute" and the inline value.
/// </summary>
public class SetterData : EntityData
{
    public string? Attribute { get; set; }
    public string? InlineValue { get; set; }
}
