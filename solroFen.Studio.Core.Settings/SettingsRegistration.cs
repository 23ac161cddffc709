/*
 * Holds a setting's id and typed default, and exposes the default as object so registrations of
 * different types fit in one dictionary.
 */
namespace solroFen.Studio.Core.Settings;
internal interface ISettingsRegistration
{
	object DefaultValue { get; }
}

internal class SettingsRegistration<T> : ISettingsRegistration
{
	public string Id { get; }
	public T DefaultValue { get; }
	object ISettingsRegistration.DefaultValue => DefaultValue;
	public SettingsRegistration(string id, T defaultValue)
	{
		Id = id;
		DefaultValue = defaultValue;
	}
}
