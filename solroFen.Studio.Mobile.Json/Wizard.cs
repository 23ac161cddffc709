/*
 * View that steps through pages, with a flag to show progress.
 */
namespace solroFen.Studio.Mobile.Json;

public class Wizard : View
{
    public List<Page> Children { get; set; } = new List<Page>();
    public bool ShowProgress { get; set; }
}
