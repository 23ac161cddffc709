using solroFen.Studio.Core.Entities.Domain;

namespace solroFen.Studio.Web.Routines
{
    public class ColorAttributeConverter
    {
        /// <summary>
        /// Converts an existing color attribute reference into an equivalent one on another object
        /// </summary>
        /// <param name="attribute">The object who is supposed to hold the color reference</param>
        /// <param name="colorAttribute">The existing color attribute whose reference should be converted</param>
        public string? ConvertColorAttribute(ComplexAttribute attribute, ComplexAttribute colorAttribute)
        {
            // A missing argument yields null rather than an exception.
            if (attribute == null || colorAttribute == null)
            {
                return null;
            }

            var colorReference = colorAttribute.ToString();

            // Highest level attributes can directly use the color references
            if (attribute.Attributes.Length <= 1)
            {
                return colorReference;
            }

            // Lower level attributes need to point through the path
            // from their origin object all the way to the color
            var attributePath = attribute.ToString();
            // Replaces the last path segment with the color reference, e.g. "Order.Customer" with
            // color "Color" gives "Order.Color".
            return attributePath[..attributePath.LastIndexOf('.')] + "." + colorReference;
        }
    }
}
