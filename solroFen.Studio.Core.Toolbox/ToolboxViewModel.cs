/*
 * Backs the toolbox window. It rebuilds the item list from the tracker's current provider whenever
 * the tracker reports a Provider change, and it groups the items by category. Collapsing or
 * expanding one item applies that state to its whole category and saves the set of fully collapsed
 * categories to user settings, which the next rebuild reads back.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Docking;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Toolbox.Properties;

namespace solroFen.Studio.Core.Toolbox
{
	public class ToolboxViewModel : HierarchyObject<ToolboxItemViewModel>, IDockableWindow
	{
		private readonly ToolboxItemTracker _tracker;

		public string Title => Translations.Toolbox;
		public string Id => "Pit.Studio.Toolbox";

		public ToolboxItemViewModel FirstItem => Items.FirstOrDefault();

		public ToolboxViewModel(ToolboxItemTracker tracker)
		{
			_tracker = tracker;
			CollectionView.GroupDescriptions.Add(new PropertyGroupDescription("Category"));
			// Uses a weak event subscription, so the tracker's event does not keep this view model
			// alive.
			PropertyChangedEventManager.AddHandler(tracker, OnToolboxProviderChanged,
				nameof(ToolboxItemTracker.Provider));
			Update();
		}

		private void OnToolboxProviderChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			Update();
		}

		private void Update()
		{
			// Clearing first means that a null provider leaves the toolbox empty.
			Items.Clear();

			if (_tracker.Provider == null)
			{
				return;
			}

			// When no setting has been saved yet, every category starts expanded.
			var categories = global::solroFen.Studio.Core.Toolbox.Properties.Toolbox.Default.CollapsedCategories ?? [];

			foreach (var item in _tracker.Provider.ToolboxItems)
			{
				var itemViewModel = new ToolboxItemViewModel(item) { IsExpanded = !categories.Contains(item.Category ?? string.Empty) };
				PropertyChangedEventManager.AddHandler(itemViewModel, Item_IsExpanded_Changed, nameof(itemViewModel.IsExpanded));
				Items.Add(itemViewModel);
			}
		}

		private void Item_IsExpanded_Changed(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			if (sender is ToolboxItemViewModel itemViewModel)
			{
				// Gives every item in the same category the state of the item that changed.
				foreach (var item in AllItems.Where(p => p.Category == itemViewModel.Category))
				{
					item.IsExpanded = itemViewModel.IsExpanded;
				}


				List<string> categories = new List<string>();

				// A category is saved as collapsed only when all its items are collapsed. For
				// example, with category A holding two collapsed items and B holding one expanded
				// item, the saved list is ["A"].
				foreach (var group in AllItems.GroupBy(i => i.Category))
				{
					if (group.All(g => !g.IsExpanded))
					{
						categories.Add(group.Key);
					}
				}

                global::solroFen.Studio.Core.Toolbox.Properties.Toolbox.Default.CollapsedCategories = categories.ToArray();
                // Save writes the updated setting through its settings provider.
                global::solroFen.Studio.Core.Toolbox.Properties.Toolbox.Default.Save();
			}
		}
	}
}
