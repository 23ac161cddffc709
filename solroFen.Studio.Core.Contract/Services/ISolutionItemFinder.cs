using solroFen.Studio.Core.Entities.SolutionItems;
using System.Collections.Generic;

namespace solroFen.Studio.Core.Contract.Services
{
	/// <summary>
	/// Interface that describes a service that can query solution items.
	/// </summary>
	public interface ISolutionItemFinder
	{
		/// <summary>
		/// Gets the common ancestor of a collection of <see cref="SolutionItem"/> instances.
		/// </summary>
		/// <param name="items">The items to search a common ancestor for.</param>
		/// <returns>The common ancestor between the solution items.</returns>
		SolutionItem FindCommonAncestor(IEnumerable<SolutionItem> items);

		/// <summary>
		/// Finds the nearest folder for the specified <see cref="SolutionItem"/>. If the item is a folder,
		/// the same folder is returned.
		/// </summary>
		/// <param name="item">The item to get the nearest folder for.</param>
		/// <param name="idsToExclude">Optional IDs of items to exclude.</param>
		/// <returns>The nearest folder to the specified item.</returns>
		FolderAsset FindNearestFolder(SolutionItem item, IEnumerable<string> idsToExclude = null);
	}
}
