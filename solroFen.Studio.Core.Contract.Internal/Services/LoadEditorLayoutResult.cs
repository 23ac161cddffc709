/*
 * Pairs an editor loaded from a document layout with the editor manager given alongside it.
 */
using solroFen.Studio.Core.Contract.Documents;
using solroFen.Studio.Core.Entities;

namespace solroFen.Studio.Core.Contract.Internal.Services
{
    public class LoadEditorLayoutResult(Editor editor, IEditorManager editorFactory)
    {
        public Editor Editor { get; } = editor;
        public IEditorManager Manager { get; } = editorFactory;
    }
}
