/*
 * Fetches at most a given number of entities of one class, with the chosen attributes, inside a
 * login session of its own. The request pairs a class-name filter with a size limit and an
 * attribute list. The reply is flattened into attribute name-value entries, and the session is
 * closed in the finally block once it was opened. Failures come back as a result carrying the
 * exception.
 */
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Entities.External;
using solroFen.Studio.Core.Entities.SolutionItems;
using VellaLio;

namespace solroFen.Studio.InformationService.Connection;

public class EntityFetcher
{
    private readonly SessionManager _sessionManager;

    public EntityFetcher(SessionManager sessionManager)
    {
        _sessionManager = sessionManager;
    }
    public async Task<FetchEntitiesResult> FetchFirstEntitiesOfClassAsync(SolutionSettings solutionSettings, IWSWeb channel, string className, string[] attributes, int limit)
    {
        string? sessionId = null;
        try
        {
            sessionId = await _sessionManager.OpenSessionAsync(solutionSettings, channel);

            var request = new SelectEntityListHandleAndGetDataRequest();
            request.SessionID = sessionId;
            // A single class filter restricts the list to entities of the given class name;
            // LimitSize caps how many rows are returned.
            request.Filters = new BaseFilter[]
            {
                new SimpleClassFilter
                {
                    Classname = className
                }

            };
            request.Request = new EntityListRequest
            {
                LimitSize = limit,
                ComplexAttributeNames = attributes
            };

            var response = await channel.SelectEntityListHandleAndGetDataAsync(request);
            var entities = ConvertResponse(response.Result);

            return new FetchEntitiesResult(entities);
        }
        catch (Exception ex)
        {
            return new FetchEntitiesResult(ex);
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
    /// Builds one entity per returned row and keeps the row order. A row with no attributes still
    /// produces an entity, with nothing copied into it.
    /// </summary>
    private static List<ExternalEntity> ConvertResponse(EntityListData entityListData)
    {
        var result = new List<ExternalEntity>();
        foreach (var pitEntity in entityListData.EntityDataArray)
        {
            var entity = new ExternalEntity();
            result.Add(entity);
            if (pitEntity.Attributes != null)
            {
                foreach (var pitAttribute in pitEntity.Attributes)
                {
                    entity.Attributes[pitAttribute.Name] = pitAttribute.Value;
                }
            }
        }

        return result;
    }
}
