using System.Windows.Controls;

namespace solroFen.Studio.Core.Contract.Controls
{
	/// <summary>
	/// A text box of the studio.
	/// </summary>
	public class StudioTextBox : TextBox
	{
	}
}
