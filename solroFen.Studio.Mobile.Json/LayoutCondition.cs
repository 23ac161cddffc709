/*
 * Query condition with an optional maximum width, null when absent.
 */
namespace solroFen.Studio.Mobile.Json;

public class LayoutCondition
{
    public int? MaxWidth { get; set; }
}
