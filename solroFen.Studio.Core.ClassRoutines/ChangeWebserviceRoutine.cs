/*
 * Applies new web-service connection settings to the active solution and refreshes what depends on
 * them. With no open solution, or when URL, username and password all equal the stored values, it
 * does nothing. Otherwise it overwrites the three settings, awaits the preview-entity reset, logs,
 * and then reloads the external classes for that solution.
 */
using solroFen.Studio.Core.Contract.Internal.Classes;
using solroFen.Studio.Core.Contract.Internal.Services;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Entities;

namespace solroFen.Studio.Core.ClassRoutines;

internal class ChangeWebserviceRoutine(IExternalClassManager externalClassManager, IPreviewEntityProvider previewEntityProvider, ILogger logger, Workspace workspace) : IWebserviceChanger
{
    #region Fields

    private readonly IExternalClassManager externalClassManager = externalClassManager;

    private readonly IPreviewEntityProvider previewEntityProvider = previewEntityProvider;

    private readonly ILogger logger = logger;

    private readonly Workspace workspace = workspace;

    #endregion

    #region Methods

    public async Task ChangeWebserviceAsync(string url, string username, string password)
    {
        if (workspace.ActiveSolution == null)
        {
            return;
        }

        // String == is ordinal, so a change in letter case alone counts as a change and triggers
        // the reset and reload.
        if (workspace.ActiveSolution.Settings.WebServiceUrl == url &&
            workspace.ActiveSolution.Settings.Username == username &&
            workspace.ActiveSolution.Settings.Password == password)
        {
            return;
        }

        workspace.ActiveSolution.Settings.WebServiceUrl = url;
        workspace.ActiveSolution.Settings.Username = username;
        workspace.ActiveSolution.Settings.Password = password;

        await previewEntityProvider.ResetEntitiesAsync(workspace.ActiveSolution);

        logger.Log("Successfully changed data source settings.");

        await externalClassManager.LoadClassesAsync(workspace.ActiveSolution);
    }

    #endregion
}
