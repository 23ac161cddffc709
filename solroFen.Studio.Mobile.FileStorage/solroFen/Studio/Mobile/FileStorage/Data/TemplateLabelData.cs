namespace solroFen.Studio.Mobile.FileStorage.Data;

/// <summary>
/// One of the four labels of a list template.
/// </summary>
public class TemplateLabelData
{
    public string? Value { get; set; }
    public bool IsBold { get; set; }
    public bool IsHighlighted { get; set; }
}
