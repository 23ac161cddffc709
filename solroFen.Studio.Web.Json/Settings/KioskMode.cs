/*
 * The kiosk mode setting. HideToolbar is false unless the JSON sets it.
 */
namespace solroFen.Studio.Web.Json.Settings;

public class KioskMode
{
    public bool HideToolbar { get; set; }
}
