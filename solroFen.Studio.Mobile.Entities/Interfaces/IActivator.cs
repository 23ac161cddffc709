namespace solroFen.Studio.Mobile.Entities;

/// <summary>
/// A workflow item that can be started on its own: the start route and the routes of the project
/// address it by its name, and the export lists it among the activators.
/// </summary>
public interface IActivator
{
    string Name { get; }
}
