using solroFen.Studio.Core.Entities.SolutionItems;
using System.Threading.Tasks;

namespace solroFen.Studio.Core.Contract.Services
{
	/// <summary>
	/// Interface that defines a service that can bring external data entries to the application.
	/// </summary>
	public interface IExternalDataSource
	{
		/// <summary>
		/// Fetches the first entities of the specified class.
		/// </summary>
		/// <param name="solutionSettings">The solution settings defining how to fetch the entities.</param>
		/// <param name="className">The name of the class to fetch the entities for.</param>
		/// <param name="attributes">The attributes to fetch for the entities.</param>
		/// <param name="limit">The limit of entities to fetch.</param>
		/// <returns>The fetched entities.</returns>
		Task<FetchEntitiesResult> FetchFirstEntitiesOfClassAsync(SolutionSettings solutionSettings, string className, string[] attributes, int limit);

		/// <summary>
		/// Fetches the languages available on the specified solution.
		/// </summary>
		/// <param name="solution">The solution to fetch the languages of.</param>
		/// <returns>The fetch languages result, containing the languages a in case of success, and an error in case of failure.</returns>
		Task<FetchLanguagesResult> FetchLanguagesAsync(Solution solution);
	}
}
