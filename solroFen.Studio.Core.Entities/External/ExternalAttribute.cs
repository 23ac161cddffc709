/*
 * Describes one attribute of an external class: its owning class, the referenced class and back
 * reference (kept by name), its type, data semantic, nullability, temporariness, length and
 * precision. Every settable property goes through SetProperty, so bound views are notified of
 * changes. Only a changed AttributeType also reports Icon, because Icon is derived from the type.
 */
using solroFen.Studio.Core.Contract.Attributes;
using solroFen.Studio.Core.Contract.Extensions;

namespace solroFen.Studio.Core.Entities.External;

/// <summary>
/// An attribute of an external class; references are kept by name only.
/// </summary>
public class ExternalAttribute(ExternalClass owningClass) : ExternalObject
{
    private string? _referenceClassName;
    private string? _backReferenceName;
    private ExternalAttributeType _attributeType;
    private string? _dataSemantic;
    private bool _isNullable;
    private bool _isTemporary;
    /// <summary>
    /// Length and Precision stay 0 until they are set.
    /// </summary>
    private int _length;
    private int _precision;

    public ExternalClass OwningClass { get; } = owningClass;
    public string? ReferenceClassName { get => _referenceClassName; set => SetProperty(ref _referenceClassName, value); }
    public string? BackReferenceName { get => _backReferenceName; set => SetProperty(ref _backReferenceName, value); }
    public string? DataSemantic { get => _dataSemantic; set => SetProperty(ref _dataSemantic, value); }
    public bool IsNullable { get => _isNullable; set => SetProperty(ref _isNullable, value); }
    public bool IsTemporary { get => _isTemporary; set => SetProperty(ref _isTemporary, value); }
    public int Length { get => _length; set => SetProperty(ref _length, value); }
    public int Precision { get => _precision; set => SetProperty(ref _precision, value); }

    public ExternalAttributeType AttributeType
    {
        get => _attributeType;
        set
        {
            // Icon is re-announced only when SetProperty reports true, so views showing the icon
            // follow a new type.
            if (SetProperty(ref _attributeType, value))
            {
                RaisePropertyChanged(nameof(Icon));
            }
        }
    }

    /// <summary>
    /// Reads HasIconAttribute from the AttributeType value through GetAttributeOfType; when that
    /// yields null or no icon, "AttributeIcon" is used.
    /// </summary>
    public override string Icon => AttributeType.GetAttributeOfType<HasIconAttribute>()?.Icon ?? "AttributeIcon";
}
