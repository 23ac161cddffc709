namespace solroFen.Studio.Core.Contract.Extensions;

public static class StringExtensions
{
    public static bool ContainsWhitespace(this string value) => value.Any(char.IsWhiteSpace);

    public static string RemoveWhitespaces(this string value) => new(value.Where(c => !char.IsWhiteSpace(c)).ToArray());

    /// <summary>
    /// Turns the first letter into a capital, e.g. "edit" into "Edit"; the rest stays as it is.
    /// </summary>
    public static string Capitalize(this string value) => value.Length == 0 ? value : char.ToUpper(value[0]) + value[1..];
}
