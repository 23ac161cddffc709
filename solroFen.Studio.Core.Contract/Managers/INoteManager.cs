/*
 * Creates a note at a position in a workflow, deletes notes and sets their text.
 */
using solroFen.Studio.Core.Entities.Workflow;

namespace solroFen.Studio.Core.Contract.Managers
{
	public interface INoteManager
	{
		Note CreateNote(Entities.Workflow.Workflow workflow, Point position);
		void DeleteNote(Note note);
		void SetText(Note note, string text);
	}
}
