namespace solroFen.Studio.Mobile.Json;

public class TemplateColorAccentCase
{
    /// <summary>
    /// An int, float, bool or string, following the compared attribute's type.
    /// </summary>
    public object? Value { get; set; }
    public string Color { get; set; } = string.Empty;
}
