/*
 * Maps between workflow Note objects and NoteData records, copying Id, Name, Position, Size and
 * Text. Loading attaches the note to the given workflow and turns a null Text into an empty
 * string, while saving copies Text as it is.
 */
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Core.FileStorage.DataClasses;

namespace solroFen.Studio.Core.FileStorage.Parsing;

public class NoteParser
{
    public Note LoadNote(NoteData noteData, Entities.Workflow.Workflow workflow)
    {
        var result = new Note(workflow)
        {
            Id = noteData.Id,
            Name = noteData.Name,
            Position = noteData.Position,
            Size = noteData.Size,
            Text = noteData.Text ?? string.Empty
        };

        return result;
    }

    public NoteData SaveNote(Note note)
    {
        var result = new NoteData
        {
            Id = note.Id,
            Name = note.Name,
            Position = note.Position,
            Size = note.Size,
            Text = note.Text
        };

        return result;
    }
}
