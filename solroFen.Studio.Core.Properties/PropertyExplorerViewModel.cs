/*
 * Drives the property panel for whatever the selection tracker currently holds. When the tracked
 * Selection changes, or an export starts, it first commits any pending text box edit and then
 * resets the page stack to one page holding the selected elements. ShowPage pushes further pages
 * and GoBack pops them, and the top page is always what SelectedElements returns. Each page change
 * rebuilds the header (name, icon, type name), the property view models and the custom properties
 * through UpdateContent. Change handlers are kept only on the elements of the top page. Edits to
 * NameViewModel flow back as renames through the current selection's inspector.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.TranslatableText;
using solroFen.Studio.Core.Contract.Commands;
using solroFen.Studio.Core.Contract.Docking;
using solroFen.Studio.Core.Contract.Internal.Services;
using solroFen.Studio.Core.Contract.Issues;
using solroFen.Studio.Core.Contract.Messages;
using solroFen.Studio.Core.Contract.Selection;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Contract.Workflow;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Properties.CustomProperties;
using solroFen.Studio.Core.Properties.Resources;

namespace solroFen.Studio.Core.Properties
{
    public class PropertyExplorerViewModel : HierarchyObject<PropertyViewModel>, IDockableWindow
    {
        #region Fields

        private readonly SelectionTracker _selectionTracker;
        private readonly CategoriesParser _categoriesParser;
        private readonly IPropertyTemplateManager _templateManager;
        private readonly ITranslationManager _translationManager;
        
        private readonly Workspace _workspace;
        private TranslatableTextViewModel _nameViewModel;
        private ISelector? _currentSelection;
        private string _icon = string.Empty;
        private string _typeName = string.Empty;
        /// <summary>
        /// Re-entrancy guard for Property_IsCategoryExpandedChanged, which sets IsCategoryExpanded
        /// on other properties and would otherwise be called again for each of them.
        /// </summary>
        private bool _categoryExpandedChanging;

        #endregion

        public PropertyExplorerViewModel(
            SelectionTracker tracker,
            IPropertyTemplateManager templateManager,
            Workspace workspace,
            ITranslationManager translationManager,
            IValidator validator,
            IMessageBroker messageBroker,
            ISettingsProvider settingsProvider,
            ICustomPropertyManager customPropertyManager)
        {
            _selectionTracker = tracker;
            _translationManager = translationManager;
            _workspace = workspace;
            _templateManager = templateManager;
            _categoriesParser = new CategoriesParser(this, settingsProvider);
            CustomProperties = new CustomPropertyManager(this, customPropertyManager);
            Validation = new ValidationManager(this, validator);
            GoBackCommand = new Command(GoBack);

            // On export the pending text box edit is committed and the first page is reloaded; on
            // solution open only the name view model is replaced.
            messageBroker.Subscribe<ExportStartedMessage>(ExportStarted);
            messageBroker.Subscribe<SolutionOpenedMessage>(SolutionOpened);

            // Rows sort by category priority, then category description, then property priority,
            // then name, so two categories with equal priority appear alphabetically, and grouping
            // by the same description keeps each category's rows under one header.
            CollectionView.SortDescriptions.Add(new SortDescription("Category.Priority", ListSortDirection.Ascending));
            CollectionView.SortDescriptions.Add(
                new SortDescription("Category.Description", ListSortDirection.Ascending));
            CollectionView.SortDescriptions.Add(new SortDescription("Priority", ListSortDirection.Ascending));
            CollectionView.SortDescriptions.Add(new SortDescription("Name", ListSortDirection.Ascending));

            CollectionView.GroupDescriptions.Add(new PropertyGroupDescription("Category.Description"));

            // Weak subscription filtered to the Selection property, so no other tracker change
            // reaches SelectionChanged.
            PropertyChangedEventManager.AddHandler(
                _selectionTracker,
                SelectionChanged,
                nameof(SelectionTracker.Selection));

            // Bound to the solution active at construction; SolutionOpened swaps in a new instance
            // for the opened solution.
            _nameViewModel = new TranslatableTextViewModel(_workspace.ActiveSolution, _translationManager);

            PropertyChangedEventManager.AddHandler(
                NameViewModel,
                NameViewModel_TextChanged,
                nameof(NameViewModel.Text));
        }

        #region Properties

        /// <summary>
        /// Navigation stack of pages, each a list of inspected elements with the current page on
        /// top; it stays empty until the first selection change or export.
        /// </summary>
        public Stack<List<IInspectable>> Pages { get; } = new();

        public TranslatableTextViewModel NameViewModel
        {
            get => _nameViewModel;
            private set => SetProperty(ref _nameViewModel, value);
        }

        public string Title => Translations.Properties;

        public string Id => "Pit.Studio.PropertyExplorer";

        public string Icon
        {
            get => _icon;
            private set => SetProperty(ref _icon, value);
        }
        /// <summary>
        /// Translation needs renaming to be allowed and exactly one element on the current page.
        /// </summary>
        public bool CanTranslate => CanRename && SelectedElements.Count == 1 && SelectedElements[0].CanBeTranslated;
        /// <summary>
        /// With several elements only the first one's CanBeRenamed is checked; with no current
        /// selection this is false.
        /// </summary>
        public bool CanRename => (CurrentSelection?.Inspector.CanRename ?? false)
                                 && SelectedElements.Count != 0
                                 && SelectedElements[0].CanBeRenamed;

        public string TypeName
        {
            get => _typeName;
            private set => SetProperty(ref _typeName, value);
        }

        /// <summary>
        /// Returns a fresh empty list while no page exists, so callers can read Count and index it
        /// without a null check.
        /// </summary>
        public List<IInspectable> SelectedElements => Pages.Count > 0 ? Pages.Peek() : [];

        /// <summary>
        /// True only when a pop would still leave a page to show.
        /// </summary>
        public bool CanGoBack => Pages.Count > 1;

        public ICommand GoBackCommand { get; }

        public ISelector? CurrentSelection
        {
            get => _currentSelection;
            private set => SetProperty(ref _currentSelection, value);
        }
        public CustomPropertyManager CustomProperties { get; }
        public ValidationManager Validation { get; }
        #endregion

        private void ExportStarted(ExportStartedMessage message)
        {
            UpdatePendingTextBoxBinding();
        }

        private void SolutionOpened(SolutionOpenedMessage message)
        {
            // The old instance is unsubscribed first so its Text changes can no longer trigger
            // renames after the swap.
            PropertyChangedEventManager.RemoveHandler(
                NameViewModel,
                NameViewModel_TextChanged,
                nameof(NameViewModel.Text));

            NameViewModel = new TranslatableTextViewModel(message.Solution, _translationManager);

            PropertyChangedEventManager.AddHandler(
                NameViewModel,
                NameViewModel_TextChanged,
                nameof(NameViewModel.Text));
        }

        private void SelectionChanged(object? sender, PropertyChangedEventArgs e)
        {
            UpdatePendingTextBoxBinding();
        }

        private void UpdatePendingTextBoxBinding()
        {
            // Without a running WPF application nothing happens, which also skips reloading the
            // first page.
            if (Application.Current is null)
            {
                return;
            }

            if (Keyboard.FocusedElement is TextBox textBox)
            {
                // Writes a typed but not yet pushed value to its source before the pages are
                // rebuilt, so the edit lands on the elements it was typed for.
                textBox.GetBindingExpression(TextBox.TextProperty)?.UpdateSource();
            }

            ShowFirstPage();
        }

        /// <summary>
        /// Renames only when exactly one element is shown, the text differs from its name and
        /// renaming is allowed; the name check also stops UpdateHeader's own assignment of the
        /// element's name from causing a rename.
        /// </summary>
        private void NameViewModel_TextChanged(object? sender, PropertyChangedEventArgs e)
        {
            if (SelectedElements.Count != 1)
            {
                return;
            }

            if (SelectedElements[0].Name == NameViewModel.Text)
            {
                return;
            }

            if (!CanRename)
            {
                return;
            }

            CurrentSelection?.Inspector.Rename(SelectedElements[0], NameViewModel.Text);
        }

        private void ShowFirstPage()
        {
            // Handlers are removed before the stack is cleared so no element that is no longer
            // shown keeps calling back.
            DetachFromElements(SelectedElements);
            Pages.Clear();
            CurrentSelection = _selectionTracker.Selection;
            // A null selection still pushes one empty page, leaving Pages with a single empty
            // entry.
            var selectedElements = CurrentSelection?.SelectedElements ?? Array.Empty<IInspectable>();
            ShowPage(selectedElements);
        }

        private void GoBack()
        {
            // Elements of the uncovered page are re-subscribed but their BuildProperties is not
            // called again; only UpdateContent runs.
            DetachFromElements(SelectedElements);
            Pages.Pop();
            AttachToElements(SelectedElements);
            UpdateContent();
            RaisePropertyChanged(nameof(SelectedElements));
            RaisePropertyChanged(nameof(CanGoBack));
        }

        /// <summary>
        /// Materialises the elements once, asks each to build its properties, subscribes to them
        /// and pushes them as the new top page.
        /// </summary>
        internal void ShowPage(IEnumerable<IInspectable> elements)
        {
            // The previous top page stays on the stack but unsubscribed; GoBack subscribes it
            // again.
            DetachFromElements(SelectedElements);

            var page = elements.ToList();
            page.ForEach(e => e.BuildProperties());
            
            AttachToElements(page);

            Pages.Push(page);
            UpdateContent();

            RaisePropertyChanged(nameof(SelectedElements));
            RaisePropertyChanged(nameof(CanGoBack));
        }

        private void AttachToElements(IEnumerable<IInspectable> elements)
        {
            foreach (var notifyPropertyChanged in elements.OfType<INotifyPropertyChanged>())
            {
                // An empty property name subscribes to every property change of the element.
                PropertyChangedEventManager.AddHandler(
                    notifyPropertyChanged,
                    SelectedElement_PropertiesChanged,
                    string.Empty);
            }
        }

        private void DetachFromElements(IEnumerable<IInspectable> elements)
        {
            foreach (var notifyPropertyChanged in elements.OfType<INotifyPropertyChanged>())
            {
                PropertyChangedEventManager.RemoveHandler(
                    notifyPropertyChanged,
                    SelectedElement_PropertiesChanged,
                    string.Empty);
            }
        }

        private void UpdateContent()
        {
            UpdateHeader();
            UpdateProperties();
            CustomProperties.Update();
        }

        private void SelectedElement_PropertiesChanged(object? sender, PropertyChangedEventArgs e)
        {
            // A Properties change rebuilds all content; otherwise only Icon and Name are mirrored,
            // and only when exactly one element is shown and it is the sender.
            if (e.PropertyName == nameof(IInspectable.Properties))
            {
                UpdateContent();
            }
            else if (SelectedElements.Count == 1)
            {
                var selectedElement = SelectedElements.First();
                if (sender != selectedElement)
                {
                    return;
                }

                if (e.PropertyName == nameof(IInspectable.Icon))
                {
                    Icon = selectedElement.Icon;
                }
                else if (e.PropertyName == nameof(IInspectable.Name))
                {
                    // This raises NameViewModel_TextChanged, which returns because the text now
                    // equals the name.
                    NameViewModel.Text = selectedElement.Name;
                }
            }
        }

        private void UpdateHeader()
        {
            NameViewModel.CanTranslate = CanTranslate;
            // For example, three selected elements show SelectedElementsCount formatted with 3.
            NameViewModel.Text = SelectedElements.Count switch
            {
                0 => string.Empty,
                1 => SelectedElements.First().Name,
                _ => string.Format(Translations.SelectedElementsCount, SelectedElements.Count)
            };

            RaisePropertyChanged(nameof(CanTranslate));
            RaisePropertyChanged(nameof(CanRename));

            // Counts distinct runtime types, so two elements of the same type give 1 and the icon
            // and type name come from the first element even though several are selected.
            var typeCount = SelectedElements.Select(e => e.GetType()).Distinct().Count();
            Icon = typeCount switch
            {
                0 => "PropertiesIcon",
                1 => SelectedElements.First().Icon,
                _ => "MultipleIcon"
            };
            TypeName = typeCount switch
            {
                0 => string.Empty,
                1 => SelectedElements.First().TypeName,
                _ => string.Format(Translations.SelectedElementsTypeCount, typeCount)
            };
        }

        internal void UpdateProperties()
        {
            // Old property view models are cleaned up before any new ones are built.
            foreach (var property in Items)
            {
                property.CleanUp();
            }

            var result = new ObservableCollection<PropertyViewModel>();

            // Properties are shown only when every element on the page has the same runtime type
            // and the same number of properties; otherwise the list ends up empty.
            if (CurrentSelection is null
                || SelectedElements.Count == 0
                || !AreTypesAndPropertyCountEqual())
            {
                Items.Clear();
                return;
            }

            var collapsedCategories = _categoriesParser.LoadCollapsedCategories();
            // Properties are matched by position: property i of every element goes into one
            // PropertyBuilder call, so two elements with five properties give five calls with
            // two-element arrays, and a null result skips that position.
            for (var i = 0; i < SelectedElements.First().Properties.Length; i++)
            {
                var currentProperties = SelectedElements
                    .Select(e => e.Properties.ElementAt(i))
                    .ToArray();

                var builder = new PropertyBuilder(this, _templateManager);
                var result2 = builder.BuildProperty(currentProperties, CurrentSelection, SelectedElements);
                if (result2 is not null)
                {
                    // The collapsed-category list is loaded once per rebuild and each property
                    // starts expanded unless its category description is in it.
                    result2.IsCategoryExpanded = !collapsedCategories.Contains(result2.Category.Description);
                    PropertyChangedEventManager.AddHandler(
                        result2,
                        Property_IsCategoryExpandedChanged,
                        nameof(result2.IsCategoryExpanded));
                    result.Add(result2);
                }
            }

            // Items is replaced only after all properties are built.
            Items.Clear();
            result.ToList().ForEach(Items.Add);
        }

        private bool AreTypesAndPropertyCountEqual()
        {
            var types = SelectedElements.Select(e => e.GetType()).Distinct();
            var propertyCount = SelectedElements.Select(e => e.Properties.Length).Distinct();
            return types.Count() == 1 && propertyCount.Count() == 1;
        }
        
        private void Property_IsCategoryExpandedChanged(object? sender, PropertyChangedEventArgs e)
        {
            // Nested calls raised by the loop below return here, so only the property the user
            // toggled drives the update.
            if (_categoryExpandedChanging)
            {
                return;
            }

            _categoryExpandedChanging = true;
            if (sender is PropertyViewModel property)
            {
                // Copies the toggled state to every property in AllItems with the same category
                // description, then saves the collapsed set.
                foreach (var same in AllItems.Where(p => p.Category.Description == property.Category.Description))
                {
                    same.IsCategoryExpanded = property.IsCategoryExpanded;
                }

                _categoriesParser.SaveCollapsedCategories();
            }

            _categoryExpandedChanging = false;
        }

        #region Overrides of HierarchyObject<PropertyViewModel>

        /// <summary>
        /// Passes the filter text on to the custom property manager.
        /// </summary>
        protected override void ApplyFilterOverride(string filter)
        {
            CustomProperties.ApplyFilter(filter);
        }

        #endregion

        public void Delete()
        {
            // Delegates to the inspector's DeleteCommand with the current page's elements; with no
            // current selection it does nothing.
            CurrentSelection?.Inspector.DeleteCommand.Execute(SelectedElements);
        }

        public bool CanDelete()
        {
            return CurrentSelection?.Inspector.DeleteCommand.CanExecute(SelectedElements) ?? false;
        }
    }
}
