/*
 * Declares the operations on languages: adding and removing one, updating its language code,
 * language name, region code and region name separately, and choosing the default language.
 */
using solroFen.Studio.Core.Entities.Localization;

namespace solroFen.Studio.Core.Contract.Internal.Services
{
    public interface ILanguageManager
    {
        void AddLanguage(Language language);

        void UpdateLanguageCode(Language language, string languageCode);

        void UpdateLanguageName(Language language, string languageName);

        void UpdateRegionCode(Language language, string regionCode);

        void UpdateRegionName(Language language, string regionName);

        void UpdateDefaultLanguage(Language language);

        void RemoveLanguage(Language language);
    }
}
