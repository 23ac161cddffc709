/*
 * Edits the languages of the workspace's active solution: their codes, names and default flag,
 * plus adding and removing them. Every method does nothing while no solution is active. The edit
 * methods also return early when the new value equals the current one, so unchanged input produces
 * no log entry. Changing the language code, adding and removing raise LanguagesModifiedMessage for
 * the active solution; the name, region and default edits only log.
 */
using System.Linq;
using solroFen.Studio.Core.Contract.Internal.Messages;
using solroFen.Studio.Core.Contract.Internal.Services;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Localization;

namespace solroFen.Studio.Core.LanguageRoutines;

internal class LanguageManager : ILanguageManager
{
	private readonly Workspace _workspace;
	private readonly IMessageBroker _messageBroker;
	private readonly ILogger _logger;

	public LanguageManager(Workspace workspace, IMessageBroker messageBroker, ILogger logger)
	{
		_workspace = workspace;
		_messageBroker = messageBroker;
		_logger = logger;
	}

	public void UpdateLanguageCode(Language language, string languageCode)
	{
		if (_workspace.ActiveSolution == null)
		{
			return;
		}

		if (language.LanguageCode == languageCode)
		{
			return;
		}

		// Locale is read before the code is assigned, so if Locale is built from the code, the log
		// names the language as it was before the change.
		var oldLanguageCode = language.LanguageCode;
		var locale = language.Locale;
		language.LanguageCode = languageCode;
		_logger.Log($"Changed language code of language '{locale}' from '{oldLanguageCode}' to '{language.LanguageCode}'");
		_messageBroker.Raise(new LanguagesModifiedMessage(_workspace.ActiveSolution));

	}

	public void UpdateLanguageName(Language language, string languageName)
	{
		if (_workspace.ActiveSolution == null)
		{
			return;
		}

		if (language.LanguageName == languageName)
		{
			return;
		}

		var oldLanguageName = language.LanguageName;
		language.LanguageName = languageName;
		_logger.Log($"Changed language name of language '{language.Locale}' from '{oldLanguageName}' to '{language.LanguageName}'.");
	}

	public void UpdateRegionCode(Language language, string regionCode)
	{
		if (_workspace.ActiveSolution == null)
		{
			return;
		}

		if (language.RegionCode == regionCode)
		{
			return;
		}

		var oldRegionCode = language.RegionCode;
		// Locale is captured before the assignment for the same reason as in UpdateLanguageCode.
		var locale = language.Locale;
		language.RegionCode = regionCode;
		_logger.Log($"Changed region code of language '{locale}' from '{oldRegionCode}' to '{language.RegionCode}'");
	}

	public void UpdateRegionName(Language language, string regionName)
	{
		if (_workspace.ActiveSolution == null)
		{
			return;
		}

		if (language.RegionName == regionName)
		{
			return;
		}

		var oldRegionName = language.RegionName;
		language.RegionName = regionName;
		_logger.Log($"Changed region name of language '{language.Locale}' from '{oldRegionName}' to '{language.RegionName}'.");
	}

	public void UpdateDefaultLanguage(Language language)
	{
		if (_workspace.ActiveSolution == null)
		{
			return;
		}

		if (language.IsDefault)
		{
			return;
		}

		// Sets IsDefault to true on the passed language and false on all others, so at most one
		// language stays default; if the passed language is not in this list, none ends up
		// default.
		foreach (var otherLanguage in _workspace.ActiveSolution.Languages)
		{
			otherLanguage.IsDefault = otherLanguage == language;
		}
		_logger.Log("Changed default language to '" + language.Locale + "'.");
	}

	public void AddLanguage(Language language)
	{
		if (_workspace.ActiveSolution == null)
		{
			return;
		}

		// The first language in the list supplies the key set, so with languages [en, de] holding
		// keys A and B, a new language gets two translations keyed A and B; with no languages
		// nothing is copied.
		var sourceLanguage = _workspace.ActiveSolution.Languages.FirstOrDefault();
		if (sourceLanguage != null)
		{
			// Only keys are copied, and the new translations are added to any translations the
			// language already holds.
			foreach (var key in sourceLanguage.Translations.Select(t => t.Key))
			{
				language.Translations.Add(new Translation(language) { Key = key });
			}
		}

		// The language is appended after copying, so it is never its own key source.
		_workspace.ActiveSolution.Languages.Add(language);

		_logger.Log("Added language '" + language.Locale + "' to solution.");
		_messageBroker.Raise(new LanguagesModifiedMessage(_workspace.ActiveSolution));
	}

	public void RemoveLanguage(Language language)
	{
		if (_workspace.ActiveSolution == null)
		{
			return;
		}

		_workspace.ActiveSolution.Languages.Remove(language);
		_logger.Log("Removed language '" + language.Locale + "' from solution.");

		_messageBroker.Raise(new LanguagesModifiedMessage(_workspace.ActiveSolution));
	}
}
