using solroFen.Studio.Core.Entities.Domain;

namespace solroFen.Studio.Web.Entities.Interfaces;

/// <summary>
/// Presets an attribute of the entity a route or action leads to (route setter or default value).
/// </summary>
public interface ISetter
{
    DomainAttribute Attribute { get; }
}
