namespace solroFen.Studio.Web.Entities;

/// <summary>
/// Base for the items of a cockpit's widget list (tile groups and charts).
/// </summary>
public abstract class Widget : CockpitItem
{
    /// <summary>
    /// New widgets take 3 columns of the dashboard grid.
    /// </summary>
    private int _width = 3;

    protected Widget(Cockpit cockpit) : base(cockpit)
    {
    }

    public int Width
    {
        get => _width;
        set => SetPersistentProperty(ref _width, value);
    }
}
