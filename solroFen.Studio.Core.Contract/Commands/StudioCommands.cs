using System.Windows.Input;

namespace solroFen.Studio.Core.Contract.Commands
{
	/// <summary>
	/// Routed commands that the views handle themselves through command bindings.
	/// </summary>
	public static class StudioCommands
	{
		public static RoutedCommand OpenSolution { get; } = new(nameof(OpenSolution), typeof(StudioCommands), new InputGestureCollection { new KeyGesture(Key.O, ModifierKeys.Control) });

		public static RoutedCommand Exit { get; } = new(nameof(Exit), typeof(StudioCommands));

		/// <summary>
		/// Starts renaming the selected item.
		/// </summary>
		public static RoutedCommand BeginEdit { get; } = new(nameof(BeginEdit), typeof(StudioCommands), new InputGestureCollection { new KeyGesture(Key.F2) });
	}
}
