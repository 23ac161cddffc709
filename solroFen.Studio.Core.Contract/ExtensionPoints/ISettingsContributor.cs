namespace solroFen.Studio.Core.Contract.ExtensionPoints
{
	/// <summary>
	/// Implemented by components that contribute settings.
	/// </summary>
	public interface ISettingsContributor
	{
		void RegisterSettings(ISettingsRegistry registry);

		void UnregisterSettings(ISettingsRegistry registry);
	}
}
