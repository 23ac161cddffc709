/*
 * Keeps a web project's landing pages. Adding and renaming keep names unique among the project's
 * pages through the name generator, removal takes pages out of project.LandingPages, and each
 * public operation writes a log line. Renaming is asynchronous because endpoints that refer to the
 * old page name are rewritten through the endpoint updater.
 */
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Web.Contract.Managers;
using solroFen.Studio.Web.Entities;

namespace solroFen.Studio.Web.Routines.Managers;

internal class LandingPageManager : ILandingPageManager
{
    private INameGenerator _nameGenerator;
    private EndpointUpdater _endpointUpdater;
    private ILogger _logger;

    public LandingPageManager(INameGenerator nameGenerator, EndpointUpdater routeUpdater, ILogger logger)
    {
        _nameGenerator = nameGenerator;
        _endpointUpdater = routeUpdater;
        _logger = logger;
    }

    public void AddLandingPage(WebProject project, LandingPage landingPage)
    {
        var referenceNames = project.LandingPages.Select(x => x.Name);
        // The incoming name is only a request; the generator may change it so it does not clash
        // with any page already in the project.
        landingPage.Name = _nameGenerator.GenerateUniqueName(landingPage.Name, referenceNames);

        project.LandingPages.Add(landingPage);

        _logger.Log($"Added landing page '{landingPage.Name}' to project '{project.Name}'.");
    }

    public async Task RenameAsync(WebProject project, LandingPage landingPage, string newName)
    {
        // Blank names are ignored. Nothing changes either when the page already carries the
        // requested name or the generated unique one, so no endpoints are touched and nothing is
        // logged.
        if (string.IsNullOrWhiteSpace(newName))
        {
            return;
        }

        var uniqueName = GetUniqueName(project, landingPage, newName);
        if (landingPage.Name == newName || landingPage.Name == uniqueName)
        {
            return;
        }

        var oldName = landingPage.Name;
        landingPage.Name = uniqueName;

        // A page without an old name can have no endpoints pointing at it, so the endpoint pass is
        // skipped.
        if (!string.IsNullOrEmpty(oldName))
        {
            await _endpointUpdater.UpdateEndpointsAsync(project, endpoint =>
            {
                // Matching endpoints are replaced by a new Endpoint that copies every other field
                // and points at the new name; all others pass through unchanged.
                if (endpoint.LandingPageName == oldName)
                {
                    return new Endpoint
                    {
                        WorkflowName = endpoint.WorkflowName,
                        ViewName = endpoint.ViewName,
                        TabName = endpoint.TabName,
                        LandingPageName = landingPage.Name,
                        CockpitName = endpoint.CockpitName
                    };
                }

                return endpoint;
            });
        }

        _logger.Log($"Renamed landing page '{oldName}' to '{landingPage.Name}'.");
    }

    private string GetUniqueName(WebProject project, LandingPage landingPage, string desiredName)
    {
        // The page's own name is excluded, so keeping or reusing it does not count as a clash with
        // itself.
        var referenceNames = project.LandingPages.Select(x => x.Name).Except(new[] { landingPage.Name });
        return _nameGenerator.GenerateUniqueName(desiredName, referenceNames);
    }

    public void Remove(WebProject project, LandingPage landingPage)
    {
        RemoveCore(project, landingPage);

        _logger.Log($"Removed landing page '{landingPage.Name}' from project '{project.Name}'.");
    }

    public void RemoveRange(WebProject project, IEnumerable<LandingPage> items)
    {
        // A single page goes through Remove to get the per-page log line. Any other count, zero
        // included, removes pages without per-page logs and writes one summary line. Walking from
        // the last index down keeps earlier positions valid if items is a live view over
        // project.LandingPages.
        var count = items.Count();
        if (count == 1)
        {
            Remove(project, items.First());
            return;
        }

        for (var index = count - 1; index >= 0; index--)
        {
            var item = items.ElementAt(index);
            RemoveCore(project, item);
        }

        _logger.Log($"Removed {count} landing pages from project '{project.Name}'.");
    }

    private void RemoveCore(WebProject project, LandingPage landingPage)
    {
        project.LandingPages.Remove(landingPage);
    }
}
