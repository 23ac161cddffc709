/*
 * Maps JSON web settings onto a WebSettings object, replacing missing values with defaults and
 * converting time units. Images are resolved by matching file assets already in the project, and
 * the start route is built through RouteImporter. ImportSettings fills most fields in one
 * initializer, then applies the user-role rules and the toast timeout.
 */
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Import.WorkflowItems;
using solroFen.Studio.Web.Json;
using solroFen.Studio.Web.Json.Settings;
using NavbarLogo = solroFen.Studio.Web.Entities.NavbarLogo;

namespace solroFen.Studio.Web.Import;

internal class SettingsImporter
{
    private readonly RouteImporter _routeImporter;

    public SettingsImporter(Config config)
    {
        _routeImporter = new RouteImporter(config);
    }

    /// <summary>
    /// jsonSettings is dereferenced directly, so it must not be null.
    /// </summary>
    internal WebSettings ImportSettings(Json.Settings.Settings jsonSettings, WebProject project)
    {
        // PollerInterval is divided by 1000 and then by 60, so 120000 becomes 2, and null becomes
        // 0. A UserMessagesType of "dialog" gives Modal, while any other value, including null,
        // gives Toast. When Login is null, Imprint is set to empty.
        var settings = new WebSettings()
        {
            AutoLogin = jsonSettings.AutoLogin ?? false,
            AutoLoginUser = jsonSettings.AutoLoginUser ?? string.Empty,
            AutoLoginPassword = jsonSettings.AutoLoginPassword ?? string.Empty,
            NavbarLogo = ImportNavbarLogo(jsonSettings.NavbarLogo, project),
            EnablePolling = jsonSettings.Poller ?? false,
            PollingInterval = (jsonSettings.PollerInterval / 1000 / 60) ?? 0,
            HideToolbar = jsonSettings.KioskMode?.HideToolbar ?? false,
            IsSidebarInitiallyCollapsed = jsonSettings.InitialCollapsedSidebar ?? false,
            UploadFileFormats = jsonSettings.AllowedUploadFileFormats ?? string.Empty,
            LoginBackgroundImage = ImportSmartImage(jsonSettings.LoginBackgroundImage, project),
            LoginNavbarImage = ImportSmartImage(jsonSettings.LoginNavbarImage, project),
            UploadMaxFileSize = ImportMaxFileSize(jsonSettings.UploadMaxFileSize),
            Imprint = jsonSettings.Login != null ? jsonSettings.Login.Imprint : string.Empty,
            NotificationType = jsonSettings.UserMessagesType == "dialog" ? NotificationType.Modal : NotificationType.Toast,
            StartRoute = ImportStartRoute(jsonSettings),
        };

        ImportUserRole(jsonSettings, settings);

        // The timeout is divided by 1000, so 5000 becomes 5. When it is null, the WebSettings
        // default is kept.
        if (jsonSettings.ToastTimeout != null)
        {
            settings.ToastTimeout = jsonSettings.ToastTimeout.Value / 1000;
        }

        return settings;
    }

    /// <summary>
    /// DefaultUserRoleCallFunction takes priority and makes the role dynamic. Otherwise a non-empty
    /// UserRole is used as a fixed role. Otherwise UserRoleAlternative alone decides whether the
    /// role is dynamic.
    /// </summary>
    private static void ImportUserRole(Json.Settings.Settings jsonSettings, WebSettings settings)
    {
        if (string.IsNullOrEmpty(jsonSettings.DefaultUserRoleCallFunction))
        {
            if (string.IsNullOrEmpty(jsonSettings.UserRole))
            {
                // The "is true" pattern treats a null flag the same as false.
                if (jsonSettings.UserRoleAlternative is true)
                {
                    settings.IsUserRoleDynamic = true;
                }
                else
                {
                    settings.IsUserRoleDynamic = false;
                }
            }
            else
            {
                settings.UserRole = jsonSettings.UserRole ?? string.Empty;
                settings.IsUserRoleDynamic = false;
            }
        }
        else
        {
            settings.UserRoleClassFormula = jsonSettings.DefaultUserRoleCallFunction;
            settings.IsUserRoleDynamic = true;
        }
    }

    /// <summary>
    /// Returns 5 when the value is missing or not an integer, so "abc" gives 5 and "20" gives 20.
    /// Any parsed integer, including a negative one, is returned as it is.
    /// </summary>
    private static int ImportMaxFileSize(string? uploadMaxFileSize)
    {
        if (string.IsNullOrEmpty(uploadMaxFileSize))
        {
            return 5;
        }
        if (!int.TryParse(uploadMaxFileSize, out var size))
        {
            return 5;
        }

        return size;
    }

    /// <summary>
    /// A null logo yields an empty NavbarLogo rather than null.
    /// </summary>
    private NavbarLogo? ImportNavbarLogo(Json.Settings.NavbarLogo? logo, WebProject project)
    {
        if (logo is null)
        {
            return new NavbarLogo();
        }

        return new NavbarLogo
        {
            ImageFile = ImportImage(logo.Path, project),
            Width = logo.Width,
            Height = logo.Height,
        };
    }

    /// <summary>
    /// A null smartImage yields an empty WebImage rather than null.
    /// </summary>
    private WebImage ImportSmartImage(Json.Settings.SmartImage? smartImage, WebProject project)
    {
        if (smartImage is null)
        {
            return new WebImage();
        }

        return new WebImage
        {
            ImageFile = ImportImage(smartImage.Path, project),
            BackgroundColor = new Color { Value = smartImage.BackgroundColor },
        };
    }

    /// <summary>
    /// DefaultRouteAfterLogin wins when both values are set. The dashboard case passes "dashboard"
    /// as the second argument, while the route case passes null. When neither is set, there is no
    /// start route.
    /// </summary>
    private Endpoint? ImportStartRoute(Json.Settings.Settings jsonSettings)
    {
        if (!string.IsNullOrEmpty(jsonSettings.DefaultRouteAfterLogin))
        {
            return _routeImporter.ImportEndpoint(jsonSettings.DefaultRouteAfterLogin, null);
        }
        if (!string.IsNullOrEmpty(jsonSettings.DefaultDashboardAfterLogin))
        {
            return _routeImporter.ImportEndpoint(jsonSettings.DefaultDashboardAfterLogin, "dashboard");
        }

        return null;
    }

    /// <summary>
    /// Each asset Id has its backslashes turned into forward slashes and is then compared exactly
    /// with the path. The first match is returned, or null when nothing matches.
    /// </summary>
    private FileAsset? ImportImage(string? image, Project project)
    {
        if (image is null)
        {
            return null;
        }

        return project.AllItems.OfType<FileAsset>().FirstOrDefault(f => f.Id.Replace("\\", "/") == image);
    }
}
