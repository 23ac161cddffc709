using solroFen.Studio.Core.FileStorage.DataClasses;

namespace solroFen.Studio.Mobile.FileStorage.Data;

/// <summary>
/// An attribute extension: the domain attribute by name and the route taken when it changes.
/// </summary>
public class MobileAttributeData : EntityData
{
    public string? Name { get; set; }
    public string? DomainAttribute { get; set; }
    public EndpointData? ChangedRoute { get; set; }
    public bool IsReadonly { get; set; }
    public bool ExcludeFromProject { get; set; }
}
