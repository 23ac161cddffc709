/*
 * Wraps a color string, initially "#000000", which ToString returns unchanged.
 */
namespace solroFen.Studio.Core.Entities
{
    public class Color
    {
        public string Value = "#000000";

        public override string ToString()
        {
            return Value;
        }
    }
}
