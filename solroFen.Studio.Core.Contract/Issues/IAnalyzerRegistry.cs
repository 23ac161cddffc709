using solroFen.Studio.Core.Entities.Issues;

namespace solroFen.Studio.Core.Contract.Issues
{
	/// <summary>
	/// Allows to register and unregister <see cref="IAnalyzer"/> instances.
	/// </summary>
	public interface IAnalyzerRegistry
	{
		/// <summary>
		/// Analyzers are later unregistered by id, so each id should be unique.
		/// </summary>
		void RegisterAnalyzer(IAnalyzer analyzer);
		void UnregisterAnalyzer(string id);
	}
}
