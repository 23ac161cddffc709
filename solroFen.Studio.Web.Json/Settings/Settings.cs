namespace solroFen.Studio.Web.Json.Settings;

/// <summary>
/// Root of settings.json. Null members are settings the project leaves at the client's default.
/// </summary>
public class Settings
{
    public bool? AutoLogin { get; set; }
    public string? AutoLoginUser { get; set; }
    public string? AutoLoginPassword { get; set; }
    public NavbarLogo? NavbarLogo { get; set; }
    public bool? Poller { get; set; }
    /// <summary>
    /// Milliseconds.
    /// </summary>
    public int? PollerInterval { get; set; }
    public KioskMode? KioskMode { get; set; }
    public bool? InitialCollapsedSidebar { get; set; }
    public string? AllowedUploadFileFormats { get; set; }
    public SmartImage? LoginBackgroundImage { get; set; }
    public SmartImage? LoginNavbarImage { get; set; }
    /// <summary>
    /// A number written as a string.
    /// </summary>
    public string? UploadMaxFileSize { get; set; }
    public Login? Login { get; set; }
    /// <summary>
    /// "dialog" or "toast".
    /// </summary>
    public string? UserMessagesType { get; set; }
    /// <summary>
    /// Milliseconds; null unless messages are toasts.
    /// </summary>
    public int? ToastTimeout { get; set; }
    public string? UserRole { get; set; }
    public bool? UserRoleAlternative { get; set; }
    public string? DefaultUserRoleCallFunction { get; set; }
    /// <summary>
    /// "workflow:view[:tab]".
    /// </summary>
    public string? DefaultRouteAfterLogin { get; set; }
    /// <summary>
    /// A cockpit name.
    /// </summary>
    public string? DefaultDashboardAfterLogin { get; set; }
}
