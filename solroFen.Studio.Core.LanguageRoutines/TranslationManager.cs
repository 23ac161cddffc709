/*
 * Creates, adds, removes and edits translations within a language. Each change that takes effect
 * logs and raises LanguagesModifiedMessage. Creation and adding target language.Solution and do
 * not check for an active solution. Removal and edits require one and report the active solution
 * instead.
 */
using System.Linq;
using solroFen.Studio.Core.Contract.Internal.Messages;
using solroFen.Studio.Core.Contract.Internal.Services;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Localization;

namespace solroFen.Studio.Core.LanguageRoutines;

internal class TranslationManager : ITranslationManager
{
	private readonly Workspace _workspace;
	private readonly INameGenerator _nameGenerator;
	private readonly IMessageBroker _messageBroker;
	private readonly ILogger _logger;

	public TranslationManager(Workspace workspace, INameGenerator nameGenerator, IMessageBroker messageBroker, ILogger logger)
	{
		_workspace = workspace;
		_nameGenerator = nameGenerator;
		_messageBroker = messageBroker;
		_logger = logger;
	}

	public Translation? CreateTranslation(Language language, string key, string? value = null)
	{
		// Keys are unique only within one language; a duplicate key yields null and leaves the
		// list untouched.
		if (language.Translations.FirstOrDefault(t => t.Key == key) != null)
		{
			return null;
		}

		// A null value is stored as an empty string.
		var translation = new Translation(language) { Key = key, Value = value ?? string.Empty };
		language.Translations.Add(translation);

		_messageBroker.Raise(new LanguagesModifiedMessage(language.Solution));
		_logger.Log($"Created translation '{translation}' for language '{language.Locale}'.");

		return translation;
	}

	public void AddTranslation(Language language, Translation translation)
	{
		// The duplicate check uses Contains, not keys, so a different translation object with an
		// existing key is still added.
		if (language.Translations.Contains(translation))
		{
			return;
		}

		language.Translations.Add(translation);

		_messageBroker.Raise(new LanguagesModifiedMessage(language.Solution));
		_logger.Log($"Added translation '{translation}' to language '{language.Locale}'.");
	}

	public bool RemoveTranslation(Language language, Translation translation)
	{
		if (_workspace.ActiveSolution == null)
		{
			return false;
		}

		// Returns false both when no solution is active and when the translation was not in the
		// list; only a real removal raises the message.
		if (language.Translations.Remove(translation) == false)
		{
			return false;
		}

		_messageBroker.Raise(new LanguagesModifiedMessage(_workspace.ActiveSolution));
		_logger.Log($"Removed translation '{translation}' for language '{language.Locale}'.");
		return true;
	}

	public void UpdateKey(Translation translation, string key)
	{
		if (_workspace.ActiveSolution == null)
		{
			return;
		}

		if (translation.Key == key)
		{
			return;
		}

		// The query includes this translation's own current key and is enumerated by the generator
		// before the key is reassigned.
		var existingKeys = translation.Language.Translations.Select(t => t.Key);
		// The generator receives the requested key, the keys already present in this language and
		// the "{0}{1}" format, and its result becomes the new key. This can differ from the
		// requested key.
		var newKey = _nameGenerator.GenerateUniqueName(key, existingKeys, null, "{0}{1}");

		var oldKey = translation.Key;
		translation.Key = newKey;

		_logger.Log($"Updated translation key from '{oldKey}' to '{translation.Key}' for language '{translation.Language.Locale}'.");
		_messageBroker.Raise(new LanguagesModifiedMessage(_workspace.ActiveSolution));
	}

	public void UpdateValue(Translation translation, string value)
	{
		if (_workspace.ActiveSolution == null)
		{
			return;
		}

		if (translation.Value == value)
		{
			return;
		}

		var oldValue = translation.Value;
		translation.Value = value;

		_logger.Log($"Updated value of translation '{translation}' from '{oldValue}' to '{value}' for language '{translation.Language.Locale}'.");

		_messageBroker.Raise(new LanguagesModifiedMessage(_workspace.ActiveSolution));
	}
}
