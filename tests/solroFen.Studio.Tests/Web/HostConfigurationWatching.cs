using System.Reflection;
using System.Runtime.CompilerServices;
using solroFen.Studio.Core.Contract.Services;

namespace solroFen.Studio.Tests.Web;

/// <summary>
/// Every kernel builds a default host, which watches its configuration files for changes with one inotify instance
/// that stays open after the test. The test run builds more kernels than the system allows instances (128 by default
/// on Linux), so the hosts of this test run read their configuration once instead of watching it.
/// </summary>
internal static class HostConfigurationWatching
{
    [ModuleInitializer]
    internal static void ReadConfigurationOnce() => Environment.SetEnvironmentVariable("DOTNET_hostBuilder__reloadConfigOnChange", "false");

    /// <summary>
    /// The settings provider of each kernel watches the settings folder with one more inotify instance; a built test
    /// kernel closes it, as no test edits the settings file from outside.
    /// </summary>
    internal static void CloseSettingsWatcher(IApplicationKernel kernel)
    {
        var settings = kernel.Resolve<ISettingsProvider>();
        (settings.GetType().GetField("_watcher", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(settings) as IDisposable)?.Dispose();
    }
}
