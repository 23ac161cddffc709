/*
 * Runs an action on the WPF UI thread, directly when already there, otherwise through the
 * dispatcher.
 */
using System;
using System.Windows;
using solroFen.Studio.Core.Contract.Services;

namespace solroFen.Studio.Core.Shell;

public class WPFPlatform : IPlatform
{
    public void OnMainThread(Action action)
    {
        if (Application.Current?.Dispatcher?.CheckAccess() ?? false)
        {
            action();
        }
        else
        {
            // The call is queued without waiting, so the caller returns before the action runs;
            // with no current application the action never runs.
            Application.Current?.Dispatcher?.InvokeAsync(action);
        }
    }
}
