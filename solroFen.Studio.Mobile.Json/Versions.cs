/*
 * Integer version numbers for contract, workflow and resources.
 */
namespace solroFen.Studio.Mobile.Json;

public class Versions
{
    public int Contract { get; set; }
    public int Workflow { get; set; }
    public int Resources { get; set; }
}
