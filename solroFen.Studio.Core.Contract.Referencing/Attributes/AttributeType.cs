namespace solroFen.Studio.Core.Contract.Referencing.Attributes;

/// <summary>
/// The kinds of attributes a picker lets the user choose; combine them with |. The first six are
/// the kinds <see cref="AttributeViewModel"/> tells apart by the external attribute type.
/// </summary>
[Flags]
public enum AttributeType
{
    Reference = 1,
    List = 2,
    Boolean = 4,
    File = 8,
    DisplayColor = 16,
    /// <summary>
    /// Every kind except references and reference lists.
    /// </summary>
    Other = 32,
    /// <summary>
    /// A flag no attribute kind carries, so All &amp; ~Read still admits every kind.
    /// </summary>
    Read = 64,
    All = Reference | List | Boolean | File | DisplayColor | Other,

    // The names below are other names the callers use for the kinds above.
    Navigation = Reference,
    ListChild = List,
    T_1_TO_MANY = List,
    T_M_TO_N = List,
    Color = DisplayColor,
    Icon = DisplayColor,
    String = Other,
    TypedString = Other,
    Enum = Other,
    DateTime = Other,
    Value = Other,
    Property = Other,
    State = Other,
    CalculatedProperty = Other,
    PropertyAttributes = Other,
    HandlerAttributes = Other,
    AuthorizationPolicies = Other,
    SimpleAttributes = Boolean | File | DisplayColor | Other,
    ComplexAttributes = All
}
