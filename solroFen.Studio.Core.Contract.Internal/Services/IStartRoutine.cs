/*
 * Declares showing the start window and starting, both asynchronously.
 */
namespace solroFen.Studio.Core.Contract.Internal.Services
{
    public interface IStartRoutine
    {
        Task ShowStartWindowAsync();

        Task StartAsync();
    }
}
