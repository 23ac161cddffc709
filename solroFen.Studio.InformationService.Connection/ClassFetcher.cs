/*
 * Downloads the descriptor of every class the service reports, all within one login session. The
 * public method opens the session, asks for all class names, then requests descriptors one class
 * at a time while reporting progress. It closes the session in a finally block whether loading
 * succeeded or not, and turns any failure into a result carrying the exception.
 */
using solroFen.Studio.InformationService.Contract;
using solroFen.Studio.Core.Entities.SolutionItems;
using VellaLio;

namespace solroFen.Studio.InformationService.Connection;

public class ClassFetcher
{
    private readonly SessionManager _sessionManager;

    public ClassFetcher(SessionManager sessionManager)
    {
        _sessionManager = sessionManager;
    }
    public async Task<FetchEntityDescriptorResult> FetchEntityDescriptorsAsync(SolutionSettings solutionSettings, IWSWeb channel, CancellationToken token, IProgress<double> progress)
    {
        // Stays null until login succeeds, so the finally block closes a session only if one was
        // really opened.
        string? sessionId = null;
        try
        {
            sessionId = await _sessionManager.OpenSessionAsync(solutionSettings, channel);

            var allClassNamesRequest = new GetAllClassNamesRequest() { SessionID = sessionId };
            var namesResponse = await channel.GetAllClassNamesAsync(allClassNamesRequest);
            var classNames = namesResponse.Result;

            var entityDescriptors = await LoadEntityDescriptorsAsync(sessionId, classNames, channel, token, progress);
            return new FetchEntityDescriptorResult(entityDescriptors);
        }
        catch (Exception ex)
        {
            return new FetchEntityDescriptorResult(ex);
        }
        finally
        {
            if (sessionId != null)
            {
                await _sessionManager.CloseSessionAsync(channel, sessionId);
            }
        }
    }

    /// <summary>
    /// Returns descriptors in class-name order. Cancellation is checked after each request, so a
    /// cancelled run returns the descriptors fetched so far, including the one just loaded.
    /// </summary>
    private async Task<IEnumerable<EntityDescriptor>> LoadEntityDescriptorsAsync(string sessionId, string[] classNames, IWSWeb? channel, CancellationToken token, IProgress<double> progress)
    {
        if (channel == null)
        {
            return Array.Empty<EntityDescriptor>();
        }

        var result = new List<EntityDescriptor>();
        var processed = 0;
        var total = classNames.Length;

        foreach (var name in classNames)
        {
            processed++;
            var descRequest = new GetEntityDescriptorRequest() { SessionID = sessionId, Classname = name };
            var descResponse = await channel.GetEntityDescriptorAsync(descRequest);
            var descriptor = descResponse.Result;
            result.Add(descriptor);

            // Progress is the fraction of classes done: with 4 classes, the first reports 0.25 and
            // the last reports 1.0. An empty name list never enters the loop, so there is no
            // division by zero.
            progress?.Report((double)processed / total);

            if (token.IsCancellationRequested)
            {
                break;
            }
        }

        return result.ToArray();
    }
}
