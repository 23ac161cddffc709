/*
 * Defines managing the cases of a switch action: adding a case, setting its string value,
 * reordering cases by index and deleting one.
 */
using solroFen.Studio.Mobile.Entities;

namespace solroFen.Studio.Mobile.Contract.Managers;

public interface ICaseManager 
{
    Case? CreateCase(SwitchAction? switchAction);
    void SetValue(Case? @case, string? value);
    void MoveCase(SwitchAction? switchAction, int oldIndex, int newIndex);
    void DeleteCase(Case? switchCase);
}
