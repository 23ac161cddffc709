/*
 * A chart's main color plus an integer Amount, which defaults to zero.
 */
namespace solroFen.Studio.Web.Json;

public class ColorSettings
{
    public string? MainColor { get; set; }
    public int Amount { get; set; }
}
