/*
 * View holding tabs as children, starting with an empty list.
 */
namespace solroFen.Studio.Mobile.Json;

public class TabBar : View
{
    public List<Tab> Children { get; set; } = new List<Tab>();
}
