using solroFen.Studio.Core.Contract.ExtensionPoints;

namespace solroFen.Studio.Core.LightTheme;

/// <summary>
/// Light theme implementing the base Theme class.
/// </summary>
public class LightTheme : Theme
{
    /// <inheritdoc/>
    public override string Id => "Pit.Studio.Light";

    /// <inheritdoc/>
    public override string Name => Resources.Translations.Light;

    /// <inheritdoc/>
    public override Uri Uri => new Uri("/solroFen.Studio.Core.LightTheme;component/Colors.xaml", UriKind.Relative);
}
