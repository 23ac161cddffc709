// Stand-in for Extended.Wpf.Toolkit (Xceed, not served here): only the members solroFen Studio uses.
namespace Xceed.Wpf.Toolkit;

/// <summary>
/// A decimal-number field.
/// </summary>
public class DecimalUpDown : CommonNumericUpDown<decimal>
{
}
