
/*
 * Pairs an icon value with one of four font styles, and prints as the value alone.
 */
namespace solroFen.Studio.Core.Entities
{
    public class Icon
    {
        public FontAwesomeIcon Value { get; set; }
        public FontAwesomeIconFont Font { get; set; }

        public override string ToString()
        {
            // Font is left out, so icons differing only in style print identically.
            return Value.ToString();
        }
    }
    public enum FontAwesomeIconFont
    {
        Regular,
        Solid,
        Light,
        Thin
    }
}
