/*
 * Contract class that also lists the names of its base classes.
 */
namespace solroFen.Studio.Mobile.Json;

public class BaseClass : ContractClass
{
    public List<string> BaseClasses { get; set; } = new ();
}
