/*
 * Application-wide web settings covering login, logo, polling, user role, uploads, layout,
 * notifications, imprint and start route. Defaults come from private constants, which C# allows to
 * be declared below where they are used. Every nested object starts as a new instance except
 * StartRoute, which stays null until assigned.
 */
using Newtonsoft.Json;

namespace solroFen.Studio.Web.FileStorage.DataClasses;

public class WebSettingsData
{
    // data
    public bool AutoLogin { get; set; }

    /// <summary>
    /// Both strings start empty, and AutoLogin itself starts false.
    /// </summary>
    public string AutoLoginUser { get; set; } = string.Empty;

    public string AutoLoginPassword { get; set; } = string.Empty;

    public NavbarLogoData NavbarLogo { get; set; } = new();

    /// <summary>
    /// Starts at 5. Polling stays off because EnablePolling defaults to false.
    /// </summary>
    public int PollingInterval { get; set; } = _defaultPollingInterval;

    public bool EnablePolling { get; set; }

    public bool AutoDetectUserRole { get; set; }

    /// <summary>
    /// Both role strings start empty. AutoDetectUserRole is a separate flag and starts false.
    /// </summary>
    public string UserRole { get; set; } = string.Empty;

    public string UserRoleClassFormula { get; set; } = string.Empty;

    /// <summary>
    /// The size starts at 5. The formats are one comma-separated string of extensions, not a list,
    /// so split it before checking a file.
    /// </summary>
    public int UploadMaxFileSize { get; set; } = _defaultUploadMaxFileSize;

    public string UploadFileFormats { get; set; } = _defaultUploadFileFormats;

    public bool HideToolbar { get; set; }

    public bool InitiallyCollapsedSidebar { get; set; }

    /// <summary>
    /// The type defaults to 0 and the timeout to 10.
    /// </summary>
    public int NotificationType { get; set; }

    public int ToastTimeout { get; set; } = _defaultToastTimeout;

    /// <summary>
    /// The default is a string of HTML markup with span and anchor tags, not plain text.
    /// </summary>
    public string Imprint { get; set; } = _defaultImprint;

    public EndpointData StartRoute { get; set; }

    public SmartImageData LoginBackgroundImage { get; set; } = new();

    public SmartImageData LoginNavbarImage { get; set; } = new();
    
    // constants
    private const int _defaultPollingInterval = 5;
    
    private const int _defaultUploadMaxFileSize = 5;
    
    private const int _defaultToastTimeout = 10;

    private const string _defaultUploadFileFormats = ".jpg, .png, .pdf, .txt";

    private const string _defaultImprint =
        "© Example Company GmbH | <span class=\"d-none d-lg-inline-block\">\nSample Street 1 | 00000 Sampletown |</span> www.company.example |\n<a href=\"https://www.company.example/impressum\" target=\"_blank\" rel=\"noopener\">Impressum</a>";
}
