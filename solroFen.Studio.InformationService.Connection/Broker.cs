/*
 * Serves language, entity and class-descriptor requests against the web service whose URL is in a
 * solution's settings. Each public method builds a new channel factory from that URL, creates one
 * channel, hands it to the matching fetcher and closes the factory once the fetcher returns. Any
 * failure along that path is caught and returned inside the result object instead of being thrown,
 * so callers check the result rather than wrap calls in try blocks.
 */
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Entities.External;
using solroFen.Studio.Core.Entities.Localization;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.InformationService.Contract;

namespace solroFen.Studio.InformationService.Connection;

public class Broker : IExternalDataSource, IEntityDescriptorFetcher
{
    private readonly ClassFetcher _classFetcher;
    private readonly EntityFetcher _entityFetcher;
    private readonly LanguageFetcher _languageFetcher;

    public Broker
    (
        ClassFetcher classFetcher,
        EntityFetcher entityFetcher,
        LanguageFetcher languageFetcher
    )
    {
        _classFetcher = classFetcher;
        _entityFetcher = entityFetcher;
        _languageFetcher = languageFetcher;
    }

    /// <summary>
    /// Language listing takes the whole solution, not just its settings, because each fetched
    /// language is built against that solution.
    /// </summary>
    public async Task<FetchLanguagesResult> FetchLanguagesAsync(Solution solution)
    {
        try
        {
            var channelFactory = EstablishChannel(solution.Settings);
            var channel = channelFactory.CreateChannel();
            var result = await _languageFetcher.FetchLanguagesAsync(channel, solution);
            channelFactory.Close();
            return result;
        }
        catch (Exception ex)
        {
            return new FetchLanguagesResult(ex);
        }
    }

    public async Task<FetchEntitiesResult> FetchFirstEntitiesOfClassAsync
    (
        SolutionSettings solutionSettings,
        string className,
        string[] attributes,
        int limit
    )
    {
        try
        {
            var channelFactory = EstablishChannel(solutionSettings);
            var channel = channelFactory.CreateChannel();
            // Drops null and empty attribute names before the request: for example ["Name", "",
            // null, "Code"] becomes ["Name", "Code"]. A null array throws here and comes back as a
            // failed result.
            var validAttributes = attributes
                .Where(a => !string.IsNullOrEmpty(a))
                .ToArray();
            var result = await _entityFetcher.FetchFirstEntitiesOfClassAsync
                (solutionSettings, channel, className, validAttributes, limit);
            channelFactory.Close();
            return result;
        }
        catch (Exception ex)
        {
            return new FetchEntitiesResult(ex);
        }
    }

    /// <summary>
    /// Binds the service contract to the URL from settings; which binding is used depends on that
    /// URL's scheme.
    /// </summary>
    private static System.ServiceModel.ChannelFactory<VellaLio.IWSWeb> EstablishChannel(SolutionSettings solutionSettings)
    {
        var uri = solutionSettings.WebServiceUrl;
        var binding = CreateBinding(uri);
        var endpoint = new System.ServiceModel.EndpointAddress(uri);
        return new System.ServiceModel.ChannelFactory<VellaLio.IWSWeb>(binding, endpoint);
    }

    private static System.ServiceModel.Channels.Binding CreateBinding(string uri)
    {
        // Both branches allow five minutes for sending and receiving and raise the message and
        // buffer limits to int.MaxValue, so large replies such as full descriptor lists are not
        // rejected at the default size limit.
        var timeout = TimeSpan.FromMinutes(5);
        // A case-insensitive "https" prefix selects the transport-secured binding; any other URL
        // gets the plain HTTP binding.
        if (uri.StartsWith("https", StringComparison.OrdinalIgnoreCase))
        {
            return new System.ServiceModel.BasicHttpsBinding
            {
                MaxReceivedMessageSize = int.MaxValue,
                MaxBufferSize = int.MaxValue,
                SendTimeout = timeout,
                ReceiveTimeout = timeout
            };
        }

        return new System.ServiceModel.BasicHttpBinding
        {
            MaxReceivedMessageSize = int.MaxValue,
            MaxBufferSize = int.MaxValue,
            SendTimeout = timeout,
            ReceiveTimeout = timeout
        };
    }

    /// <summary>
    /// Passes the token and progress sink through unchanged; a cancelled load returns a partial
    /// descriptor list, not an exception.
    /// </summary>
    public async Task<FetchEntityDescriptorResult> FetchEntityDescriptorsAsync(SolutionSettings solutionSettings, CancellationToken token, IProgress<double> progress)
    {
        try
        {
            var channelFactory = EstablishChannel(solutionSettings);
            var channel = channelFactory.CreateChannel();

            var result = await _classFetcher.FetchEntityDescriptorsAsync(solutionSettings, channel, token, progress);
            channelFactory.Close();

            return result;
        }
        catch (Exception ex)
        {
            return new FetchEntityDescriptorResult(ex);
        }
    }
}
