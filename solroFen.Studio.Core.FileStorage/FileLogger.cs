/*
 * Appends timestamped lines to a per-session log file under the user's Documents folder. Each
 * logger instance creates its own file, named from its creation time. Construction creates the
 * file, logs its path, then removes .log files whose last write is more than 14 whole days old.
 * Each write is dispatched through the platform's main-thread call. If the current file has
 * vanished, a new session file is created, and each line is appended in its own open/close cycle.
 * OpenLogFile hands the current path to the shell.
 */
using System.Diagnostics;
using solroFen.Studio.Core.Contract.Services;

namespace solroFen.Studio.Core.FileStorage;

public class FileLogger : ILogger, IFileLogger
{
   public string LogFilePath { get; private set; }
#pragma warning disable IDE1006 // Naming Styles
   /// <summary>
   /// Compared against TimeSpan.Days, which counts whole days. A file 14 days and 23 hours old is
   /// kept; it takes 15 full days to be deleted.
   /// </summary>
   private const int _maxAgeInDays = 14;
   private const string _logFileExtension = ".log";
   private const string _dateFormatLogOutput = "dd/MM/yyyy HH:mm:ss";
   /// <summary>
   /// Names resolve to the second, so files created within the same second get the same name.
   /// </summary>
   private const string _dateFormatFileName = "yyyyMMdd_HHmmss";
   private readonly string _logFolderPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "solroFen Studio", "logs");
#pragma warning restore IDE1006
   private readonly IPlatform _platform;

   public FileLogger(IPlatform platform)
   {
      _platform = platform;
      // The file must exist before the first Log call, and cleanup runs after it. Because the new
      // file's last write time is now, cleanup never deletes it.
      LogFilePath = CreateSessionLogFile();
      Log($"Created session log file: {LogFilePath}");
      DeleteOldLogFiles();
   }

   public void Log(string message)
   {
      LogCore(message);
   }

   public void LogException(Exception exception, string message)
   {
      LogCore($"{message} --> {exception}");
   }

   private void LogCore(string message)
   {
      _platform.OnMainThread(() =>
      {
         // If the file was removed since the last write, a fresh session file replaces it and the
         // switch is itself logged through Log.
         EnsureLogFileExistence();

         string date = DateTime.Now.ToString(_dateFormatLogOutput);

         using StreamWriter writer = new(LogFilePath, true);
         writer.WriteLine($"[{date}] {message}");
      });
   }

   private void EnsureLogFileExistence()
   {
      if (!File.Exists(LogFilePath))
      {
         LogFilePath = CreateSessionLogFile();
         Log($"Created session log file: {LogFilePath}");
      }
   }

   private string CreateSessionLogFile()
   {
      if (!Directory.Exists(_logFolderPath))
      {
         Directory.CreateDirectory(_logFolderPath);
      }

      string logFilePath = Path.Combine(_logFolderPath, $"{DateTime.Now.ToString(_dateFormatFileName)}{_logFileExtension}");

      // CreateText creates or truncates the file, and disposing the writer at once leaves an empty
      // file on disk.
      using var file = File.CreateText(logFilePath);
      return logFilePath;
   }

   private void DeleteOldLogFiles()
   {
      if (!Directory.Exists(_logFolderPath))
      {
         return;
      }

      var files = Directory.EnumerateFiles(_logFolderPath, $"*{_logFileExtension}");
      foreach (var file in files)
      {
         DateTime lastWriteTime = File.GetLastWriteTime(file);

         if ((DateTime.Now - lastWriteTime).Days > _maxAgeInDays)
         {
            File.Delete(file);
         }
      }
   }

   public void OpenLogFile()
   {
      Process fileopener = new()
      {
         StartInfo = new ProcessStartInfo(LogFilePath)
         {
            UseShellExecute = true
         }
      };

      // UseShellExecute lets the operating system open the .log path with whatever program is
      // associated with that extension.
      fileopener.Start();
   }
}
