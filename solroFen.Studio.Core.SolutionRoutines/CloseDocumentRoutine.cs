using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using solroFen.Studio.Core.Contract.Internal.Presentation;
using solroFen.Studio.Core.Contract.Internal.Services;
using solroFen.Studio.Core.Contract.Presentation;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.SolutionItems;

namespace solroFen.Studio.Core.SolutionRoutines
{
    /// <summary>
    /// Closes documents by an input source.
    /// </summary>
    public class CloseDocumentRoutine : IDocumentCloser
    {
        private Workspace _workspace;
        private IDialogPresenter _dialogPresenter;
        private IDocumentPresenter _documentPresenter;
        private IEditorSaver _editorSaver;
        private ILogger _logger;

        /// <summary>
        /// Initializes a new instance of the <see cref="CloseDocumentRoutine" /> class.
        /// </summary>
        public CloseDocumentRoutine(Workspace workspace, IDialogPresenter dialogPresenter,
                                    IDocumentPresenter documentManager, IEditorSaver fileSaver, ILogger logger)
        {
            this._workspace = workspace;
            this._dialogPresenter = dialogPresenter;
            this._documentPresenter = documentManager;
            this._editorSaver = fileSaver;
            this._logger = logger;
        }

        /// <inheritdoc />
        public void ForceCloseDocument(Document document) => this.CloseDocumentCore(document);

        /// <inheritdoc />
        public async Task<bool> CloseDocumentAsync(Document document)
            => await this.CloseDocumentsAsync([document]);

        /// <inheritdoc />
        public async Task<bool> CloseAllDocumentsAsync()
            => await this.CloseDocumentsAsync(this._workspace.Documents);

        /// <inheritdoc />
        public async Task<bool> CloseAllDocumentsExceptAsync(Document document)
        {
            IEnumerable<Document> exceptDocuments = this._workspace.Documents.Except([document]);
            return await this.CloseDocumentsAsync(exceptDocuments);
        }

        /// <summary>
        /// Closes the specified <see cref="Document" />.
        /// </summary>
        /// <param name="documents">The documents to close.</param>
        /// <returns>
        /// <see langword="true"/> if the process was successful. <see langword="false"/> if it was aborted by the user.
        /// </returns>
        private async Task<bool> CloseDocumentsAsync(IEnumerable<Document> documents)
        {
            // The query is lazy. IsModified is checked again every time it is enumerated, and the
            // ToArray calls take fixed copies before the workspace's Documents list changes.
            IEnumerable<Editor> modifiedEditors = documents.OfType<Editor>().Where(e => e.IsModified);

            // Unmodified documents are closed right away, before the prompt, so cancelling the
            // dialog still leaves them closed.
            foreach (Document document in documents.Except(modifiedEditors).ToArray())
                this.CloseDocumentCore(document);

            // Ask the user if he wants to save the modified file.
            if (modifiedEditors.Any())
            {
                IEnumerable<string> fileNames = modifiedEditors.Select(d => $"{d.File}*");
                bool? result = await this._dialogPresenter.ShowModifiedEditorsDialogAsync(fileNames);

                // Null means the user aborted, and the modified editors stay open. True saves all
                // of them and false discards all of them; both cases then close them.
                if (result == null) // Abort
                    return false;

                // Process selected files.
                foreach (Editor modifiedEditor in modifiedEditors.ToArray())
                {
                    if (result == true)
                        this._editorSaver.SaveEditor(modifiedEditor);

                    this.CloseDocumentCore(modifiedEditor);
                }
            }

            return true;
        }

        /// <summary>
        /// Closes the specified <see cref="Document" />.
        /// </summary>
        /// <param name="document">The document to close.</param>
        private void CloseDocumentCore(Document document)
        {
            this._documentPresenter.CloseDocument(document);
            // The presenter closes the view first, and only then is the document removed from the
            // workspace.
            this._workspace.Documents.Remove(document);

            if (document is Editor editor)
                this._logger.Log($"Closed file '{editor.File}'.");
            else
                this._logger.Log($"Closed document '{document}'.");
        }
    }
}
