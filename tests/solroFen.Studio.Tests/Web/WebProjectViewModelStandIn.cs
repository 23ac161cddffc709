using solroFen.Studio.Web.Entities;

namespace solroFen.Studio.Web.ProjectManagement;

/// <summary>
/// Compile stand-in for 072's WebProjectViewModel, whose base ProjectViewModel (034) does not
/// compile yet; only the web presenter's files are compiled into the tests (see the tests csproj).
/// Delete it together with those lines once 072 compiles.
/// </summary>
internal class WebProjectViewModel(WebProject project)
{
    public WebProject Project { get; } = project;
}
