namespace solroFen.Studio.Core.Contract.Context
{
	/// <summary>
	/// The state of the studio that decides which menus and commands apply. A change in any part
	/// is raised as a change of that part (Docking or SolutionExplorer).
	/// </summary>
	public class StudioContext : ObservableObject
	{
		public StudioContext()
		{
			Docking.PropertyChanged += (sender, e) => RaisePropertyChanged(nameof(Docking));
			SolutionExplorer.PropertyChanged += (sender, e) => RaisePropertyChanged(nameof(SolutionExplorer));
		}

		public DockingContext Docking { get; } = new();

		public SolutionExplorerContext SolutionExplorer { get; } = new();
	}
}
