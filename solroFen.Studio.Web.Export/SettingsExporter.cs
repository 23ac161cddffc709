/*
 * Builds the object written to settings.json from WebSettings and passes it to the injected file
 * writer under the given root folder. ExportSettings fills most fields in one initializer. It
 * relies on private helpers that return null when a logo, image or imprint is absent. It then
 * applies the role and start-route fields to the finished object and writes it last. The endpoint
 * exporter is used only to convert a workflow start route.
 */
using System;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Web.Contract;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Json.Settings;
using NavbarLogo = solroFen.Studio.Web.Json.Settings.NavbarLogo;
using SmartImage = solroFen.Studio.Web.Json.Settings.SmartImage;

namespace solroFen.Studio.Web.Export;

internal class SettingsExporter
{
    private readonly EndpointExporter _endpointExporter;
    private readonly IExportFileWriter _fileWriter;

    public SettingsExporter(EndpointExporter endpointExporter, IExportFileWriter fileWriter)
    {
        _endpointExporter = endpointExporter;
        _fileWriter = fileWriter;
    }

    /// <summary>
    /// Writes settings.json. The user role and start route are set after the initializer because
    /// they fill in one of several alternative fields.
    /// </summary>
    public void ExportSettings(WebSettings settings, string rootFolder)
    {
        // The polling interval goes from minutes to milliseconds, so 5 becomes 5*60*1000 = 300000.
        // The toast timeout goes from seconds to milliseconds only for Toast, so 3 becomes 3000.
        // Under Dialog it stays null, and any type other than Dialog yields "toast". Auto-login
        // user and password are null unless auto-login is on. KioskMode exists only when the
        // toolbar is hidden, and an empty upload format list becomes null.
        var jsonSettings = new Settings
        {
            AutoLogin = settings.AutoLogin,
            AutoLoginUser = settings.AutoLogin ? settings.AutoLoginUser : null,
            AutoLoginPassword = settings.AutoLogin ? settings.AutoLoginPassword : null,
            NavbarLogo = ExportNavbarLogo(settings),
            Poller = settings.EnablePolling,
            PollerInterval = settings.PollingInterval * 60 * 1000,
            KioskMode = settings.HideToolbar ? new KioskMode { HideToolbar = settings.HideToolbar } : null,
            InitialCollapsedSidebar = settings.IsSidebarInitiallyCollapsed,
            AllowedUploadFileFormats = !string.IsNullOrEmpty(settings.UploadFileFormats) ? settings.UploadFileFormats : null,
            LoginBackgroundImage = ExportSmartImage(settings.LoginBackgroundImage),
            LoginNavbarImage = ExportSmartImage(settings.LoginNavbarImage),
            UploadMaxFileSize = settings.UploadMaxFileSize.ToString(),
            Login = ExportImprint(settings),
            UserMessagesType = settings.NotificationType ==
                               NotificationType.Dialog
                ? "dialog"
                : "toast",
            ToastTimeout = settings.NotificationType != NotificationType.Toast
                ? null
                : settings.ToastTimeout * 1000
        };

        ExportUserRole(settings, jsonSettings);

        ExportStartRoute(settings.StartRoute, jsonSettings);

        // The write comes after both later steps, so the role and start-route fields are included
        // in the file.
        _fileWriter.WriteJson(rootFolder, "settings.json", jsonSettings);
    }

    private static void ExportUserRole(WebSettings settings, Settings jsonSettings)
    {
        // With a dynamic role, an empty formula sets the alternative flag and otherwise the
        // formula is written as the call function. A static role writes the role name.
        if (settings.IsUserRoleDynamic)
        {
            // Null and empty formulas both set the flag, but a whitespace-only formula is written
            // as the call function.
            if (string.IsNullOrEmpty(settings.UserRoleClassFormula))
            {
                jsonSettings.UserRoleAlternative = true;
            }
            else
            {
                jsonSettings.DefaultUserRoleCallFunction = settings.UserRoleClassFormula;
            }
        }
        else
        {
            jsonSettings.UserRole = settings.UserRole;
        }
    }

    private NavbarLogo? ExportNavbarLogo(WebSettings settings)
    {
        // A logo without an image file is left out entirely, even when width and height are set.
        // Past this check, the empty-string fallback applies only if the file's Id is null.
        if (settings.NavbarLogo.ImageFile == null)
        {
            return null;
        }

        return new NavbarLogo
        {
            Path = settings.NavbarLogo.ImageFile?.Id ?? string.Empty,
            Width = settings.NavbarLogo.Width,
            Height = settings.NavbarLogo.Height
        };
    }

    private SmartImage? ExportSmartImage(WebImage smartImage)
    {
        if (smartImage.ImageFile == null)
        {
            return null;
        }

        var path = smartImage.ImageFile.Id;
        // Backslashes become forward slashes, so images\bg.png is written as images/bg.png.
        path = path.Replace("\\", "/");

        return new SmartImage
        {
            Path = path,
            BackgroundColor = smartImage.BackgroundColor.Value
        };
    }

    private Login? ExportImprint(WebSettings settings)
    {
        // A login section with the imprint is produced only for a non-empty imprint. Otherwise the
        // field stays null.
        if (string.IsNullOrEmpty(settings.Imprint))
        {
            return null;
        }

        return new Login
        {
            Imprint = settings.Imprint
        };
    }

    private void ExportStartRoute(Endpoint route, Settings jsonSettings)
    {
        // A null route leaves both default-after-login fields unset.
        if (route == null)
        {
            return;
        }

        // A workflow route wins over a cockpit. With neither set, no start route is written.
        if (route.WorkflowName != null)
        {
            jsonSettings.DefaultRouteAfterLogin = _endpointExporter.ExportEndpoint(route);
        }
        else if (route.CockpitName != null)
        {
            jsonSettings.DefaultDashboardAfterLogin = route.CockpitName;
        }
    }
}
