namespace solroFen.Studio.Web.Entities.Interfaces;

/// <summary>
/// A cockpit item that triggers an action when clicked (tile or chart button).
/// </summary>
public interface ICockpitActivator
{
    string Name { get; }

    CockpitAction Action { get; }
}
