using System.Windows.Controls;

namespace solroFen.Studio.Core.Contract.Controls
{
	/// <summary>
	/// A single-line text field of the studio, such as the name field of the property explorer.
	/// </summary>
	public class StudioTextField : TextBox
	{
	}
}
