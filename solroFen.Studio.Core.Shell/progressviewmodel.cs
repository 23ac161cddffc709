/*
 * State for a progress display: message, progress value, visibility and an optional cancel action.
 * The cancel command runs that action and hides the display.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Commands;
using System;
using System.Windows.Input;

namespace solroFen.Studio.Core.Shell;

public class ProgressViewModel : ObservableObject
{
    private bool _isVisible = true;
    private string _message = string.Empty;
    private double _progress;
    private Action _cancelAction;

    public bool IsVisible
    {
        get => _isVisible;
        set
        {
            // Once hidden, the display cannot be made visible again; setting true after false is
            // ignored.
            if (!_isVisible && value)
            {
                return;
            }

            SetProperty(ref _isVisible, value);
        }
    }

    public string Message
    {
        get => _message;
        set => SetProperty(ref _message, value);
    }

    public double Progress
    {
        get => _progress;
        set => SetProperty(ref _progress, value);
    }
    public ICommand CancelCommand { get; }
    public Action CancelAction
    {
        get => _cancelAction;
        set
        {
            // CanCancel is raised only when the action really changes, because CanCancel depends
            // on it alone.
            if (SetProperty(ref _cancelAction, value))
            {
                RaisePropertyChanged(nameof(CanCancel));
            }
        }
    }

    public bool CanCancel => CancelAction is not null;

    public ProgressViewModel()
    {
        CancelCommand = new Command(Cancel);
    }

    private void Cancel()
    {
        // Without an action, cancelling only hides the display, and under the setter rule it stays
        // hidden.
        CancelAction?.Invoke();

        IsVisible = false;
    }
}
