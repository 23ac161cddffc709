/*
 * Root of a contract: classes and base classes, each keyed by string.
 */
namespace solroFen.Studio.Mobile.Json;

public class Contract
{
    public Dictionary<string, ContractClass> ContractClasses { get; set; } = new();
    public Dictionary<string, BaseClass> BaseClasses { get; set; } = new();
}
