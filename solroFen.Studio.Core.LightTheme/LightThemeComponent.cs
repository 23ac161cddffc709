#nullable disable

using System.Diagnostics.CodeAnalysis;
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.ExtensionPoints;

namespace solroFen.Studio.Core.LightTheme;

/// <summary>
/// Studio managed Light Theme.
/// </summary>
[ExcludeFromCodeCoverage]
public class LightThemeComponent : IComponent, IThemeContributor
{
    /// <inheritdoc/>
    public string Name => typeof(LightThemeComponent).Namespace ?? string.Empty;

    /// <inheritdoc/>
    public void RegisterThemes(IThemeRegistry registry)
        => registry.RegisterTheme("Pit.Studio.Light", new LightTheme());

    /// <inheritdoc/>
    public void UnregisterThemes(IThemeRegistry registry)
        => registry.UnregisterTheme("Pit.Studio.Light");
}
