using System.Windows;

namespace solroFen.Studio.Core.Contract.Controls
{
	/// <summary>
	/// Base of the windows of the studio.
	/// </summary>
	public class StudioWindow : Window
	{
	}
}
