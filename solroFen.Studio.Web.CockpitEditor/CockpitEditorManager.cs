/*
 * Manages cockpit documents of a WebProject. It builds the view and entity for a file, and it
 * fills the entity from the cockpit repository when loading. On save it writes the entity's
 * cockpit back and clears the modified flag. Editors of another type, or with no cockpit, are left
 * untouched by both load and save.
 */
using solroFen.Studio.Core.Contract.Commands;
using solroFen.Studio.Core.Contract.Context;
using solroFen.Studio.Core.Contract.Documents;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Web.CockpitEditor.Resources;
using solroFen.Studio.Web.Contract;
using solroFen.Studio.Web.Entities;
using System;
using System.Threading.Tasks;

namespace solroFen.Studio.Web.CockpitEditor
{
    public class CockpitEditorManager : IEditorManager
    {
        #region Fields
        private ICockpitRepository mCockpitRepository;
        private IApplicationKernel mKernel;
        private ICommandManager mCommands;
        private StudioContext mContext;
        #endregion

        #region CTor
        public CockpitEditorManager(ICockpitRepository repository, IApplicationKernel kernel, ICommandManager commands, StudioContext context)
        {
            mCockpitRepository = repository;
            mKernel = kernel;
            mCommands = commands;
            mContext = context;

            // Builds the creation entry once per manager instance, with a fixed string id and
            // localized text.
            DocumentCreationMenuEntry = new DocumentCreationMenuEntry("Pit.Studio.Project.CreateCockpitFile",
                Translations.CreateCockpitFileAccessText);
        }
        #endregion

        #region IEditorManager
        /// <summary>
        /// Same string as the component's editor id and the active-panel check in its menus.
        /// </summary>
        public string Id => "solroFen.Studio.Web.CockpitEditor";
        public string Name => Entities.Properties.Translations.CockpitEditor;
        public string Icon => "CockpitFileIcon";

        public Type ProjectType => typeof(WebProject);

        public DocumentCreationMenuEntry DocumentCreationMenuEntry { get; }

        public EditorCreationResult CreateEditor(FileAsset file)
        {
            var editor = new Entities.CockpitEditor(file);
            // The view model is resolved from the kernel with the new entity, this manager, the
            // command manager and the context. The result returns the view together with that same
            // entity instance.
            return new EditorCreationResult(new CockpitEditor(mKernel.Resolve<CockpitEditorViewModel>(editor, this, mCommands, mContext)), editor);
        }
        public async Task LoadAsync(Editor editor)
        {
            var cockpitEditor = editor as Entities.CockpitEditor;
            if (cockpitEditor is null)
                return;

            var load = await mCockpitRepository.LoadCockpitAsync(editor.File);
            // A null result keeps any cockpit already on the editor rather than overwriting it
            // with null.
            if (load is null)
                return;

            cockpitEditor.Cockpit = load;
        }

        public void Save(Editor editor)
        {
            var cockpitEditor = editor as Entities.CockpitEditor;
            // Nothing is written while no cockpit has been loaded or assigned.
            if (cockpitEditor is null || cockpitEditor.Cockpit is null)
                return;

            mCockpitRepository.SaveCockpit(cockpitEditor.Cockpit, editor.File);
            // Cleared only after SaveCockpit returns, so an exception from the repository leaves
            // the editor marked modified.
            editor.IsModified = false;
        }
        #endregion
    }
}
