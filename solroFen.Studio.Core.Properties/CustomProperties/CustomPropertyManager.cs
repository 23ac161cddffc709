/*
 * Mirrors the custom properties of the one selected element in a property explorer as row view
 * models, and provides add, edit and remove commands. Update rebuilds the rows and moves the
 * CollectionChanged subscription to the new element, so later additions and removals reach Items
 * through the change handler. Add and remove go through the core manager for workflow item view
 * models and otherwise change the element's collection directly. Edits change the property object
 * and then call Update.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Commands;
using solroFen.Studio.Core.Contract.Controls;
using solroFen.Studio.Core.Contract.Extensions;
using solroFen.Studio.Core.Contract.Selection;
using solroFen.Studio.Core.Contract.Workflow;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.WorkflowEditor;
using System.Collections.ObjectModel;
using solroFen.Studio.Core.Properties.Resources;
using System.Collections;
using System.ComponentModel;
using solroFen.Studio.Core.Contract.Internal.Presentation;
using System.Windows.Data;

namespace solroFen.Studio.Core.Properties.CustomProperties
{
    public class CustomPropertyManager : ObservableObject
    {
        private readonly PropertyExplorerViewModel _explorer;
        private readonly ICustomPropertyManager _coreManager;

        private IInspectableCustomProperties _selectedElement;

        public ObservableCollection<CustomPropertyViewModel> Items { get; } = new ObservableCollection<CustomPropertyViewModel>();


        public CustomPropertyManager(PropertyExplorerViewModel explorer, ICustomPropertyManager coreManager)
        {
            _explorer = explorer;
            _coreManager = coreManager;

            AddCommand = new Command(AddCustomProperty);
            EditCommand = new Command<CustomPropertyViewModel>(EditCustomProperty);
            RemoveCommand = new Command<CustomPropertyViewModel>(RemoveCustomProperty);
        }

        public IInspectableCustomProperties SelectedElement
        {
            get => _selectedElement;
            private set => SetProperty(ref _selectedElement, value);
        }

        public CustomPropertyViewModel FirstItem => Items.FirstOrDefault();

        public Command AddCommand { get; }

        public Command<CustomPropertyViewModel> EditCommand { get; }

        public Command<CustomPropertyViewModel> RemoveCommand { get; }

        /// <summary>
        /// False when there are no rows, or when a search string is set and no row matches it; a
        /// blank or whitespace search never hides a non-empty list.
        /// </summary>
        public bool IsVisible
        {
            get
            {
                if (Items.Count == 0)
                    return false;

                if (!string.IsNullOrWhiteSpace(_explorer.SearchString))
                {
                    if (!Items.Any(cp => cp.MatchesFilter(_explorer.SearchString)))
                        return false;
                }

                return true;
            }
        }

        public void Update()
        {
            // Unsubscribing first matters: without it, each Update on the same element would add
            // another handler and every later addition would produce duplicate rows.
            if (SelectedElement != null)
                SelectedElement.CustomProperties.CollectionChanged -= CustomProperties_CollectionChanged;
            
            Items.Clear();

            // Rows are shown only when exactly one element is selected and it supports custom
            // properties; a multi-selection or an empty selection leaves Items empty and
            // SelectedElement null.
            if (_explorer.SelectedElements.Count == 1 && _explorer.SelectedElements[0] is IInspectableCustomProperties element && element.SupportsCustomProperties)
            {
                SelectedElement = element;

                foreach (CustomProperty customProperty in SelectedElement.CustomProperties)
                {
                    CreateAndAddCustomPropertyViewModel(customProperty);
                }

                SelectedElement.CustomProperties.CollectionChanged += CustomProperties_CollectionChanged;
            }
            else
            {
                SelectedElement = null;
            }

            RaisePropertyChanged(nameof(IsVisible));
            _explorer.Validation.UpdateAsync().FireAndForget();
        }

        private void CreateAndAddCustomPropertyViewModel(CustomProperty customProperty)
        {
            CustomPropertyViewModel vm = new CustomPropertyViewModel(customProperty, this);
            Items.Add(vm);
            RaisePropertyChanged(nameof(IsVisible));
        }


        /// <summary>
        /// async void so it can serve as a command action; nothing is added unless the primary
        /// button closed the dialog.
        /// </summary>
        private async void AddCustomProperty()
        {
            if (SelectedElement == null)
                return;

            // The query is deferred, so the names are read each time the page's validation
            // enumerates it, and the page rejects them ignoring case: with "Count" present,
            // "count" is refused.
            IEnumerable<string> forbiddenNames = SelectedElement.CustomProperties.Select(cp => cp.Name);

            CustomPropertyPageViewModel viewModel = new CustomPropertyPageViewModel(forbiddenNames);
            EditCustomPropertyPage customPropertyPage = new EditCustomPropertyPage(viewModel);

            // IsValid is given the page view model's method rather than a result computed now.
            ContentDialog dialog = new ContentDialog
            {
                Title = Resources.Translations.AddCustomPropertyPageTitle,
                Content = customPropertyPage,
                PrimaryButtonText = Resources.Translations.Add,
                CloseButtonText = Resources.Translations.Cancel,
                IsValid = viewModel.IsValid
            };

            bool result = await dialog.ShowAsync() == ContentDialogResult.Primary;

            if (!result)
                return;

            Type type = viewModel.GetPropertyType();

            CustomProperty customProperty = new CustomProperty(viewModel.Name, type, viewModel.Value);

            // Workflow item view models are changed through the core manager on their Model; other
            // elements get the property added to their own collection.
            if (SelectedElement is IWorkflowItemViewModel viewModelItem)
            {
                _coreManager.AddCustomProperty(viewModelItem.Model, customProperty);
            }
            else
            {
                SelectedElement.CustomProperties.Add(customProperty);
            }
            

            RaisePropertyChanged(nameof(IsVisible));
            _explorer.Validation.UpdateAsync().FireAndForget();
        }

        private async void EditCustomProperty(CustomPropertyViewModel customPropertyViewModel)
        {
            if (SelectedElement == null)
                return;

            if (customPropertyViewModel == null)
                return;

            // The edited property's own name is excluded so it may keep it; Except compares
            // exactly, so editing "Count" beside "Total" allows "Count" but refuses "total".
            IEnumerable<string> forbiddenNames = SelectedElement.CustomProperties.Select(cp => cp.Name).Except(new[] { customPropertyViewModel.Name });

            CustomPropertyPageViewModel viewModel = new CustomPropertyPageViewModel(forbiddenNames, customPropertyViewModel.Name, customPropertyViewModel.Type, customPropertyViewModel.Value);
            EditCustomPropertyPage customPropertyPage = new EditCustomPropertyPage(viewModel);

            ContentDialog dialog = new ContentDialog
            {
                Title = Resources.Translations.EditCustomPropertyPageTitle,
                Content = customPropertyPage,
                PrimaryButtonText = Resources.Translations.Save,
                CloseButtonText = Resources.Translations.Cancel,
                IsValid = viewModel.IsValid
            };

            bool result = await dialog.ShowAsync() == ContentDialogResult.Primary;

            if (!result)
                return;

            Type type = viewModel.GetPropertyType();

            // Each assignment may raise PropertyChanged on the property, which the row view model
            // handles; a Value change there calls Update as well.
            customPropertyViewModel.CustomProperty.Name = viewModel.Name;
            customPropertyViewModel.CustomProperty.Type = type;
            customPropertyViewModel.CustomProperty.Value = viewModel.Value;

            // Rebuilding the rows makes every row show the new name, type and value, since no item
            // was added to or removed from the collection.
            Update();
        }

        /// <summary>
        /// Removes without confirmation; the row itself is dropped by the CollectionChanged
        /// handler, if the collection raises that event, not here.
        /// </summary>
        private void RemoveCustomProperty(CustomPropertyViewModel customPropertyViewModel)
        {
            if (customPropertyViewModel == null)
                return;

            if (SelectedElement == null)
                return;
             
            if (SelectedElement is IWorkflowItemViewModel viewModelItem)
            {
                _coreManager.RemoveCustomProperty(viewModelItem.Model, customPropertyViewModel.CustomProperty);
            }
            else
            {
                SelectedElement.CustomProperties.Remove(customPropertyViewModel.CustomProperty);
            }
        }

        /// <summary>
        /// Keeps Items in step with the collection: new properties get rows appended, and removed
        /// ones lose their row, matched by reference. Reset supplies no item lists, so the list is
        /// rebuilt by Update instead.
        /// </summary>
        private void CustomProperties_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            IEnumerable<CustomProperty> newItems = e.NewItems?.OfType<CustomProperty>();
            
            if (newItems != null && newItems.Any())
            {
                foreach (CustomProperty customProperty in newItems)
                {
                    CreateAndAddCustomPropertyViewModel(customProperty);
                }
            }

            // A missing OldItems becomes an empty array, so Add events skip the removal loop; a
            // Replace event appends the new row before removing the old one.
            CustomProperty[] oldItems = e.OldItems?.OfType<CustomProperty>().ToArray() ?? Array.Empty<CustomProperty>();

            foreach (CustomProperty customProperty in oldItems)
            {
                CustomPropertyViewModel vm = Items.FirstOrDefault(x => x.CustomProperty == customProperty);
                if (vm != null)
                    Items.Remove(vm);
            }

            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Reset)
            {
                Update();
            }

            RaisePropertyChanged(nameof(IsVisible));
        }

        /// <summary>
        /// Sets the default collection view's filter from the explorer, passes the same filter text
        /// to every row, then re-raises IsVisible.
        /// </summary>
        internal void ApplyFilter(string filter)
        {
            ICollectionView collectionView = CollectionViewSource.GetDefaultView(Items);

            collectionView.Filter = _explorer.GetFilter(filter);

            foreach (IHierarchyObject<CustomPropertyViewModel> customProperty in Items)
            {
                customProperty?.ApplyFilter(filter);
            }

            RaisePropertyChanged(nameof(IsVisible));
        }
    }
}
