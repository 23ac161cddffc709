using solroFen.Studio.Core.Entities.SolutionItems;

namespace solroFen.Studio.Core.Contract.Context
{
	/// <summary>
	/// The state of the selection in the solution explorer.
	/// </summary>
	public class SolutionExplorerContext : ObservableObject
	{
		private int _count;
		private Project? _selectedProject;
		private SolutionExplorerSelection _selection;

		/// <summary>
		/// Gets or sets the number of selected items.
		/// </summary>
		public int Count
		{
			get => _count;
			set => SetProperty(ref _count, value);
		}

		/// <summary>
		/// Gets or sets the one project the selection belongs to; null when it spans several or
		/// none.
		/// </summary>
		public Project? SelectedProject
		{
			get => _selectedProject;
			set => SetProperty(ref _selectedProject, value);
		}

		public SolutionExplorerSelection Selection
		{
			get => _selection;
			set => SetProperty(ref _selection, value);
		}
	}
}
