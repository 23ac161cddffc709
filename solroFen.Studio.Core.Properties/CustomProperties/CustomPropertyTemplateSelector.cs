/*
 * Gives each custom property row a template chosen by its Type, tested in this order: string,
 * bool, int, double, then object[] or object. Each branch returns a template that is set from
 * outside through the template properties. An item that is not a CustomPropertyViewModel, or whose
 * Type is none of these, goes to the base selector.
 */
using System.Windows;
using System.Windows.Controls;

namespace solroFen.Studio.Core.Properties.CustomProperties
{
    /// <summary>
    /// Chooses a row template by the property's exact Type; derived types do not match.
    /// </summary>
    internal class CustomPropertyTemplateSelector : DataTemplateSelector
    {
        public DataTemplate StringTemplate { get; set; }
        public DataTemplate BoolTemplate { get; set; }
        public DataTemplate IntegerTemplate { get; set; }
        public DataTemplate DoubleTemplate { get; set; }
        /// <summary>
        /// Shared by object[] and object properties; those are the only two types that can reach
        /// it.
        /// </summary>
        public DataTemplate ArrayAndObjectTemplate { get; set; }


        /// <summary>
        /// A property whose Type is long, or int?, matches no branch and goes to the base selector.
        /// </summary>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // If the matching template is not set, no other branch is tried and the base selector
            // decides.
            if (item is CustomPropertyViewModel stringProperty && stringProperty.Type == typeof(string))
            {
                if (StringTemplate != null)
                    return StringTemplate;
            }
            else if (item is CustomPropertyViewModel boolProperty && boolProperty.Type == typeof(bool))
            {
                if (BoolTemplate != null)
                    return BoolTemplate;
            }
            else if (item is CustomPropertyViewModel integerProperty && integerProperty.Type == typeof(int))
            {
                if (IntegerTemplate != null)
                    return IntegerTemplate;
            }
            else if (item is CustomPropertyViewModel doubleProperty && doubleProperty.Type == typeof(double))
            {
                if (DoubleTemplate != null)
                    return DoubleTemplate;
            }
            else if (item is CustomPropertyViewModel arrayOrObjectProperty && (arrayOrObjectProperty.Type == typeof(object[]) || arrayOrObjectProperty.Type == typeof(object)))
            {
                if (ArrayAndObjectTemplate != null)
                    return ArrayAndObjectTemplate;
            }

            // The base DataTemplateSelector returns null here.
            return base.SelectTemplate(item, container);
        }
    }
}
