using solroFen.Studio.Core.Contract.Extensions;
using solroFen.Studio.Core.Contract.Searching;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;

namespace solroFen.Studio.Core.Contract
{
	/// <summary>
	/// Base of the tree view models: a named node with children, selection and expansion state,
	/// and a search that filters the tree.
	/// </summary>
	public abstract class HierarchyObject<T> : ObservableObject, IHierarchyObject<T>, ISearchable, ITreeSearchable
	{
		private string _name = string.Empty;
		private bool _isSelected;
		private bool _isExpanded;
		private string? _searchString;

		protected HierarchyObject()
		{
			Items.CollectionChanged += Items_CollectionChanged;
		}

		public ObservableCollection<T> Items { get; } = new ObservableCollection<T>();

		public IEnumerable<T> AllItems => Items.Flatten(i => i is IHierarchyObject<T> node ? node.Items : []);

		/// <summary>
		/// Gets the node this one was added to; it is kept after a removal, so the former parent
		/// stays reachable.
		/// </summary>
		public IHierarchyObject<T>? Parent { get; set; }

		/// <summary>
		/// Gets the topmost node of the tree.
		/// </summary>
		public IHierarchyObject<T> Root => Parent is HierarchyObject<T> parent ? parent.Root : Parent ?? this;

		/// <summary>
		/// Gets the nodes above this one, from its parent up to the root.
		/// </summary>
		public IEnumerable<IHierarchyObject<T>> Parents
		{
			get
			{
				for (var parent = Parent; parent != null; parent = (parent as HierarchyObject<T>)?.Parent)
				{
					yield return parent;
				}
			}
		}

		/// <summary>
		/// Gets or sets the order that <see cref="Add"/> keeps; children added afterwards take it
		/// over.
		/// </summary>
		public IComparer<T>? Comparer { get; set; }

		/// <summary>
		/// Gets the default view of the items, the one bindings to Items show.
		/// </summary>
		public ICollectionView CollectionView => CollectionViewSource.GetDefaultView(Items);

		public string Name
		{
			get => _name;
			set => SetProperty(ref _name, value);
		}

		public bool IsSelected
		{
			get => _isSelected;
			set => SetProperty(ref _isSelected, value);
		}

		public virtual bool IsExpanded
		{
			get => _isExpanded;
			set
			{
				if (SetProperty(ref _isExpanded, value))
					OnIsExpandedChanged();
			}
		}

		public virtual bool IsExpandable => Items.Count > 0;

		public virtual bool IsValid => true;

		/// <summary>
		/// Gets or sets the search text; setting it filters the tree below this node.
		/// </summary>
		public string? SearchString
		{
			get => _searchString;
			set
			{
				if (SetProperty(ref _searchString, value))
					ApplyFilter(value);
			}
		}

		public void Add(T item)
		{
			if (item is HierarchyObject<T> child)
			{
				child.Comparer ??= Comparer;
			}

			if (Comparer is null)
			{
				Items.Add(item);
				return;
			}

			// Inserted after every item that does not sort behind it, so equal items keep the
			// order they were added in.
			var index = 0;
			while (index < Items.Count && Comparer.Compare(Items[index], item) <= 0)
			{
				index++;
			}
			Items.Insert(index, item);
		}

		public bool Remove(T item) => Items.Remove(item);

		/// <summary>
		/// By default the name contains the filter, ignoring case.
		/// </summary>
		public virtual bool MatchesFilter(string filter) => Name.Contains(filter, StringComparison.OrdinalIgnoreCase);

		/// <summary>
		/// Gets the filter for a view of nodes: a node is shown if it or one of its descendants
		/// matches. Null (show everything) for an empty filter.
		/// </summary>
		public Predicate<object>? GetFilter(string? filter)
		{
			if (string.IsNullOrEmpty(filter))
			{
				return null;
			}

			return item => item switch
			{
				ITreeSearchable node => node.MatchesFilterInTree(filter),
				ISearchable searchable => searchable.MatchesFilter(filter),
				_ => true,
			};
		}

		public void ApplyFilter(string? filter)
		{
			CollectionView.Filter = GetFilter(filter);

			foreach (var item in Items.OfType<IHierarchyObject<T>>())
			{
				item.ApplyFilter(filter);
			}

			ApplyFilterOverride(filter ?? string.Empty);

			if (string.IsNullOrEmpty(filter))
			{
				OnSearchEnded();
			}
		}

		/// <summary>
		/// Lets a node filter what it shows besides its items.
		/// </summary>
		protected virtual void ApplyFilterOverride(string filter)
		{
		}

		/// <summary>
		/// Runs in every node when the filter is cleared.
		/// </summary>
		protected virtual void OnSearchEnded()
		{
		}

		protected virtual void OnIsExpandedChanged()
		{
		}

		bool ITreeSearchable.MatchesFilterInTree(string filter) =>
			MatchesFilter(filter) || Items.OfType<ITreeSearchable>().Any(i => i.MatchesFilterInTree(filter));

		private void Items_CollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
		{
			foreach (var child in e.NewItems?.OfType<HierarchyObject<T>>() ?? [])
			{
				child.Parent = this;
			}
		}
	}

	/// <summary>
	/// Lets the filter of one tree test the nodes of a tree with other children.
	/// </summary>
	internal interface ITreeSearchable
	{
		bool MatchesFilterInTree(string filter);
	}
}
