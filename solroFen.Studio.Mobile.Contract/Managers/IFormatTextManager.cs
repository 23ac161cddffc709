/*
 * Defines editing of a FormatText item and its ordered format strings. The item is created in a
 * workflow at a position, or deleted. Its strings are added, given a value, reordered by old and
 * new index and deleted.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Entities;

namespace solroFen.Studio.Mobile.Contract.Managers;

public interface IFormatTextManager
{
    FormatText? CreateFormatText(Workflow? workflow, Point position);
    void DeleteFormatText(FormatText? formatText);
            
    FormatString? CreateString(FormatText? formatText);
    void SetValue(FormatString? formatString, string? value);
    void MoveString(FormatText? formatText, int oldIndex, int newIndex);
    void DeleteString(FormatString? formatString);
}
