/*
 * Declares how translations are handled per language: creating one from text and an optional
 * value, adding or removing it with a bool result, and updating its key or nullable value.
 */
using solroFen.Studio.Core.Entities.Localization;

namespace solroFen.Studio.Core.Contract.Internal.Services
{
    public interface ITranslationManager
    {
        Translation CreateTranslation(Language language, string text, string? value = null);

        void AddTranslation(Language language, Translation translation);

        bool RemoveTranslation(Language language, Translation translation);

        void UpdateKey(Translation translation, string key);

        void UpdateValue(Translation translation, string? value);
    }
}
