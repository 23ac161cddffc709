namespace solroFen.Studio.Mobile.FileStorage.Data;

/// <summary>
/// The check box of a list template; the parsers write into it, so the list data always holds one.
/// </summary>
public class TemplateCheckBoxData
{
    public string[]? Attribute { get; set; }
    public bool IsReadOnly { get; set; }
    public bool ShowSelectAll { get; set; }
}
