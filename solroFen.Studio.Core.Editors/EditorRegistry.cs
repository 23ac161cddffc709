/*
 * Keeps editor registrations keyed by id and turns them into editor managers on demand by
 * resolving each registration's manager type through the kernel. Lookups go by id, by a file's
 * extension plus its project type, or over all registrations, with the file repository supplying
 * the extension.
 */
using solroFen.Studio.Core.Contract.Documents;
using solroFen.Studio.Core.Contract.ExtensionPoints;
using solroFen.Studio.Core.Contract.Repositories;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.SolutionItems;
using System.Collections.Generic;
using System.Linq;

namespace solroFen.Studio.Core.Editors
{
    public class EditorRegistry : IEditorRegistry, IEditorManagerRepository
    {
        private readonly IFileRepository _repository;
        private readonly IApplicationKernel _kernel;
        /// <summary>
        /// Keyed by registration id; only RegisterEditor adds entries and only UnregisterEditor
        /// removes them.
        /// </summary>
        private readonly Dictionary<string, EditorRegistration> _registry = [];

        public EditorRegistry(IFileRepository repository, IApplicationKernel kernel)
        {
            _repository = repository;
            _kernel = kernel;
        }

        public void RegisterEditor<TEditor, TEditorManager>(string id, string[] supportedFileExtensions) 
            where TEditor : Editor
            where TEditorManager : IEditorManager
        {
            // A repeated id is ignored, so the first registration for an id stays in place until
            // it is unregistered.
            if (_registry.ContainsKey(id))
                return;

            var registration = new EditorRegistration(id, supportedFileExtensions, typeof(TEditor), typeof(TEditorManager));
            _registry[id] = registration;
        }

        public void UnregisterEditor(string id)
        {
            _registry.Remove(id);
        }

        public IEditorManager GetEditorManagerForId(string id)
        {
            // Returns null both for an unknown id and when the kernel's result is not an
            // IEditorManager.
            if (!_registry.ContainsKey(id))
                return null;

            var registration = _registry[id];

            return _kernel.Resolve(registration.ManagerType) as IEditorManager;
        }

        public IEditorManager GetDefaultEditorManagerForFile(FileAsset asset)
        {
            var extension = _repository.GetFileExtension(asset);

            var selectedEditors = _registry.Values.Where(r => ExtensionMatchesRegistration(extension, r));

            IEditorManager editor = null;

            // Every match is resolved, and the last acceptable one the enumeration reaches wins. A
            // manager with no ProjectType accepts any project; otherwise the asset's project must
            // be exactly that type, not a subclass. With no acceptable match the result stays
            // null.
            foreach (var editorRegistration in selectedEditors)
            {
                var selectedEditor = _kernel.Resolve(editorRegistration.ManagerType) as IEditorManager;

                if (selectedEditor is not null && (selectedEditor.ProjectType is null || selectedEditor.ProjectType == asset.Project.GetType()))
                {
                    editor = selectedEditor;
                }
            }

            return editor;
        }

        public IEditorManager[] GetAllEditorManagers()
        {
            var editors = new List<IEditorManager>();

            foreach (var registration in _registry.Values) 
            { 
                var editorManager = _kernel.Resolve(registration.ManagerType) as IEditorManager;

                // Registrations whose manager type does not resolve to an IEditorManager are
                // skipped rather than added as null.
                if (editorManager is not null)
                    editors.Add(editorManager);
            }

            return [.. editors];
        }

        private bool ExtensionMatchesRegistration(string extension, EditorRegistration registration)
        {
            // ".*" matches any extension; otherwise the extension must equal an entry exactly,
            // e.g. {".txt", ".md"} matches ".md" but not ".MD".
            return registration.SupportedFileExtensions.Contains(".*") || registration.SupportedFileExtensions.Contains(extension);
        }
    }
}
