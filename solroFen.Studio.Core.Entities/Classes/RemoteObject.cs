namespace solroFen.Studio.Core.Entities.Classes;

/// <summary>
/// Entity information received via the DataHub.
/// </summary>
public abstract class RemoteObject : Entity
{
    /// <summary>
    /// Starts empty, never null.
    /// </summary>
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
