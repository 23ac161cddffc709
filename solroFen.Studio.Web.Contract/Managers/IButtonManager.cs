/*
 * Edits buttons on a bar view: a button is created, named, given an icon and a class, reordered by
 * index, and deleted.
 */
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Web.Entities;

namespace solroFen.Studio.Web.Contract.Managers;

public interface IButtonManager
{
    Button CreateButton(BarView barView);

    void SetButtonName(Button button, string text);

    void SetButtonIcon(Button button, FontAwesomeIcon icon);

    void SetButtonClass(Button button, ButtonClass buttonClass);

    /// <summary>
    /// Moves the button at oldIndex to newIndex within the same bar view.
    /// </summary>
    void MoveButton(BarView barView, int oldIndex, int newIndex);

    void DeleteButton(Button button);
}
