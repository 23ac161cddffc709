using solroFen.Studio.Core.Contract.Issues;

namespace solroFen.Studio.Core.Contract.ExtensionPoints
{
	/// <summary>
	/// Implemented by components that contribute analyzers.
	/// </summary>
	public interface IAnalyzerContributor
	{
		void RegisterAnalyzers(IAnalyzerRegistry registry);

		void UnregisterAnalyzers(IAnalyzerRegistry registry);
	}
}
