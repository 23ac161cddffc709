/*
 * Plain record for one language: its id, its translation entries, language and country codes,
 * display names, and a default flag; strings start empty and translations start as an empty array,
 * so none of them is null.
 */
namespace solroFen.Studio.Core.FileStorage.DataClasses;

public class LanguageData
{
    public string Id { get; set; } = string.Empty;
    public TranslationData[] Translations { get; set; } = Array.Empty<TranslationData>();
    public string LanguageCode { get; set; } = string.Empty;
    public string CountryCode { get; set; } = string.Empty;
    public string LanguageName { get; set; } = string.Empty;
    public string RegionName { get; set; } = string.Empty;

    public bool IsDefault { get; set; }
}
