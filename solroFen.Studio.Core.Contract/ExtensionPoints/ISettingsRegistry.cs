namespace solroFen.Studio.Core.Contract.ExtensionPoints
{
	/// <summary>
	/// Registry of the settings and their default values.
	/// </summary>
	public interface ISettingsRegistry
	{
		void RegisterSetting<T>(string id, T defaultValue);

		void UnregisterSettings(string id);
	}
}
