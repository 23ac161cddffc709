using solroFen.Studio.Core.Contract.Controls;
using solroFen.Studio.Core.Contract.Wizard;
using solroFen.Studio.Core.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Translations = solroFen.Studio.Core.Contract.Resources.Translations;

namespace solroFen.Studio.Core.Contract.Referencing
{
	/// <summary>
	/// Picks one entity from a list in a wizard. The list is read each time the wizard opens;
	/// the validation strategy, if any, leaves entities out. The first entry is the Empty choice.
	/// </summary>
	public class EntitySelector<T> where T : Entity
	{
		private readonly Func<IEnumerable<T>> _items;
		private readonly IValidationStrategy? _strategy;

		public EntitySelector(Func<IEnumerable<T>> items, IValidationStrategy? strategy = null)
		{
			_items = items;
			_strategy = strategy;
		}

		public SelectResult<T> SelectEntity(T? existingItem)
		{
			var viewModel = new ChooseEntityWizardViewModel(GetSelectableItems(), existingItem);
			var window = new WizardWindow { DataContext = viewModel };

			if (window.ShowDialog() == true && viewModel.ChosenItem is { } chosen)
			{
				return new SelectResult<T>([chosen.Entity]);
			}

			return SelectResult<T>.Canceled;
		}

		/// <summary>
		/// Gets the entities offered, in the order of the list.
		/// </summary>
		public IEnumerable<T> GetSelectableItems() =>
			_items().Where(i => _strategy?.IsValidForSelection(i) ?? true);

		/// <summary>
		/// An entry of the list; a null entity is the Empty choice.
		/// </summary>
		public class EntityItemViewModel : HierarchyObject<EntityItemViewModel>
		{
			public EntityItemViewModel(T? entity)
			{
				Entity = entity;
				Name = entity?.Name ?? Translations.Empty;
			}

			public T? Entity { get; }
		}

		/// <summary>
		/// The list of the wizard page; valid once an entry is selected.
		/// </summary>
		public class ChooseEntityPageViewModel : HierarchyObject<EntityItemViewModel>, IValidatingWizardPage
		{
			public ChooseEntityPageViewModel(IEnumerable<T> entities, T? existingItem)
			{
				Add(new EntityItemViewModel(null));
				foreach (var entity in entities.OrderBy(e => e.Name, StringComparer.OrdinalIgnoreCase))
				{
					Add(new EntityItemViewModel(entity));
				}

				SelectedItem = Items.FirstOrDefault(i => i.Entity == existingItem) ?? Items.First();
			}

			public EntityItemViewModel? SelectedItem
			{
				get => Items.FirstOrDefault(i => i.IsSelected);
				set
				{
					foreach (var item in Items)
					{
						item.IsSelected = item == value;
					}

					RaisePropertyChanged();
					RaisePropertyChanged(nameof(IsValid));
				}
			}

			public override bool IsValid => SelectedItem != null;
		}

		private class ChooseEntityWizardViewModel : WizardViewModel
		{
			private readonly ChooseEntityPageViewModel _page;

			public ChooseEntityWizardViewModel(IEnumerable<T> entities, T? existingItem)
			{
				_page = new ChooseEntityPageViewModel(entities, existingItem);
				ActionButtonText = Translations.ChooseAccessText;
				GoToPage(CreatePage(_page));
			}

			public EntityItemViewModel? ChosenItem { get; private set; }

			public override void ExecuteAction()
			{
				ChosenItem = _page.SelectedItem;
			}

			private WizardPage CreatePage(ChooseEntityPageViewModel viewModel)
			{
				var searchBox = new SearchBox();
				DockPanel.SetDock(searchBox, Dock.Top);

				var list = new StudioListView { SelectionMode = SelectionMode.Single, DisplayMemberPath = nameof(EntityItemViewModel.Name) };
				list.SetBinding(ItemsControl.ItemsSourceProperty, new Binding(nameof(ChooseEntityPageViewModel.Items)));
				list.SetBinding(System.Windows.Controls.Primitives.Selector.SelectedItemProperty, new Binding(nameof(ChooseEntityPageViewModel.SelectedItem)) { Mode = BindingMode.TwoWay });
				// A double click chooses the entry.
				list.MouseDoubleClick += (_, e) =>
				{
					if (list.SelectedItem != null)
					{
						GoNext();
						e.Handled = true;
					}
				};

				var panel = new DockPanel();
				panel.Children.Add(searchBox);
				panel.Children.Add(list);

				var page = new WizardPage { Title = Translations.ChooseEntityTitle, Content = panel, DataContext = viewModel };
				page.Loaded += (_, _) => Keyboard.Focus(searchBox);
				return page;
			}
		}
	}
}
