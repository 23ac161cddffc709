using solroFen.Studio.Core.Contract.Internal.Presentation;
using solroFen.Studio.Core.Contract.Internal.Services;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Shell.Resources;

namespace solroFen.Studio.Core.Shell;

/// <summary>
/// What a refused licence does to the application: a modal dialog blocks every window until a
/// retried licence check succeeds; closing the dialog exits the application.
/// </summary>
public class ApplicationLocker : IApplicationLocker
{
    private readonly IDialogPresenter _dialogPresenter;
    private readonly IApplicationKernel _kernel;
    private bool _isLocked;

    /// <summary>
    /// The licence manager and the exit routine are resolved only when needed, since both depend
    /// on this locker.
    /// </summary>
    public ApplicationLocker(IDialogPresenter dialogPresenter, IApplicationKernel kernel)
    {
        _dialogPresenter = dialogPresenter;
        _kernel = kernel;
    }

    public void LockApplication()
    {
        // A retry checks the licence again, and a refused check calls this method once more; that
        // nested call returns at once and the loop below shows the dialog again.
        if (_isLocked)
        {
            return;
        }

        _isLocked = true;
        try
        {
            while (true)
            {
                var result = _dialogPresenter.ShowContentDialog(
                    Translations.NoLicenseMessage,
                    Translations.NoLicenseTitle,
                    primaryText: Translations.Retry,
                    closeText: Translations.ExitApplication);

                if (result != ContentDialogResult.Primary)
                {
                    _kernel.Resolve<IExitRoutine>().ForceExit();
                    return;
                }

                if (_kernel.Resolve<ILicenseManager>().UpdateLicense())
                {
                    return;
                }
            }
        }
        finally
        {
            _isLocked = false;
        }
    }
}
