namespace solroFen.Studio.Web.Entities;

/// <summary>
/// Site-wide options of a web project; each starts with the web client's default.
/// </summary>
public class WebSettings
{
    public bool AutoLogin { get; set; }

    public string AutoLoginUser { get; set; } = string.Empty;

    /// <summary>
    /// Plain text here; the project file keeps it protected.
    /// </summary>
    public string AutoLoginPassword { get; set; } = string.Empty;

    public NavbarLogo NavbarLogo { get; set; } = new();

    public bool EnablePolling { get; set; }

    /// <summary>
    /// In minutes.
    /// </summary>
    public int PollingInterval { get; set; } = 5;

    public string UserRole { get; set; } = string.Empty;

    /// <summary>
    /// True when the user role is detected at login (by the class formula, if any) instead of
    /// being the fixed UserRole.
    /// </summary>
    public bool IsUserRoleDynamic { get; set; }

    public string UserRoleClassFormula { get; set; } = string.Empty;

    public bool HideToolbar { get; set; }

    public bool IsSidebarInitiallyCollapsed { get; set; }

    /// <summary>
    /// Dot-prefixed extensions separated by comma and space.
    /// </summary>
    public string UploadFileFormats { get; set; } = ".jpg, .png, .pdf, .txt";

    /// <summary>
    /// In megabytes.
    /// </summary>
    public int UploadMaxFileSize { get; set; } = 5;

    public WebImage LoginBackgroundImage { get; set; } = new();

    public WebImage LoginNavbarImage { get; set; } = new();

    /// <summary>
    /// Raw HTML shown on the login page.
    /// </summary>
    public string Imprint { get; set; } =
        "© Example Company GmbH | <span class=\"d-none d-lg-inline-block\">\nSample Street 1 | 00000 Sampletown |</span> www.company.example |\n<a href=\"https://www.company.example/impressum\" target=\"_blank\" rel=\"noopener\">Impressum</a>";

    public NotificationType NotificationType { get; set; }

    /// <summary>
    /// In seconds.
    /// </summary>
    public int ToastTimeout { get; set; } = 10;

    /// <summary>
    /// Where the web client goes after login; null for its default.
    /// </summary>
    public Endpoint StartRoute { get; set; }
}
