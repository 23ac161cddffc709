using solroFen.Studio.Core.Contract.Context;

namespace solroFen.Studio.Core.Contract.Commands
{
	/// <summary>
	/// Keeps the enabled state of the commands in step with the studio context: whenever the
	/// context changes, the commands are asked again whether they can execute.
	/// </summary>
	public class Commanding
	{
		public Commanding(StudioContext context)
		{
			context.PropertyChanged += (sender, e) => System.Windows.Input.CommandManager.InvalidateRequerySuggested();
		}
	}
}
