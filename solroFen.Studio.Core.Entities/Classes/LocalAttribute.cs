/*
 * Local attribute inside a class that can be bound to a remote attribute, from which it takes its
 * name, print name, type and icon; it also records an optional referenced class and back-reference
 * attribute.
 */
namespace solroFen.Studio.Core.Entities.Classes;

public class LocalAttribute(LocalClass owningClass) : LocalObject, IAttribute
{
    private RemoteAttribute? _remoteAttribute;
    private LocalClass? _referenceClass;
    private LocalAttribute? _backReference;

    public RemoteAttribute? RemoteAttribute
    {
        get => _remoteAttribute;
        set
        {
            // Only an actual change copies the remote name over Name and raises notices for the
            // derived properties, so RemoteAttributePrintName, RemoteAttributeType and Icon
            // refresh.
            if (SetProperty(ref _remoteAttribute, value))
            {
                OnRemoteAttributeChanged();
            }
        }
    }

    private void OnRemoteAttributeChanged()
    {
        // Clearing the binding keeps the last name.
        if (RemoteAttribute is not null)
        {
            Name = RemoteAttribute.Name;
        }
        RaisePropertyChanged(nameof(RemoteAttributePrintName));
        RaisePropertyChanged(nameof(RemoteAttributeType));
        RaisePropertyChanged(nameof(Icon));
    }

    public string? RemoteAttributePrintName => RemoteAttribute?.PrintName;

    public RemoteAttributeType RemoteAttributeType => RemoteAttribute?.AttributeType ?? RemoteAttributeType.Other;

    public override string Icon => RemoteAttribute?.Icon ?? "AttributeIcon";

    public LocalClass OwningClass { get; } = owningClass;

    public LocalClass? ReferenceClass
    {
        get => _referenceClass;
        set => SetPersistentProperty(ref _referenceClass, value);
    }

    public LocalAttribute? BackReference
    {
        get => _backReference;
        set => SetPersistentProperty(ref _backReference, value);
    }
}
