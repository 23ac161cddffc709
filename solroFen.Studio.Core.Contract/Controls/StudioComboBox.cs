using System.Windows.Controls;

namespace solroFen.Studio.Core.Contract.Controls
{
	/// <summary>
	/// A combo box of the studio.
	/// </summary>
	public class StudioComboBox : ComboBox
	{
	}
}
