using solroFen.Studio.Core.Contract.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace solroFen.Studio.Core.Contract.Controls
{
	/// <summary>
	/// A tree view that allows several items to be selected: a click selects one item, Ctrl+click
	/// adds or removes an item, Shift+click selects the visible items between the last clicked item
	/// and this one. <see cref="SelectionChanged"/> reports the selected TreeViewItem containers.
	/// </summary>
	public class StudioTreeView : TreeView
	{
		/// <summary>
		/// Marks the containers that belong to the selection, so styles can show them.
		/// </summary>
		public static readonly DependencyProperty IsItemSelectedProperty =
			DependencyProperty.RegisterAttached("IsItemSelected", typeof(bool), typeof(StudioTreeView), new PropertyMetadata(false));

		private readonly List<TreeViewItem> _selectedItems = new();
		private TreeViewItem? _anchor;
		private TreeViewItem? _pendingSingleSelection;
		private bool _isHandlingClick;

		public event EventHandler<SelectionChangedEventArgs>? SelectionChanged;

		public static bool GetIsItemSelected(DependencyObject element) => (bool)element.GetValue(IsItemSelectedProperty);

		public static void SetIsItemSelected(DependencyObject element, bool value) => element.SetValue(IsItemSelectedProperty, value);

		/// <summary>
		/// Gets the selected containers in the order they were selected.
		/// </summary>
		public IEnumerable<TreeViewItem> GetSelectedItems() => _selectedItems.ToList();

		protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
		{
			base.OnPreviewMouseLeftButtonDown(e);

			if (e.OriginalSource is not DependencyObject source || source.FindAncestor<TreeViewItem>(true) is not TreeViewItem item)
			{
				return;
			}

			_pendingSingleSelection = null;
			_isHandlingClick = true;
			try
			{
				var modifiers = Keyboard.Modifiers;
				if (modifiers.HasFlag(ModifierKeys.Control))
				{
					if (_selectedItems.Contains(item))
					{
						Deselect(item);
					}
					else
					{
						Select(item);
					}

					_anchor = item;
				}
				else if (modifiers.HasFlag(ModifierKeys.Shift) && _anchor != null)
				{
					SelectRange(_anchor, item);
				}
				else
				{
					// A click on an item of a multiple selection keeps the selection until the button
					// is released, so the selection can be dragged; anything else starts a new
					// selection.
					if (!_selectedItems.Contains(item) || _selectedItems.Count == 1)
					{
						ClearSelection();
						Select(item);
					}
					else
					{
						_pendingSingleSelection = item;
					}

					_anchor = item;
				}
			}
			finally
			{
				_isHandlingClick = false;
			}

			RaiseSelectionChanged();
		}

		protected override void OnPreviewMouseLeftButtonUp(MouseButtonEventArgs e)
		{
			base.OnPreviewMouseLeftButtonUp(e);

			// Released without dragging: the click selects only the clicked item after all.
			if (_pendingSingleSelection is { } item)
			{
				_pendingSingleSelection = null;
				ClearSelection();
				Select(item);
				RaiseSelectionChanged();
			}
		}

		protected override void OnSelectedItemChanged(RoutedPropertyChangedEventArgs<object> e)
		{
			base.OnSelectedItemChanged(e);

			// Selection by keyboard (or from code) replaces the selection; clicks are handled above.
			if (_isHandlingClick || Mouse.LeftButton == MouseButtonState.Pressed)
			{
				return;
			}

			if (e.NewValue is null)
			{
				return;
			}

			var container = e.NewValue as TreeViewItem ?? FindContainer(this, e.NewValue);
			if (container is null || (_selectedItems.Count == 1 && _selectedItems[0] == container))
			{
				return;
			}

			ClearSelection();
			Select(container);
			_anchor = container;
			RaiseSelectionChanged();
		}

		private void Select(TreeViewItem item)
		{
			if (!_selectedItems.Contains(item))
			{
				_selectedItems.Add(item);
				SetIsItemSelected(item, true);
			}
		}

		private void Deselect(TreeViewItem item)
		{
			_selectedItems.Remove(item);
			SetIsItemSelected(item, false);
		}

		private void ClearSelection()
		{
			foreach (var item in _selectedItems.ToList())
			{
				Deselect(item);
			}
		}

		private void SelectRange(TreeViewItem from, TreeViewItem to)
		{
			var visibleItems = GetVisibleContainers(this).ToList();
			var start = visibleItems.IndexOf(from);
			var end = visibleItems.IndexOf(to);
			if (start < 0 || end < 0)
			{
				ClearSelection();
				Select(to);
				return;
			}

			ClearSelection();
			for (var i = Math.Min(start, end); i <= Math.Max(start, end); i++)
			{
				Select(visibleItems[i]);
			}
		}

		private void RaiseSelectionChanged()
		{
			SelectionChanged?.Invoke(this, new SelectionChangedEventArgs(_selectedItems.ToList()));
		}

		/// <summary>
		/// Yields the generated containers from top to bottom, descending only into expanded ones.
		/// </summary>
		private static IEnumerable<TreeViewItem> GetVisibleContainers(ItemsControl parent)
		{
			for (var i = 0; i < parent.Items.Count; i++)
			{
				if (parent.ItemContainerGenerator.ContainerFromIndex(i) is not TreeViewItem container)
				{
					continue;
				}

				yield return container;

				if (container.IsExpanded)
				{
					foreach (var child in GetVisibleContainers(container))
					{
						yield return child;
					}
				}
			}
		}

		private static TreeViewItem? FindContainer(ItemsControl parent, object item)
		{
			if (parent.ItemContainerGenerator.ContainerFromItem(item) is TreeViewItem container)
			{
				return container;
			}

			for (var i = 0; i < parent.Items.Count; i++)
			{
				if (parent.ItemContainerGenerator.ContainerFromIndex(i) is TreeViewItem child && FindContainer(child, item) is TreeViewItem found)
				{
					return found;
				}
			}

			return null;
		}
	}
}
