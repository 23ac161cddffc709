using System.Windows.Controls;

namespace solroFen.Studio.Core.Contract.Controls
{
	/// <summary>
	/// A list view of the studio.
	/// </summary>
	public class StudioListView : ListView
	{
	}
}
