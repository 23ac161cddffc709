/*
 * Declares saving a given editor or the last active one, with a check before the latter.
 */
using solroFen.Studio.Core.Entities;

namespace solroFen.Studio.Core.Contract.Internal.Services
{
    public interface IEditorSaver
    {
        bool CanSaveLastActiveEditor();

        void SaveLastActiveEditor();

        void SaveEditor(Editor editor);
    }
}
