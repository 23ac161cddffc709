/*
 * Adds, renames, removes and bulk-removes the landing pages of a web project; renaming is the only
 * asynchronous operation.
 */
using solroFen.Studio.Web.Entities;

namespace solroFen.Studio.Web.Contract.Managers;

public interface ILandingPageManager
{
    void AddLandingPage(WebProject project, LandingPage landingPage);

    Task RenameAsync(WebProject project, LandingPage landingPage, string newName);

    void Remove(WebProject project, LandingPage landingPage);

    void RemoveRange(WebProject project, IEnumerable<LandingPage> items);
}
