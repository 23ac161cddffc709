/*
 * Holds one part of a format-text preview: either fixed text with no string view model, such as a
 * quote, or a string part.
 */
namespace solroFen.Studio.Mobile.WorkflowEditor.FormatText
{
    public class PreviewString
    {
        public PreviewString(FormatStringViewModel formatString, string text)
        {
            FormatString = formatString;
            Text = text;
        }

        public FormatStringViewModel FormatString { get; }

        public string Text { get; }

        public override string ToString()
        {
            // For example, a static "Hi" gives "Hi", a non-static part with Text "Name" gives
            // "{Name}", and fixed null text gives "".
            return FormatString != null ? FormatString.IsStatic ? $"{FormatString}" : $"{{{Text}}}" : (Text ?? string.Empty);
        }
    }
}
