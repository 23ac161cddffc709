/*
 * Shows only the latest log message in one bindable Status string, because each call replaces the
 * previous text. A setting decides whether a timestamp is prefixed, and the platform's
 * OnMainThread performs the assignment.
 */
using solroFen.Studio.Core.Contract.Services;
using System;

namespace solroFen.Studio.Core.Shell.Status
{
    public class StatusBarViewModel : Contract.ObservableObject, ILogger
    {
        private readonly IPlatform _platform;
        private readonly ISettingsProvider _settingsProvider;
        private string _status = string.Empty;

        // consts
        private const string _dateFormatLogOutput = "HH:mm:ss";

        public StatusBarViewModel(IPlatform platform, ISettingsProvider settingsProvider)
        {
            _platform = platform;
            _settingsProvider = settingsProvider;
        }

        public string Status
        {
            get { return _status; }
            set { SetProperty(ref _status, value); }
        }

        public void Log(string message)
        {
            LogCore(message);
        }

        public void LogException(Exception exception, string message)
        {
            // Only the message and a pointer to the log file reach the status text; the exception
            // object itself is not shown.
            LogCore(message + " Open the log file for more detailed information about the exception.");
        }

        private void LogCore(string message)
        {
            // The setting is read on every call, so toggling it affects the next message without a
            // restart.
            if (_settingsProvider.LoadSetting<bool>("Logging.EnableTimestamp"))
            {
                // Local 24-hour time, for example "14:05:09 Import finished".
                var timeString = DateTime.Now.ToString(_dateFormatLogOutput);
                message = timeString + " " + message;
            }

            _platform.OnMainThread(() => Status = message);
        }
    }
}
