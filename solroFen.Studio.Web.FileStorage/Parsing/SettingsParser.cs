/*
 * Converts web project settings between the stored data class and the editor entity, with
 * LoadSettings and SaveSettings mirroring each other field by field. Loading resolves image ids to
 * FileAsset items of the given project, wraps raw color values in Color objects and hands the
 * start route to an EndpointParser; saving reverses each of these steps. Some properties change
 * name across the boundary, for example AutoDetectUserRole becomes IsUserRoleDynamic and
 * InitiallyCollapsedSidebar becomes IsSidebarInitiallyCollapsed. A new setting therefore has to be
 * added to both methods, under both of its names.
 */
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Core.FileStorage;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.FileStorage.DataClasses;

namespace solroFen.Studio.Web.FileStorage.Parsing;

internal class SettingsParser
{
    /// <summary>
    /// Turns the stored start route into an endpoint object on load and back into its stored form
    /// on save.
    /// </summary>
    private readonly EndpointParser _routeParser = new();
    /// <summary>
    /// Unprotect on load and Protect on save are paired, so the data class holds the protected form
    /// of the auto-login password and the entity holds the unprotected one.
    /// </summary>
    private readonly StringProtector _stringProtector = new();

    /// <summary>
    /// Each image id is matched against every FileAsset in project.AllItems, and an id that matches
    /// none leaves ImageFile null rather than failing. NotificationType is cast straight from its
    /// integer, so a number with no matching enum member still loads without an exception.
    /// </summary>
    internal WebSettings LoadSettings(WebSettingsData jsonSettings, WebProject project)
    {
        return new WebSettings
        {
            AutoLogin = jsonSettings.AutoLogin,
            AutoLoginUser = jsonSettings.AutoLoginUser,
            AutoLoginPassword = _stringProtector.Unprotect(jsonSettings.AutoLoginPassword),
            NavbarLogo = new NavbarLogo
            {
                ImageFile = project.AllItems.OfType<FileAsset>().FirstOrDefault(f => f.Id == jsonSettings.NavbarLogo.ImageId),
                Width = jsonSettings.NavbarLogo.Width,
                Height = jsonSettings.NavbarLogo.Height
            },
            EnablePolling = jsonSettings.EnablePolling,
            PollingInterval = jsonSettings.PollingInterval,
            UserRole = jsonSettings.UserRole,
            IsUserRoleDynamic = jsonSettings.AutoDetectUserRole,
            UserRoleClassFormula = jsonSettings.UserRoleClassFormula,
            HideToolbar = jsonSettings.HideToolbar,
            IsSidebarInitiallyCollapsed = jsonSettings.InitiallyCollapsedSidebar,
            UploadFileFormats = jsonSettings.UploadFileFormats,
            LoginBackgroundImage = new WebImage
            {
                ImageFile = project.AllItems.OfType<FileAsset>().FirstOrDefault(f => f.Id == jsonSettings.LoginBackgroundImage.ImageId),
                BackgroundColor = new Color { Value = jsonSettings.LoginBackgroundImage.BackgroundColor }
            },
            LoginNavbarImage = new WebImage
            {
                ImageFile = project.AllItems.OfType<FileAsset>().FirstOrDefault(f => f.Id == jsonSettings.LoginNavbarImage.ImageId),
                BackgroundColor = new Color { Value = jsonSettings.LoginNavbarImage.BackgroundColor }
            },
            UploadMaxFileSize = jsonSettings.UploadMaxFileSize,
            Imprint = jsonSettings.Imprint,
            NotificationType = (NotificationType)jsonSettings.NotificationType,
            ToastTimeout = jsonSettings.ToastTimeout,
            StartRoute = _routeParser.LoadEndpoint(jsonSettings.StartRoute)
        };
    }

    /// <summary>
    /// A missing image is written as an empty id string, and each color is unwrapped to its Value.
    /// NotificationType is stored as its integer, so renumbering its members changes how existing
    /// files load.
    /// </summary>
    internal WebSettingsData SaveSettings(WebSettings settings)
    {
        return new WebSettingsData
        {
            AutoLogin = settings.AutoLogin,
            AutoLoginUser = settings.AutoLoginUser,
            AutoLoginPassword = _stringProtector.Protect(settings.AutoLoginPassword),
            NavbarLogo = new NavbarLogoData
            {
                ImageId = settings.NavbarLogo.ImageFile?.Id ?? "",
                Width = settings.NavbarLogo.Width,
                Height = settings.NavbarLogo.Height
            },
            EnablePolling = settings.EnablePolling,
            PollingInterval = settings.PollingInterval,
            UserRole = settings.UserRole,
            AutoDetectUserRole = settings.IsUserRoleDynamic,
            UserRoleClassFormula = settings.UserRoleClassFormula,
            HideToolbar = settings.HideToolbar,
            InitiallyCollapsedSidebar = settings.IsSidebarInitiallyCollapsed,
            UploadFileFormats = settings.UploadFileFormats,
            LoginBackgroundImage = new SmartImageData
            {
                ImageId = settings.LoginBackgroundImage.ImageFile?.Id ?? "",
                BackgroundColor = settings.LoginBackgroundImage.BackgroundColor.Value
            },
            LoginNavbarImage = new SmartImageData
            {
                ImageId = settings.LoginNavbarImage.ImageFile?.Id ?? "",
                BackgroundColor = settings.LoginNavbarImage.BackgroundColor.Value
            },
            UploadMaxFileSize = settings.UploadMaxFileSize,
            Imprint = settings.Imprint,
            NotificationType = (int)settings.NotificationType,
            ToastTimeout = settings.ToastTimeout,
            StartRoute = _routeParser.SaveEndpoint(settings.StartRoute)
        };
    }
}
