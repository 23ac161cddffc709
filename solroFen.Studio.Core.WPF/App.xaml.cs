/*
 * Bootstraps an application kernel over a Microsoft-backed service registry, then logs the
 * version, raises a started message and runs the start routine, in that order. The kernel is kept
 * in a field so the exception handler can resolve a file logger. Unhandled dispatcher exceptions
 * are logged when possible, shown in a modal window and marked handled.
 */
using solroFen.Studio.Core.Bootstrapping;
using solroFen.Studio.Core.Contract.ExtensionPoints;
using solroFen.Studio.Core.Contract.Internal.Services;
using solroFen.Studio.Core.Contract.Messages;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.DependencyInjection.Microsoft;
using solroFen.Studio.Core.FileStorage;
using solroFen.Studio.Core.Shell;
using System;
using System.Windows;
using System.Windows.Threading;
using Application = System.Windows.Forms.Application;

namespace solroFen.Studio.Core.WPF
{
  public partial class App : System.Windows.Application
  {
    #region Fields

    /// <summary>
    /// Stays null until bootstrapping completes, so the exception handler must tolerate null.
    /// </summary>
    private IApplicationKernel _serviceProvider;

    #endregion // Fields

    #region Methods

    #region Event Handlers

    protected override async void OnStartup(StartupEventArgs e)
    {
      base.OnStartup(e);

      // Hooked before bootstrapping so that exceptions during startup also reach the exception
      // window.
      this.DispatcherUnhandledException += new DispatcherUnhandledExceptionEventHandler(App_DispatcherUnhandledException);

      IServiceRegistry container = new MicrosoftServiceRegistry();

      IApplicationKernel applicationKernel = await new Bootstrapper(false).BootstrapAsync(container);

      _serviceProvider = applicationKernel;
      _serviceProvider.Resolve<ILogger>().Log(string.Format("The application started with version '{0}'.", Application.ProductVersion));

      _serviceProvider.Resolve<IMessageBroker>().Raise(new ApplicationStartedMessage());

      await _serviceProvider.Resolve<IStartRoutine>().StartAsync();
    }

    private void App_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
    {
      string message = e.Exception.GetType().Name;
      message += Environment.NewLine + e.Exception.Message;
      message += Environment.NewLine + e.Exception.ToString();

      // Null before the kernel exists; then nothing is logged and the window gets no log path.
      FileLogger logger = _serviceProvider?.Resolve<FileLogger>();
      logger?.Log(message);

      ExceptionWindow exceptionWindow = new ExceptionWindow(new ExceptionWindowViewModel(e.Exception, logger?.LogFilePath));
      // WPF makes the first window created the MainWindow when none is set, and a window cannot
      // own itself.
      if (System.Windows.Application.Current.MainWindow != exceptionWindow)
      {
        exceptionWindow.Owner = System.Windows.Application.Current.MainWindow;
      }

      exceptionWindow.ShowDialog();
      // Marking it handled keeps the application running after the dialog closes.
      e.Handled = true;

    }

    #endregion Event Handlers

    #endregion Methods
  }
}
