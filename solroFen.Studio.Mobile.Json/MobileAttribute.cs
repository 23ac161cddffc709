/*
 * Attribute settings with a changeable flag plus any extra JSON keys.
 */
namespace solroFen.Studio.Mobile.Json;

public class MobileAttribute : ExtensibleEntity
{
    public bool Changeable { get; set; }
}
