using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Attributes;

namespace solroFen.Studio.Web.Entities;

/// <summary>
/// The control a form field is shown with. Stored as a number. Default leaves the choice to the
/// attribute's type; the others name their icon.
/// </summary>
public enum ControlType
{
    Default = 0,

    [HasIcon(Icons.StringAttribute)]
    Readonly = 1,

    [HasIcon(Icons.TextArea)]
    TextArea = 2,

    [HasIcon(Icons.SvgFile)]
    Svg = 3,

    [HasIcon(Icons.Mermaid)]
    Mermaid = 4,

    [HasIcon(Icons.HtmlAttribute)]
    Html = 5,

    // Other names of the same controls.
    Text = Readonly,
    TextBox = Readonly,
    Dropdown = Default,
    SVG = Svg,
    HTML = Html
}
