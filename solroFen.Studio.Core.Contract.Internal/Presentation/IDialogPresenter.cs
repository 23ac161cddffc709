/*
 * Declares dialogs for choosing a solution, for handling modified editors by name with a nullable
 * bool answer, and for showing a message with optional title and button texts.
 */
namespace solroFen.Studio.Core.Contract.Internal.Presentation
{
    public interface IDialogPresenter
    {
        string ShowSolutionSelectionDialog();

        Task<bool?> ShowModifiedEditorsDialogAsync(IEnumerable<string> names);

        ContentDialogResult ShowContentDialog(string message,
            string? title = null,
            string? primaryText = null,
            string? secondaryText = null,
            string? closeText = null);
    }
}
