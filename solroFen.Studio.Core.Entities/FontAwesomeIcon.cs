/*
 * Entity holding a Font Awesome value and font; ToString shows only the value.
 */
using solroFen.Studio.Core.Contract;

namespace solroFen.Studio.Core.Entities;

public class FontAwesomeIcon : Entity
{
    public FontAwesomeValue Value { get; set; }
    public FontAwesomeFont Font { get; set; }

    public override string Icon => "ImageIcon";

    public override string ToString()
    {
        return Value.ToString();
    }
}
