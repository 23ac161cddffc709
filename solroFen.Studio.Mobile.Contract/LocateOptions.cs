/*
 * Holds optional settings for workflow item lookups: an entity cache and a predicate that filters
 * items.
 */
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Mobile.Entities;

namespace solroFen.Studio.Mobile.Contract;

public class LocateOptions
{
    public EntityCache? Cache { get; set; }
    
    public Predicate<MobileWorkflowItem>? Filter { get; set; }
}
