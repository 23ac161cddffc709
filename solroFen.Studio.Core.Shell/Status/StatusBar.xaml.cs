/*
 * Provides the status bar view and serves as the status manager and logger by passing each log
 * call straight to its view model. That view model is also set as the data context the XAML binds
 * to.
 */
using solroFen.Studio.Core.Contract.Services;
using System;
using System.Windows.Controls;

namespace solroFen.Studio.Core.Shell.Status
{
    public partial class StatusBar : UserControl, IStatusManager, ILogger
    {
        private readonly StatusBarViewModel _viewModel;

        public StatusBar(StatusBarViewModel viewModel)
        {
            InitializeComponent();
            _viewModel = viewModel;
            DataContext = viewModel;
        }

        public void Log(string message)
        {
            _viewModel.Log(message);
        }

        public void LogException(Exception exception, string message)
        {
            _viewModel.LogException(exception, message);
        }
    }
}
