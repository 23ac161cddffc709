using System.Runtime.CompilerServices;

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
}
