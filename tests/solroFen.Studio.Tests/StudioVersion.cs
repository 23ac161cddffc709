using System.Reflection;
using System.Runtime.CompilerServices;
using solroFen.Studio.Core.Bootstrapping;

namespace solroFen.Studio.Tests;

/// <summary>
/// The studio stamps and checks its files with the version of its entry assembly. The tests run
/// with the studio's version (every studio assembly has the one the build files set), not with
/// the test host's.
/// </summary>
internal static class StudioVersion
{
    [ModuleInitializer]
    internal static void UseTheStudiosVersion() => Assembly.SetEntryAssembly(typeof(Bootstrapper).Assembly);
}
