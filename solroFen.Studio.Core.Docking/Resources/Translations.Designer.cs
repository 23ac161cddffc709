using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace solroFen.Studio.Core.Docking.Resources;

/// <summary>
///   A strongly-typed resource class, for looking up localized strings, etc.
/// </summary>
[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
[DebuggerNonUserCode]
public class Translations
{
    private static ResourceManager resourceMan;

    private static CultureInfo resourceCulture;

    internal Translations()
    {
    }

    /// <summary>
    ///   Returns the cached ResourceManager instance used by this class.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public static ResourceManager ResourceManager
    {
        get
        {
            if (resourceMan == null) {
                ResourceManager resourceManager =
                    new ResourceManager("solroFen.Studio.Core.Docking.Resources.Translations", typeof(Translations).Assembly);
                resourceMan = resourceManager;
            }

            return resourceMan;
        }
    }

    /// <summary>
    ///   Overrides the current thread's CurrentUICulture property for all
    ///   resource lookups using this strongly typed resource class.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public static CultureInfo Culture
    {
        get => resourceCulture;
        set => resourceCulture = value;
    }

    /// <summary>
    ///   Looks up a localized string similar to Auto Hide.
    /// </summary>
    public static string MenuAutoHide => ResourceManager.GetString("MenuAutoHide", resourceCulture);

    /// <summary>
    ///   Looks up a localized string similar to Close.
    /// </summary>
    public static string MenuClose => ResourceManager.GetString("MenuClose", resourceCulture);

    /// <summary>
    ///   Looks up a localized string similar to Dock.
    /// </summary>
    public static string MenuDock => ResourceManager.GetString("MenuDock", resourceCulture);

    /// <summary>
    ///   Looks up a localized string similar to Dock As Document.
    /// </summary>
    public static string MenuDockAsDocument => ResourceManager.GetString("MenuDockAsDocument", resourceCulture);

    /// <summary>
    ///   Looks up a localized string similar to Float.
    /// </summary>
    public static string MenuFloat => ResourceManager.GetString("MenuFloat", resourceCulture);

    /// <summary>
    ///   Looks up a localized string similar to Float All.
    /// </summary>
    public static string MenuFloatAll => ResourceManager.GetString("MenuFloatAll", resourceCulture);

    /// <summary>
    ///   Looks up a localized string similar to Window().
    /// </summary>
    public static string MenuWindow => ResourceManager.GetString("MenuWindow", resourceCulture);
}
