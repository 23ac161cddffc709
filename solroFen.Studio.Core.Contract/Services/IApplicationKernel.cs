using System;
using System.Collections.Generic;
using solroFen.Studio.Core.Contract.Presentation;
using solroFen.Studio.Core.Contract.Repositories;
using solroFen.Studio.Core.Contract.Workflow;

namespace solroFen.Studio.Core.Contract.Services
{
	/// <summary>
	/// A kernel that manages application services.
	/// </summary>
	public interface IApplicationKernel
	{
		/// <summary>
		/// Resolves a service that implements the specified contract type.
		/// </summary>
		/// <typeparam name="TContract">The contract type.</typeparam>
		/// <param name="parameters">Parameters to be used in the process of resolving an object.</param>
		/// <returns>The service instance, or null if not found.</returns>
		TContract Resolve<TContract>(params object[] parameters) where TContract : class;

		/// <summary>
		/// Resolves a service that implements the specified contract type.
		/// </summary>
		/// <param name="contractType">The contract type.</param>
		/// <param name="parameters">Parameters to be used in the process of resolving an object.</param>
		/// <returns>The service instance, or null if not found.</returns>
		object Resolve(Type contractType, params object[] parameters);

		/// <summary>
		/// Resolves services that implement the specified contract type.
		/// </summary>
		/// <typeparam name="TContract">The contract type.</typeparam>
		/// <returns>The service instances, or null if not found.</returns>
		IEnumerable<TContract> ResolveAll<TContract>() where TContract : class;
	}
}
