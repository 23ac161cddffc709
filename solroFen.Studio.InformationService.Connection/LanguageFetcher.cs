/*
 * Lists the languages offered at login and wraps each one as a localization language tied to the
 * given solution. The request carries no session ID, so no login is needed first.
 */
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Entities.Localization;
using solroFen.Studio.Core.Entities.SolutionItems;
using VellaLio;
using Language = solroFen.Studio.Core.Entities.Localization.Language;

namespace solroFen.Studio.InformationService.Connection;

public class LanguageFetcher
{
    public async Task<FetchLanguagesResult> FetchLanguagesAsync(IWSWeb channel, Solution solution)
    {
        var response = await channel.GetLoginLanguageListAsync(new GetLoginLanguageListRequest());
        // The projection is lazy: the service objects are converted when the result is enumerated,
        // not here.
        var lanes = response.Result.Select(l => new Language(solution)
        {
            LanguageName = l.LanguageName,
            RegionName = l.RegionName,
            LanguageCode = l.LanguageCode,
            RegionCode = l.RegionCode
        });
        return new FetchLanguagesResult(lanes);
    }

    private static async Task LogSystemLanguages(IWSWeb channel)
    {
        var response = await channel.GetSystemLanguageListAsync(new GetSystemLanguageListRequest());
        var systemLanguages = response.Result;
        foreach (var language in systemLanguages)
        {
        }
    }
}
