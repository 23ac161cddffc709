/*
 * Closes the active solution. It saves the solution's document layout, lets the user save modified
 * editors, force-closes every editor, resets the preview and clears the active solution, then logs
 * and broadcasts SolutionClosedMessage. A false result means the user canceled, and the solution
 * stays open.
 */
using System.Linq;
using System.Threading.Tasks;
using solroFen.Studio.Core.Contract.Internal.Classes;
using solroFen.Studio.Core.Contract.Internal.Services;
using solroFen.Studio.Core.Contract.Messages;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.SolutionItems;

namespace solroFen.Studio.Core.SolutionRoutines;

internal class CloseSolutionRoutine : ISolutionCloser
{
    private readonly Workspace _workspace;
    private readonly IDocumentLayoutSerializer _documentLayoutSerializer;
    private readonly IModifiedEditorsSaver _modifiedEditorsSaver;
    private readonly IDocumentCloser _documentCloser;
    private readonly IPreviewEntityProvider _previewEntityProvider;
    private readonly ILogger _logger;
    private readonly IMessageBroker _messageBroker;

    public CloseSolutionRoutine(Workspace workspace,
                                IDocumentLayoutSerializer layoutSerializer,
                                IModifiedEditorsSaver modifiedEditorsSaver,
                                IDocumentCloser documentCloser,
                                IPreviewEntityProvider previewEntityProvider,
                                ILogger logger,
                                IMessageBroker messageBroker)
    {
        this._workspace = workspace;
        this._documentLayoutSerializer = layoutSerializer;
        this._modifiedEditorsSaver = modifiedEditorsSaver;
        this._documentCloser = documentCloser;
        this._previewEntityProvider = previewEntityProvider;
        this._logger = logger;
        this._messageBroker = messageBroker;
    }

    public bool CanCloseSolution() => this._workspace.ActiveSolution != null;

    public async Task<bool> CloseActiveSolutionAsync()
    {
        // With no active solution there is nothing to close, and that counts as success.
        if (this._workspace.ActiveSolution == null)
            return true;

        Solution solution = this._workspace.ActiveSolution!;
        // The layout is saved while the editors are still open, before they are closed below; it
        // is saved even if the user then cancels.
        this._documentLayoutSerializer.SaveLayout(solution);

        // False from the saver stops here and leaves the editors and the active solution
        // untouched.
        if (await this._modifiedEditorsSaver.SaveModifiedEditorsAsync(solution) == false)
            return false;

        this.CloseEditors();
        this._previewEntityProvider.ResetPreview();
        // This is cleared before ReportSuccess, so message handlers already see no active
        // solution.
        this._workspace.ActiveSolution = null;
        this.ReportSuccess(solution);
        return true;
    }

    private void CloseEditors()
    {
        // ForceCloseDocument skips the save prompt, which was handled above. The editors are
        // copied to an array first, so the loop does not enumerate the live collection while
        // closing.
        foreach (Editor editor in this._workspace.Editors.ToArray())
            this._documentCloser.ForceCloseDocument(editor);
    }

    private void ReportSuccess(Solution solution)
    {
        this._logger.Log($"Closed solution '{solution.Name}'.");
        this._messageBroker.Raise(new SolutionClosedMessage(solution));
    }
}
