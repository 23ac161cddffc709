// Stand-in for Extended.Wpf.Toolkit (Xceed, not served here): only the members solroFen Studio uses.
namespace Xceed.Wpf.Toolkit;

/// <summary>
/// A whole-number field.
/// </summary>
public class IntegerUpDown : CommonNumericUpDown<int>
{
}
