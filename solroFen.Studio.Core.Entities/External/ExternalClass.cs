using System.Collections.ObjectModel;

namespace solroFen.Studio.Core.Entities.External;

/// <summary>
/// A class of the external data source, with its base classes and attributes.
/// </summary>
public class ExternalClass : ExternalObject
{
    private bool _isInstantiable;

    public List<ExternalClass> BaseClasses { get; } = [];

    public override string Icon => "ClassIcon";

    public ObservableCollection<ExternalAttribute> Attributes { get; } = [];

    public bool IsInstantiable
    {
        get => _isInstantiable;
        set => SetProperty(ref _isInstantiable, value);
    }
}
