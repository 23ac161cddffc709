/*
 * Declares an asynchronous exit that yields a bool, and a forced exit.
 */
namespace solroFen.Studio.Core.Contract.Internal.Services
{
    public interface IExitRoutine
    {
        Task<bool> ExitAsync();

        void ForceExit();
    }
}
