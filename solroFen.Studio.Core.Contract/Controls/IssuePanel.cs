using System.Windows.Controls;

namespace solroFen.Studio.Core.Contract.Controls
{
	/// <summary>
	/// Lists the issues of the element shown above it.
	/// </summary>
	public class IssuePanel : ItemsControl
	{
	}
}
