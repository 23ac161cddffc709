namespace solroFen.Studio.Mobile.Entities;

/// <summary>
/// Type of the data a port carries. Ports are rebuilt by the parsers and managers, but the inputs
/// of a route are stored as ints, so new members go at the end. The later names are the ones
/// older parsers and managers give the same port: each is an alias of the member it follows.
/// </summary>
public enum PortType
{
    Any,
    None,
    String,
    Boolean,
    Float,
    Entity,
    EntityList,
    Attribute,
    AttributeSelection,
    Array,
    LocalEntityArray,
    EntityLinkAttribute,
    Expression,
    Reference,
    Parameter,
    ArrayParameter,
    Schedule,
    ListPages,
    Menu,
    UserInterface,
    Object,

    /// <summary>
    /// The "attribute" input of a list (TypeList in ListParser, ComplexAttribute in the older
    /// ListViewParser) and the output of a tab that feeds it (ComplexAttribute in the parsers,
    /// Output in TabBarManager).
    /// </summary>
    TypeList = EntityLinkAttribute,
    ComplexAttribute = EntityLinkAttribute,
    Output = EntityLinkAttribute,

    /// <summary>
    /// The "constraint" input, "selectedEntity" output and reference "attribute" input of a list
    /// as the older ListViewParser names them.
    /// </summary>
    Constraint = Expression,
    Complex = Entity,
    References = Reference,

    /// <summary>
    /// The inputs OrManager adds to an Or (Boolean in Or and OrParser).
    /// </summary>
    Directives = Boolean,

    /// <summary>
    /// The input of a setter (untyped, that is Any, in SetterParser).
    /// </summary>
    InputData = Any,
}
