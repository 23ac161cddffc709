/*
 * Attribute description of a remote class, naming its referenced class and back-reference by
 * string and deriving its icon from the attribute type.
 */
using System.Diagnostics.CodeAnalysis;
using solroFen.Studio.Core.Contract.Attributes;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Classes;
using solroFen.Studio.Core.Contract.Extensions;

namespace solroFen.Studio.Core.Entities.Classes;

public class RemoteAttribute(RemoteClass owningClass) : RemoteObject
{
    private string? _referenceClassName;
    private string? _backReferenceName;
    private RemoteAttributeType _attributeType;

    public RemoteClass OwningClass { get; } = owningClass;
    public string? ReferenceClassName { get => _referenceClassName; set => SetProperty(ref _referenceClassName, value); }
    public string? BackReferenceName { get => _backReferenceName; set => SetProperty(ref _backReferenceName, value); }
    public RemoteAttributeType AttributeType
    {
        get => _attributeType;
        set
        {
            // Icon depends on AttributeType, so its change notice is raised whenever the type
            // changes.
            if (SetProperty(ref _attributeType, value))
            {
                RaisePropertyChanged(nameof(Icon));
            }
        }
    }

    /// <summary>
    /// The icon comes from a HasIconAttribute on the enum value, else the default attribute icon.
    /// </summary>
    public override string Icon => AttributeType.GetAttributeOfType<HasIconAttribute>()?.Icon ?? "AttributeIcon";
}
