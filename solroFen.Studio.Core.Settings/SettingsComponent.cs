/*
 * Contributes the settings service: the component is named after its namespace, or an empty string
 * if that is null, and registers SettingsProvider under its own type and both settings interfaces.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.ExtensionPoints;
using solroFen.Studio.Core.Contract.Services;

namespace solroFen.Studio.Core.Settings;
public class SettingsComponent : IComponent, IServiceContributor
{
	public string Name => typeof(SettingsComponent).Namespace ?? string.Empty;

	public void RegisterServices(IServiceRegistry registry)
	{
		registry.RegisterService<SettingsProvider>();
		registry.RegisterService<ISettingsProvider, SettingsProvider>();
		registry.RegisterService<ISettingsRegistry, SettingsProvider>();
	}
}
