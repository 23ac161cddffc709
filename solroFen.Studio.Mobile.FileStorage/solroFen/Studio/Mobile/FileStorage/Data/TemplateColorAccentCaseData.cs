namespace solroFen.Studio.Mobile.FileStorage.Data;

/// <summary>
/// A color accent of a list template: the value that selects it and the color (null when none is
/// set).
/// </summary>
public class TemplateColorAccentCaseData
{
    public string? Color { get; set; }
    public string? Value { get; set; }
}
