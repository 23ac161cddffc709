/*
 * Plugs the language routines into the host by registering one implementation each for the
 * language and translation manager interfaces.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.ExtensionPoints;
using solroFen.Studio.Core.Contract.Internal.Services;

namespace solroFen.Studio.Core.LanguageRoutines;

public class LanguageRoutinesComponent : IComponent, IServiceContributor
{
	/// <summary>
	/// Uses the namespace as the name, or an empty string if the type has none.
	/// </summary>
	public string Name => typeof(LanguageRoutinesComponent).Namespace ?? string.Empty;

	public void RegisterServices(IServiceRegistry registry)
	{
		registry.RegisterService<ILanguageManager, LanguageManager>();
		registry.RegisterService<ITranslationManager, TranslationManager>();
	}
}
