/*
 * Label settings of a style; only the text is held.
 */
namespace solroFen.Studio.Mobile.Json;

public class LabelStyle
{
    public string? Text { get; set; }
}
