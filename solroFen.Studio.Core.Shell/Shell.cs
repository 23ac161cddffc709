/*
 * Provides the application's shell services on WPF. It picks a solution file through a file
 * dialog, shows modal content dialogs, opens the main window and saves its placement, and drives a
 * progress overlay. User settings are shared state: each setter here saves them right away. The
 * placement and progress members act only when Application.Current.MainWindow is a MainWindow, and
 * the progress members also need its DataContext to be a MainWindowViewModel; otherwise they do
 * nothing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using solroFen.Studio.Core.Contract.Controls;
using solroFen.Studio.Core.Contract.Internal.Presentation;
using solroFen.Studio.Core.Contract.Presentation;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Shell.Properties;
using solroFen.Studio.Core.Shell.Resources;

namespace solroFen.Studio.Core.Shell
{
    public class Shell : IShell, IDialogPresenter, IProgressPresenter
    {
        private readonly IApplicationKernel _kernel;
        private readonly Windowing.WindowPlacementSerializer _serializer;

        public Shell(IApplicationKernel kernel, ILogger logger)
        {
            _kernel = kernel;
            _serializer = new(logger);
        }

        public string ShowSolutionSelectionDialog()
        {
            var openSolutionDialog = new System.Windows.Forms.OpenFileDialog
            {
                Filter = Translations.SolutionFiles + "|*.wfs",
                Title = Translations.OpenSolution,
                InitialDirectory = Settings.Default.LastOpenSolutionLocation

            };

            var result = openSolutionDialog.ShowDialog();
            if (result == System.Windows.Forms.DialogResult.OK)
            {
                // GetParent gives the folder holding the file, and Parent goes one level up. For
                // example, C:\Work\Sol\Sol.wfs yields C:\Work. Near the drive root this is null,
                // and the stored location is then left as it was.
                var solutionFolderParent = Directory.GetParent(openSolutionDialog.FileName)?.Parent?.FullName;
                if (solutionFolderParent != null)
                {
                    Settings.Default.LastOpenSolutionLocation = solutionFolderParent;
                    Settings.Default.Save();
                }

                return openSolutionDialog.FileName;
            }

            // A null return means the user cancelled the dialog.
            return null;
        }

        public async Task<bool?> ShowModifiedEditorsDialogAsync(IEnumerable<string> names)
        {
            var dialog = new ContentDialog()
            {
                Title = Translations.SaveChangesToAllItems,
                Content = new ModifiedDocumentsPage(names),
                PrimaryButtonText = Translations.Yes,
                SecondaryButtonText = Translations.No,
                CloseButtonText = Translations.Cancel,
            };

            // Yes maps to true and No maps to false. Cancel, or closing the dialog any other way,
            // maps to null.
            return await dialog.ShowAsync() switch
            {
                ContentDialogResult.Primary => true,
                ContentDialogResult.Secondary => false,
                _ => null
            };
        }

        public void ShowMainWindow()
        {
            // This guard makes repeat calls harmless: the window is resolved and shown only while
            // no MainWindow is current.
            if (Application.Current.MainWindow is not MainWindow)
            {
                var mainWindow = _kernel.Resolve<MainWindow>();

                Application.Current.MainWindow = mainWindow;
                mainWindow.Show();
            }
        }

        public void SaveMainWindowPlacement()
        {
            if (Application.Current.MainWindow is MainWindow mainWindow)
            {
                // The serializer turns the window placement into a string, which is kept in
                // settings and saved at once.
                string placement = _serializer.SavePlacement(mainWindow);

                Settings.Default.MainWindowPlacement = placement;
                Settings.Default.Save();
            }
        }

        public void ShowProgressDialog(string message, double progressInPercent, Action cancel = null)
        {
            // When no bound main window exists, progress requests are silently dropped.
            if (Application.Current.MainWindow is not MainWindow mainWindow
                || mainWindow.DataContext is not MainWindowViewModel mainWindowViewModel)
            {
                return;
            }

            // The view model is created on the first call. Later calls update the same instance,
            // so repeated calls report progress. The cancel action is overwritten each time, and
            // passing null clears it.
            mainWindowViewModel.ProgressViewModel ??= new ProgressViewModel();

            mainWindowViewModel.ProgressViewModel.Message = message;
            mainWindowViewModel.ProgressViewModel.Progress = progressInPercent;
            mainWindowViewModel.ProgressViewModel.CancelAction = cancel;
        }

        public void CloseProgressDialog()
        {
            if (Application.Current.MainWindow is not MainWindow mainWindow
                || mainWindow.DataContext is not MainWindowViewModel mainWindowViewModel)

            {
                return;
            }

            // Calling this when no progress is shown does nothing. Otherwise the view model is
            // hidden first and then detached, so the next show creates a fresh one.
            if (mainWindowViewModel.ProgressViewModel != null)
            {
                mainWindowViewModel.ProgressViewModel.IsVisible = false;
                mainWindowViewModel.ProgressViewModel = null;
            }
        }

        public ContentDialogResult ShowContentDialog(string message, string title = null, string primaryText = null, string secondaryText = null, string closeText = null)
        {
            var dialog = new ContentDialog
            {
                Content = message
            };

            // Each argument replaces the dialog's default only when it is non-null.
            if (title != null)
            {
                dialog.Title = title;
            }

            if (primaryText != null)
            {
                dialog.PrimaryButtonText = primaryText;
            }

            if (secondaryText != null)
            {
                dialog.SecondaryButtonText = secondaryText;
            }

            if (closeText != null)
            {
                dialog.CloseButtonText = closeText;
            }

            // ShowDialog blocks until the dialog closes. The outcome is then read from the
            // dialog's ContentDialogResult property, not from the call's return value.
            _ = dialog.ShowDialog();

            return dialog.ContentDialogResult;
        }
    }
}
