using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace solroFen.Studio.Core.Contract
{
	/// <summary>
	/// A node of a tree of view models whose children are of type T.
	/// </summary>
	public interface IHierarchyObject<T>
	{
		/// <summary>
		/// Gets the direct children.
		/// </summary>
		ObservableCollection<T> Items { get; }

		/// <summary>
		/// Gets all descendants, each followed by its own descendants.
		/// </summary>
		IEnumerable<T> AllItems { get; }

		/// <summary>
		/// Adds a child, in the order of the comparer if there is one.
		/// </summary>
		void Add(T item);

		bool Remove(T item);

		/// <summary>
		/// Shows only the children that match the filter, or have a descendant that does, here
		/// and in every node below; an empty filter shows everything again.
		/// </summary>
		void ApplyFilter(string? filter);
	}
}
