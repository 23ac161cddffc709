/*
 * Holds what the exception window displays: localized title and headline, the exception's short
 * type name and its message. It also offers a command that opens the log file.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Commands;
using solroFen.Studio.Core.Shell.Resources;
using System.Diagnostics;

namespace solroFen.Studio.Core.Shell;

public class ExceptionWindowViewModel : ObservableObject
{
    private string _exceptionMessage;
    private readonly string _logFilePath;

    public string Title => Translations.Title;
    public string Headline => Translations.HeadLine;
    public string ExceptionType { get; }
    public string ExceptionMessage
    {
        get => _exceptionMessage;
        set => SetProperty(ref _exceptionMessage, value);
    }
    public Command OpenLogFileCommand { get; }

    public ExceptionWindowViewModel(Exception exception, string logFilePath)
    {
        // Name gives the type name without its namespace, for example InvalidOperationException.
        ExceptionType = exception.GetType().Name;
        _exceptionMessage = exception.Message;
        _logFilePath = logFilePath;

        OpenLogFileCommand = new Command(OpenLogFile);
    }

    /// <summary>
    /// UseShellExecute makes the operating system open the path with the program associated with
    /// it, rather than running it as an executable.
    /// </summary>
    private void OpenLogFile()
    {
        Process process = new();
        process.StartInfo = new ProcessStartInfo(_logFilePath)
        {
            UseShellExecute = true
        };

        process.Start();
    }
}
