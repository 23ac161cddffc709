/*
 * Publishes as Selection the ISelector belonging to the active docking panel, which is either the
 * panel itself or its DataContext. It hooks the docking manager's PropertyChanged, and when
 * ActivePanel changes it unhooks the old selector, looks up the new one and hooks its
 * PropertyChanged. A change to the selector's SelectedElements is passed on as a Selection change,
 * so listeners refresh even though the selector object is the same. A DocumentClosedMessage for
 * the current selector clears Selection.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Docking;
using solroFen.Studio.Core.Contract.Messages;
using solroFen.Studio.Core.Contract.Selection;
using solroFen.Studio.Core.Contract.Services;
using System.ComponentModel;

namespace solroFen.Studio.Core.Properties
{
    public class SelectionTracker : ObservableObject
    {
        private ISelector? _selection;
        private readonly IDockingManager _dockingManager;
        
        public ISelector? Selection
        {
            get => _selection;

            private set
            {
                SetProperty(ref _selection, value);
            }
        }

        public SelectionTracker(IDockingManager dockingManager, IMessageBroker messageBroker)
        {
            _dockingManager = dockingManager;

            messageBroker.Subscribe<DocumentClosedMessage>(DocumentClosed);

            // Run in the constructor so a panel that is already active is picked up without
            // waiting for a change.
            AttachToDockingManager();
        }

        private void DocumentClosed(DocumentClosedMessage message)
        {
            // Acts only when the closed document is the selector currently tracked; other closures
            // leave Selection alone.
            if (message.Document == Selection)
            {
                Selection = null;
            }
        }

        private void AttachToDockingManager()
        {
            _dockingManager.PropertyChanged += OnActivePanelChanged;
            AttachToActivePanel();
        }

        private void OnActivePanelChanged(object? sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(_dockingManager.ActivePanel))
            {
                AttachToActivePanel();
            }
        }

        private void AttachToActivePanel()
        {
            ISelector? selector = GetSelectorFromActivePanel();

            // The old selector is unhooked first so its later changes no longer raise Selection
            // changes here.
            if (Selection != null)
            {
                Selection.PropertyChanged -= OnSelectedElementsChanged;
            }

            Selection = selector;

            if (Selection != null)
            {
                Selection.PropertyChanged += OnSelectedElementsChanged;
            }
        }

        private ISelector? GetSelectorFromActivePanel()
        {
            // Activating the property explorer keeps the current selection, so focusing it does
            // not empty what it shows; the detach and reattach that follow leave the same selector
            // hooked.
            if (_dockingManager.ActivePanel is PropertyExplorer)
            {
                return Selection;
            }

            if (_dockingManager.ActivePanel is ISelector selection)
            {
                return selection;
            }

            // The ?. covers the case where no panel is active; that case, like a panel with no
            // selector at all, yields null.
            if (_dockingManager.ActivePanel?.DataContext is ISelector selectionFromDataContext)
            {
                return selectionFromDataContext;
            }

            return null;
        }

        private void OnSelectedElementsChanged(object? sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(ISelector.SelectedElements))
            {
                // Raised even though the selector reference is unchanged, so bindings on Selection
                // re-read the selected elements.
                RaisePropertyChanged(nameof(Selection));
            }
        }
    }
}
