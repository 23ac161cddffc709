using System.Windows.Controls;

namespace solroFen.Studio.Core.Contract.Controls
{
	/// <summary>
	/// A button of the studio.
	/// </summary>
	public class StudioButton : Button
	{
	}
}
