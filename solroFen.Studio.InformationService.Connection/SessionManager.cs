/*
 * Opens and closes web-service sessions. Opening logs in with the username and password from the
 * solution settings and returns the session ID that later requests and the matching close call
 * must carry.
 */
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Entities.SolutionItems;
using VellaLio;

namespace solroFen.Studio.InformationService.Connection;

public class SessionManager
{
    private readonly ILogger _logger;

    public SessionManager(ILogger logger)
    {
        _logger = logger;
    }

    public async Task<string> OpenSessionAsync(SolutionSettings solutionSettings, IWSWeb channel)
    {
        var request = new OpenSessionRequest
        {
            LogonData = new Logon
            {
                Username = solutionSettings.Username,
                Password = solutionSettings.Password,
                MetadataMode = false
            }
        };
        var response = await channel.OpenSessionAsync(request);
        return response.Result.Id;
    }

    /// <summary>
    /// Callers run this from a finally block, and only when an ID was obtained.
    /// </summary>
    public async Task CloseSessionAsync(IWSWeb channel, string sessionId)
    {
        var request = new CloseSessionRequest
        {
            SessionID = sessionId
        };
        await channel.CloseSessionAsync(request);
    }


}
