/*
 * Declares changing the webservice to the given address, username and password.
 */
namespace solroFen.Studio.Core.Contract.Internal.Services
{
    public interface IWebserviceChanger
    {
        Task ChangeWebserviceAsync(string url, string username, string password);
    }
}
