/*
 * Keeps settings as a JSON object in settings.json, in a "solroFen Studio" folder under My
 * Documents, and loads them into a key-to-value dictionary on first access. Reads fall back from
 * the stored value to the registered default and then to default(T), and each save rewrites the
 * whole file. A file watcher reloads the store when the file changes outside SaveSetting and then
 * raises SettingsChanged; saves are ignored while that event runs.
 */
using System;
using System.Collections.Generic;
using System.IO;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using solroFen.Studio.Core.Contract.ExtensionPoints;
using solroFen.Studio.Core.Contract.Services;

namespace solroFen.Studio.Core.Settings;

internal class SettingsProvider : ISettingsProvider, ISettingsRegistry
{
	public event EventHandler SettingsChanged;
	private readonly string _settingsFilePath =
		Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "solroFen Studio", _settingsFileName);
	private readonly Dictionary<string, ISettingsRegistration> _registrations = new Dictionary<string, ISettingsRegistration>();
	private readonly IPlatform _platform;
	private readonly FileSystemWatcher _watcher;
	private readonly JsonSerializerSettings _serializerSettings = new JsonSerializerSettings
	{
		Formatting = Formatting.Indented
	};
	private const string _settingsFileName = "settings.json";
	private bool _isSendingChangedEvent;
	/// <summary>
	/// Stays null until Store is first read, so only settings registered before that point get
	/// their defaults from InitializeStore.
	/// </summary>
	private Dictionary<string, object> _store = null;
	private Dictionary<string, object> Store
	{
		get
		{
			if (_store == null)
			{
				_store = LoadStore();
			}
			return _store;
		}
	}
	public SettingsProvider(IPlatform platform)
	{
		_platform = platform;
		// The watcher needs the folder, which does not exist before the first start.
		Directory.CreateDirectory(Path.GetDirectoryName(_settingsFilePath));
		_watcher = new FileSystemWatcher(Path.GetDirectoryName(_settingsFilePath));
		_watcher.Filter = _settingsFileName;
		_watcher.Changed += Watcher_Changed;
		_watcher.EnableRaisingEvents = true;
	}
	public void RegisterSetting<T>(string id, T defaultValue)
	{
		// Registering an existing id again replaces its earlier default.
		_registrations[id] = new SettingsRegistration<T>(id, defaultValue);
	}
	public void UnregisterSettings(string id)
	{
		_registrations.Remove(id);
	}
	private Dictionary<string, object> LoadStore()
	{
		if (!File.Exists(_settingsFilePath))
		{
			return InitializeStore();
		}
		// FileShare.ReadWrite lets this read open the file while another process still has it open
		// for writing.
		using (var fileStream = new FileStream(_settingsFilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
		using (var reader = new StreamReader(fileStream))
		{
			return JsonConvert.DeserializeObject<Dictionary<string, object>>(reader.ReadToEnd(), _serializerSettings) ?? InitializeStore();
		}
	}
	private Dictionary<string, object> InitializeStore()
	{
		Dictionary<string, object> store = [];
		foreach (var registration in _registrations)
		{
			store[registration.Key] = registration.Value.DefaultValue;
		}
		return store;
	}
	public T LoadSetting<T>(string key)
	{
		if (Store.TryGetValue(key, out var value))
		{
			// Array values come back from JSON as JArray and must be converted; other values not of
			// the requested type (a number read as long, an object as JObject) are converted as well.
			if (value is JArray jArray)
			{
				return jArray.ToObject<T>();
			}
			return value is null or T ? (T)value : JToken.FromObject(value).ToObject<T>();
		}
		if (_registrations.TryGetValue(key, out var registration))
		{
			// The cast requires T to match the type given when the setting was registered.
			return (T)registration.DefaultValue;
		}
		return default;
	}
	public void SaveSetting<T>(string key, T value)
	{
		if (_isSendingChangedEvent) return;
		// Unchanged values skip the write; for example, a stored 5 read back from JSON as a long
		// converts to int 5 and equals a new 5.
		if (object.Equals(LoadSetting<T>(key), value)) return;
		Store[key] = value;
		var json = JsonConvert.SerializeObject(_store, _serializerSettings);

		// The watcher is off during the write so that this process's own save does not trigger a
		// reload and SettingsChanged.
		_watcher.EnableRaisingEvents = false;
		File.WriteAllText(_settingsFilePath, json);
		_watcher.EnableRaisingEvents = true;
	}
	private void Watcher_Changed(object sender, FileSystemEventArgs e)
	{
		_platform.OnMainThread(() =>
		{
			_store = LoadStore();
			// While handlers run, SaveSetting returns at once, so handlers that save settings
			// cannot write the file back.
			_isSendingChangedEvent = true;
			SettingsChanged?.Invoke(this, EventArgs.Empty);
			_isSendingChangedEvent = false;
		});
	}
}
