using solroFen.Studio.Core.Entities.Workflow;
using System;

namespace solroFen.Studio.Core.Contract.Services
{
    /// <summary>
    /// Defines a service that accepts log entries.
    /// </summary>
    public interface ILogger
    {
        /// <summary>
        /// Logs a message.
        /// </summary>
        /// <param name="message">The message to log.</param>
        void Log(string message);

        /// <summary>
        /// Logs a message and an exception.
        /// </summary>
        /// <param name="exception">The exception to log.</param>
        /// <param name="message">The message to log.</param>
        void LogException(Exception exception, string message);
    }
}
