using solroFen.Studio.Core.Contract.Attributes;
using solroFen.Studio.Core.Entities.External;

namespace solroFen.Studio.Mobile.Entities;

/// <summary>
/// Control that shows a field. Stored as an int. Each control names its icon and the attribute
/// types it can show; a field whose attribute type a control does not support falls back to
/// Default, which shows the attribute's own icon. Undefined is the name FieldManager uses for it.
/// </summary>
public enum ControlType
{
    Default,

    [HasIcon(Icons.TextArea)]
    [SupportedAttributeTypes(new[] { ExternalAttributeType.String })]
    PlainText,

    [HasIcon(Icons.Url)]
    [SupportedAttributeTypes(new[] { ExternalAttributeType.String })]
    Link,

    [HasIcon(Icons.Email)]
    [SupportedAttributeTypes(new[] { ExternalAttributeType.String })]
    Email,

    [HasIcon(Icons.Phone)]
    [SupportedAttributeTypes(new[] { ExternalAttributeType.String })]
    Phone,

    [HasIcon(Icons.Calendar)]
    [SupportedAttributeTypes(new[] { ExternalAttributeType.Date, ExternalAttributeType.DateTime })]
    DateTime,

    [HasIcon(Icons.Time)]
    [SupportedAttributeTypes(new[] { ExternalAttributeType.Time, ExternalAttributeType.DateTime })]
    Time,

    [HasIcon(Icons.Microphone)]
    [SupportedAttributeTypes(new[] { ExternalAttributeType.File, ExternalAttributeType.Blob })]
    Audio,

    [HasIcon(Icons.Signature)]
    [SupportedAttributeTypes(new[] { ExternalAttributeType.File, ExternalAttributeType.Blob })]
    Signature,

    [HasIcon(Icons.Rating)]
    [SupportedAttributeTypes(new[] { ExternalAttributeType.Integer, ExternalAttributeType.Float })]
    Rating,

    Undefined = Default,
}
