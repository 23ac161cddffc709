/*
 * The scheduler view type. It declares nothing beyond View.
 */
namespace solroFen.Studio.Web.Json;

public class SchedulerView : View
{
}
