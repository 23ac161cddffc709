/*
 * Keeps a registry of document ids mapped to content types and shows, opens, activates and closes
 * documents through the docking manager. It also stores the document layout of each solution as
 * JSON. LoadLayout follows a fixed order: it reads and converts the saved layout, clears the
 * current documents, attaches controls to the restored LayoutDocuments, and then merges the
 * restored tree into the window layout. Document content ids link the two sides. A plain id refers
 * to a registered document type, and an id of the form "fileId;editorManagerId" refers to an
 * editor for a solution file.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;

using AvalonDock.Layout;

using Newtonsoft.Json;

using solroFen.Studio.Core.Contract.Documents;
using solroFen.Studio.Core.Contract.Docking;
using solroFen.Studio.Core.Contract.ExtensionPoints;
using solroFen.Studio.Core.Contract.Internal.Repositories;
using solroFen.Studio.Core.Contract.Internal.Services;
using solroFen.Studio.Core.Contract.Presentation;
using solroFen.Studio.Core.Contract.Repositories;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.SolutionItems;

namespace solroFen.Studio.Core.Docking;

internal class DocumentManager : IDocumentPresenter, IDocumentLayoutSerializer, IDocumentRegistry, IEditorRegistry
{
    private readonly IAvalonDockManager _dockingManager;
    private readonly JsonSerializerSettings _serializerSettings;
    private readonly IUserOptionsRepository _repository;
    private readonly IEditorManagerRepository _editorManager;
    private readonly IEditorRegistry _editorRegistry;
    private readonly IApplicationKernel _kernel;
    private readonly Workspace _workspace;
    /// <summary>
    /// Keyed by document id, which is also used as the LayoutDocument ContentId when the document
    /// is created.
    /// </summary>
    private readonly Dictionary<string, DocumentRegistration> _registry = new();

    public DocumentManager(IAvalonDockManager dockingManager, IUserOptionsRepository repository, IEditorManagerRepository editorManager, IEditorRegistry editorRegistry, IApplicationKernel kernel, Workspace workspace)
    {
        _dockingManager = dockingManager;
        _repository = repository;
        _editorManager = editorManager;
        _kernel = kernel;
        _editorRegistry = editorRegistry;
        _workspace = workspace;
        // TypeNameHandling.Auto writes type names only where the runtime type differs from the
        // declared one, so polymorphic layout elements round-trip. IgnoreAndPopulate omits default
        // values on save and fills them in on load. Unknown members in old JSON are ignored.
        _serializerSettings = new JsonSerializerSettings
        {
            Formatting = Formatting.Indented,
            NullValueHandling = NullValueHandling.Ignore,
            MissingMemberHandling = MissingMemberHandling.Ignore,
            DefaultValueHandling = DefaultValueHandling.IgnoreAndPopulate,
            TypeNameHandling = TypeNameHandling.Auto
        };
    }

    public void RegisterDocument<T>(string id)
        where T : class
    {
        // The first registration for an id wins, and later registrations with the same id are
        // silently ignored.
        if (!_registry.ContainsKey(id))
        {
            var registration = new DocumentRegistration(id, typeof(T));
            _registry[id] = registration;
        }
    }

    public void UnregisterDocument(string id)
    {
        _registry.Remove(id);
    }

    public void RegisterEditor<TEditor, TEditorManager>(string id, string[] supportedFileExtensions)
        where TEditor : Editor
        where TEditorManager : IEditorManager
    {
        _editorRegistry.RegisterEditor<TEditor, TEditorManager>(id, supportedFileExtensions);
    }

    public void UnregisterEditor(string id)
    {
        _editorRegistry.UnregisterEditor(id);
    }

    /// <summary>
    /// Reuses a LayoutDocument whose ContentId equals the id, or otherwise creates one from the
    /// registered type. It then activates it and returns the Document of its view model. The result
    /// is null if the id is unregistered, the type does not resolve to a FrameworkElement, or the
    /// control has no IDockableDocument DataContext. In the last two checks the document has
    /// already been activated.
    /// </summary>
    public Document ShowDocument(string id)
    {
        if (!_registry.ContainsKey(id))
        {
            return null;
        }

        var registration = _registry[id];
        var document = GetDocumentByContentId(id);
        if (document == null)
        {
            document = CreateDocument(registration);
        }

        if (document == null)
        {
            return null;
        }

        document.IsActive = true;

        if (document.Content is not FrameworkElement documentControl)
        {
            return null;
        }

        if (documentControl.DataContext is not IDockableDocument viewModel)
        {
            return null;
        }

        return viewModel.Document;
    }

    private LayoutDocument GetDocumentByContentId(string id)
    {
        return _dockingManager.Layout.Descendents().OfType<LayoutDocument>().FirstOrDefault(a => a.ContentId == id);
    }

    private LayoutDocument CreateDocument(DocumentRegistration registration)
    {
        var documentControl = _kernel.Resolve(registration.ContentType) as FrameworkElement;
        if (documentControl == null)
        {
            return null;
        }

        // The LayoutDocument is looked up again by its content id, because AddNewDocument returns
        // nothing.
        _dockingManager.AddNewDocument(documentControl, registration.Id);
        return GetDocumentByContentId(registration.Id);
    }

    /// <summary>
    /// Returns false for non-FrameworkElement content, for content without an IDockableDocument
    /// DataContext, or when the control is already docked. The control is added without a content
    /// id, so ShowDocument's content id lookup does not find it.
    /// </summary>
    public bool OpenDocument(object documentControl)
    {
        if (documentControl is not FrameworkElement control)
        {
            return false;
        }

        if (control.DataContext is not IDockableDocument)
        {
            return false;
        }

        if (_dockingManager.Documents.Contains(control))
        {
            return false;
        }

        _dockingManager.AddNewDocument(control, null);
        return true;
    }

    public void ActivateDocument(Document document)
    {
        // Finds the docked control whose view model's Document equals the given one. If none
        // matches, the call does nothing.
        var documentControl = _dockingManager.Documents.FirstOrDefault(d =>
            d.DataContext is IDockableDocument viewModel && viewModel.Document == document);
        if (documentControl == null)
        {
            return;
        }

        _dockingManager.Activate(documentControl);
    }

    public void CloseDocument(Document document)
    {
        var documentControl = _dockingManager.Documents.FirstOrDefault(d =>
            d.DataContext is IDockableDocument viewModel && viewModel.Document == document);
        if (documentControl == null)
        {
            return;
        }

        _dockingManager.RemoveDocument(documentControl);
    }

    public Document GetLastFocusedDocument()
    {
        if (_dockingManager.Layout.LastFocusedDocument == null)
        {
            return null;
        }

        if (_dockingManager.Layout.LastFocusedDocument.Content is not FrameworkElement control)
        {
            return null;
        }

        if (control.DataContext is not IDockableDocument viewModel)
        {
            return null;
        }

        return viewModel.Document;
    }

    public IEnumerable<LoadEditorLayoutResult> LoadLayout(Solution solution)
    {
        // When there is no saved or readable layout, it returns an empty result and leaves the
        // current documents in place.
        var documents = LoadDocumentLayout(solution.Id);
        if (documents == null)
        {
            return [];
        }

        _dockingManager.RemoveAllDocuments();

        // Content is attached before the merge, so the documents moved into the window layout
        // already carry their controls.
        var results = AssignDocumentContent(documents, solution);

        var merger = new DocumentLayoutIntoWindowLayoutMerger(_dockingManager.Layout);
        merger.Merge(documents);

        return results;
    }

    private LayoutRoot LoadDocumentLayout(string solutionId)
    {
        var json = _repository.LoadDocumentLayout(solutionId);
        if (json == null)
        {
            return null;
        }

        try
        {
            // Any failure in deserializing or converting the JSON is treated as having no saved
            // layout.
            var serializationModel = JsonConvert.DeserializeObject<Layout.Documents>(json, _serializerSettings);
            if (serializationModel == null)
            {
                return null;
            }

            var converter = new DocumentLayoutConverter();
            return converter.ConvertBack(serializationModel);
        }
        catch (System.Exception)
        {
            return null;
        }
    }

    private List<LoadEditorLayoutResult> AssignDocumentContent(LayoutRoot layout, Solution solution)
    {
        var results = new List<LoadEditorLayoutResult>();

        // Snapshot of the documents, taken before editors and controls are attached.
        foreach (var document in layout.Descendents().OfType<LayoutDocument>().ToList())
        {
            // A ';' marks an editor document. For example, "f1;text" is read as file "f1" opened
            // by editor manager "text".
            if (document.ContentId.Contains(';'))
            {
                var result = AssignEditorContent(document, solution);
                if (result != null)
                {
                    results.Add(result);
                }
            }
            else
            {
                AssignDocumentContent(document);
            }
        }

        return results;
    }

    private LoadEditorLayoutResult AssignEditorContent(LayoutDocument document, Solution solution)
    {
        var parts = document.ContentId.Split(';');
        // An id with more than one ';' (for example "a;b;c") is skipped, and its document stays
        // without content.
        if (parts.Length != 2)
        {
            return null;
        }

        var fileId = parts[0];
        // The file id must belong to a FileAsset in the solution. A missing file or another item
        // type is skipped.
        if (solution.AllItems.FirstOrDefault(i => i.Id == fileId) is not FileAsset fileAsset)
        {
            return null;
        }

        var editorManagerId = parts[1];
        var editorManager = _editorManager.GetEditorManagerForId(editorManagerId);
        if (editorManager == null)
        {
            return null;
        }

        var editorCreationResult = editorManager.CreateEditor(fileAsset);
        if (editorCreationResult?.View is not FrameworkElement documentControl)
        {
            return null;
        }

        // The control is registered with the docking manager and then attached to the restored
        // LayoutDocument rather than to a new one.
        _dockingManager.AddExistingDocument(documentControl);
        document.Content = editorCreationResult.View;

        // The created model and its manager are returned so the caller can track the reopened
        // editors.
        return new LoadEditorLayoutResult(editorCreationResult.Model, editorManager);
    }

    private void AssignDocumentContent(LayoutDocument document)
    {
        // Documents whose id is no longer registered keep no content.
        if (!_registry.ContainsKey(document.ContentId))
        {
            return;
        }

        var registration = _registry[document.ContentId];

        var documentControl = _kernel.Resolve(registration.ContentType) as FrameworkElement;
        if (documentControl == null)
        {
            return;
        }

        _dockingManager.AddExistingDocument(documentControl);
        document.Content = documentControl;

        if (documentControl.DataContext is IDockableDocument viewModel)
        {
            // Only registered documents are added to the workspace here. Editor documents are
            // reported through the load results instead.
            _workspace.Documents.Add(viewModel.Document);
        }
    }

    public void SaveLayout(Solution solution)
    {
        var converter = new DocumentLayoutConverter();
        // The whole current layout is converted and stored under the solution id, replacing what
        // LoadDocumentLayout would read for that solution.
        var serializationModel = converter.Convert(_dockingManager.Layout);
        var json = JsonConvert.SerializeObject(serializationModel, _serializerSettings);
        _repository.SaveDocumentLayout(solution.Id, json);
    }
}

/// <summary>
/// Pairs a document id with the type that the kernel resolves to create the document's control.
/// </summary>
public class DocumentRegistration
{
    public string Id { get; }

    public System.Type ContentType { get; }

    public DocumentRegistration(string id, System.Type contentType)
    {
        Id = id;
        ContentType = contentType;
    }
}
