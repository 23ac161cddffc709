using solroFen.Studio.Core.Contract.Internal.Repositories;
using solroFen.Studio.Core.Contract.Internal.Services;
using solroFen.Studio.Core.Contract.Presentation;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Entities.SolutionItems;

namespace solroFen.Studio.Tests.Web;

/// <summary>
/// Test stand-in for what the WPF shell and docking register (main window, solution history,
/// document layout, what's-new page): the solution routines take them, the web jobs never show
/// anything, so they do nothing.
/// </summary>
internal class ShellStandIn : IShell, ISolutionHistory, IDocumentLayoutSerializer, IWhatsNew
{
    public void ShowMainWindow() { }
    public void SaveMainWindowPlacement() { }
    public void UpdateHistory(Solution solution) { }
    public IEnumerable<LoadEditorLayoutResult> LoadLayout(Solution solution) => [];
    public void SaveLayout(Solution solution) { }
    public void OpenWhatsNewDocumentIfNewVersionDetected() { }
}

/// <summary>
/// Test stand-in for the licence checker, which needs the native licence library: it always
/// refuses (no licence), so no test run passes the licence check.
/// </summary>
internal class RefusingLicenseManager : ILicenseManager
{
    public bool HasLicense => false;
    public bool UpdateLicense() => false;
    public bool ReleaseLicense() => false;
}
