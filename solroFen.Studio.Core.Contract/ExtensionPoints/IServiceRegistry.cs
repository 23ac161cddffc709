using solroFen.Studio.Core.Contract.Services;

namespace solroFen.Studio.Core.Contract.ExtensionPoints
{
	/// <summary>
	/// Collects the services of the components. A later registration of the same contract wins
	/// over an earlier one.
	/// </summary>
	public interface IServiceRegistry
	{
		/// <summary>
		/// Registers a singleton implementation for a contract.
		/// </summary>
		void RegisterService<TContract, TImplementation>()
			where TContract : class
			where TImplementation : class, TContract;

		/// <summary>
		/// Registers a singleton under its own type.
		/// </summary>
		void RegisterService<T>() where T : class;

		/// <summary>
		/// Registers an existing instance under the contract type.
		/// </summary>
		void RegisterService<TContract>(TContract instance) where TContract : class;

		/// <summary>
		/// Registers a type that is created anew on every resolve.
		/// </summary>
		void RegisterTransient<T>() where T : class;

		/// <summary>
		/// Builds the kernel from the registrations made so far.
		/// </summary>
		IApplicationKernel BuildDependencyGraph();
	}
}
