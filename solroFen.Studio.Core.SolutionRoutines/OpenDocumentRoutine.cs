/*
 * Shows a document by id and, if the presenter returns one, records it in the workspace's
 * documents and logs it.
 */
using solroFen.Studio.Core.Contract.Presentation;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Entities;

namespace solroFen.Studio.Core.SolutionRoutines;

internal class OpenDocumentRoutine : IDocumentOpener
{
    private readonly ILogger _logger;
    private readonly IDocumentPresenter _presenter;
    private readonly Workspace _workspace;

    public OpenDocumentRoutine(ILogger logger, IDocumentPresenter presenter, Workspace workspace)
    {
        _logger = logger;
        _presenter = presenter;
        _workspace = workspace;
    }

    public void OpenDocument(string id)
    {
        var document = _presenter.ShowDocument(id);
        // A null result from the presenter means nothing was shown, so the workspace is left
        // unchanged.
        if (document is null)
        {
            return;
        }

        _workspace.Documents.Add(document);
        _logger.Log($"Opened document '{document.Name}'.");
    }
}
