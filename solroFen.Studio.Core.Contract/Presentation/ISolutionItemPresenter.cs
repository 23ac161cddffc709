using solroFen.Studio.Core.Entities.SolutionItems;
using System.Collections.Generic;

namespace solroFen.Studio.Core.Contract.Presentation
{
	/// <summary>
	/// Interface that gives access to the solution item presenter.
	/// </summary>
	public interface ISolutionItemPresenter
	{
		/// <summary>
		/// Returns the folder that new items are added to.
		/// </summary>
		FolderAsset FindAddTarget();
		/// <summary>
		/// Takes no argument and acts on the current selection.
		/// </summary>
		void EditSelectedAsset();
		void DisplaySolutionItem(SolutionItem item);
		void PresentSolutionItems(IEnumerable<SolutionItem> list);
	}
}
