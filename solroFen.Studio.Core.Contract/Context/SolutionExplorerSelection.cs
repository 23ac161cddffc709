namespace solroFen.Studio.Core.Contract.Context
{
	/// <summary>
	/// The kind of the items selected in the solution explorer.
	/// </summary>
	public enum SolutionExplorerSelection
	{
		Solution,
		Project,
		Folder,
		File,

		/// <summary>
		/// Items of different kinds.
		/// </summary>
		Mixed,
	}
}
