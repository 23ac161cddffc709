namespace solroFen.Studio.Core.Entities.External;

/// <summary>
/// Common base of what the external data source (the information service) describes.
/// </summary>
public abstract class ExternalObject : Entity
{
    private string _printName = string.Empty;

    public string PrintName
    {
        get => _printName;
        set => SetProperty(ref _printName, value);
    }

    /// <summary>
    /// Shows "Name (PrintName)".
    /// </summary>
    public override string ToString() => $"{Name} ({PrintName})";
}
