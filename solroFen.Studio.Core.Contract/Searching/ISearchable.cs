namespace solroFen.Studio.Core.Contract.Searching
{
	/// <summary>
	/// An item that a search box can filter.
	/// </summary>
	public interface ISearchable
	{
		bool MatchesFilter(string filter);
	}
}
