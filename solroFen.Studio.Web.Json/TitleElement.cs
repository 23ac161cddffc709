namespace solroFen.Studio.Web.Json;

public class TitleElement
{
    /// <summary>
    /// "static" for plain text, "attribute" for an attribute path in Text.
    /// </summary>
    public string? Type { get; set; }
    public string? Text { get; set; }
}
