namespace solroFen.Studio.Core.Contract.Extensions;

public static class TaskExtensions
{
    /// <summary>
    /// Starts watching the task without making the caller wait. A failure is rethrown on the
    /// caller's synchronization context (the UI thread), where the application's handler for
    /// unhandled exceptions reports it.
    /// </summary>
    public static async void FireAndForget(this Task task)
    {
        await task;
    }
}
