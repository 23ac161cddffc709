namespace solroFen.Studio.Mobile.Entities;

/// <summary>
/// Marks the workflow items that a route can point to.
/// </summary>
public interface IRouteTarget
{
}
