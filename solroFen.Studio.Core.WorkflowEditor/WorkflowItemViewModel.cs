/*
 * A view-model base that wraps a WorkflowItem for the workflow editor, copying the item's position
 * and size into its own bindable properties and keeping them in step when the model raises
 * PropertyChanged. Geometry edits go back through ResizeModel, which passes the current view-model
 * values to the editor's ItemManager, and model changes come back through Model_PropertyChanged.
 * Subclasses supply the type name, child items, property definitions and context menu entries.
 * Initialize must be called after construction to fill Properties. Parent links form a tree that
 * Root walks upward and AllItems flattens downward.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Extensions;
using solroFen.Studio.Core.Contract.Selection;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Core.Menus;
using solroFen.Studio.Core.WorkflowEditor.Properties;
using Point = System.Windows.Point;

namespace solroFen.Studio.Core.WorkflowEditor
{
    public abstract class WorkflowItemViewModel : ObservableObject, IWorkflowItemViewModel, IInspectableCustomProperties, IInspectable
    {
        private Point _position;
        private double _width;
        private double _height;
        /// <summary>
        /// Starts as an empty array so bindings never see null before Initialize builds the real
        /// definitions.
        /// </summary>
        private PropertyDefinition[] _properties = Array.Empty<PropertyDefinition>();
        private bool _isSelected;
        private bool _isHighlighted;
        private IWorkflowItemViewModel _parent;

        public WorkflowItemViewModel(WorkflowEditorViewModel editor, WorkflowItem item)
        {
            Editor = editor;
            WorkflowItem = item;

            Position = new Point(item.Position.X, item.Position.Y);
            Width = item.Size.Width;
            Height = item.Size.Height;

            // The weak event manager keeps the model from holding this view-model alive, and the
            // empty property name subscribes to every property change.
            PropertyChangedEventManager.AddHandler(WorkflowItem, Model_PropertyChanged, string.Empty);
        }

        public abstract string TypeName { get; }

        public WorkflowItem WorkflowItem { get; }

        public WorkflowItem Model => WorkflowItem;

        public WorkflowEditorViewModel Editor { get; }

        public string Name => WorkflowItem.Name;

        public Entity Entity => WorkflowItem;

        public virtual bool CanBeTranslated => false;

        public virtual bool CanBeRenamed => true;

        public virtual bool CanBeInspected => true;

        public virtual bool CanBeDeleted => true;

        public virtual bool SupportsCustomProperties => true;

        public virtual string Icon => WorkflowItem.Icon;

        public virtual int ZIndex => 0;

        public Point Position
        {
            get => _position;
            set => SetProperty(ref _position, value);
        }

        public double Width
        {
            get => _width;
            set => SetProperty(ref _width, value);
        }

        public double Height
        {
            get => _height;
            set => SetProperty(ref _height, value);
        }

        public PropertyDefinition[] Properties
        {
            get => _properties;
            private set => SetProperty(ref _properties, value);
        }

        /// <summary>
        /// True only while no edge in Editor.Items has this item as its StartItem, so once one edge
        /// leaves the item it stops offering itself as a source unless a subclass overrides this;
        /// each read scans all editor items.
        /// </summary>
        public virtual bool IsEdgeSource => !Editor.Items.OfType<IEdgeViewModel>().Any(t => t.StartItem == this);

        public virtual bool IsEdgeTarget => true;

        public ObservableCollection<CustomProperty> CustomProperties => WorkflowItem.CustomProperties;

        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                // The hook runs only when the stored value actually changed, so setting the same
                // selection twice does nothing.
                if (SetProperty(ref _isSelected, value))
                {
                    OnIsSelectedChanged();
                }
            }
        }

        protected virtual void OnIsSelectedChanged()
        {
            // Selecting or deselecting always clears any highlight.
            IsHighlighted = false;
        }

        public bool IsHighlighted
        {
            get => _isHighlighted;
            set => SetProperty(ref _isHighlighted, value);
        }

        public virtual IEnumerable<IWorkflowItemViewModel> Items => [];

        /// <summary>
        /// Collects the children of Items and, through each child's own Items, their descendants,
        /// excluding this item itself.
        /// </summary>
        public IEnumerable<IWorkflowItemViewModel> AllItems => Items.Flatten(i => i.Items);

        public IWorkflowItemViewModel Parent
        {
            get => _parent;
            set => SetProperty(ref _parent, value);
        }

        public IWorkflowItemViewModel Root
        {
            get
            {
                // Climbs Parent links until one is null, so an item without a parent is its own
                // root.
                IWorkflowItemViewModel r = this;

                while (r.Parent is not null)
                    r = r.Parent;

                return r;
            }
        }

        public virtual void Initialize()
        {
            BuildProperties();
        }

        public void BuildProperties()
        {
            // Each call builds a new array, so Properties is replaced and change notification is
            // raised on every rebuild.
            Properties = [.. BuildPropertiesOverride()];
        }

        protected virtual List<PropertyDefinition> BuildPropertiesOverride()
        {
            return [];
        }

        public List<MenuDefinition> BuildContextMenuItems()
        {
            return BuildContextMenuInternal();
        }

        /// <summary>
        /// Returns five entries: cut, copy, paste and delete share the 7_CopyPaste group, ordered
        /// 0, 100, 200 and 300, and show-properties sits alone in 9_Properties at 0. Overrides can
        /// add to or trim this list.
        /// </summary>
        protected virtual List<MenuDefinition> BuildContextMenuInternal()
        {
            return
            [
                new(
                    "WorkflowEditor.Cut",
                    Translations.CutAccessText,
                    null,
                    "Pit.Studio.Cut",
                    "CutIcon",
                    "7_CopyPaste",
                    0),
                new(
                    "WorkflowEditor.Copy",
                    Translations.CopyAccessText,
                    null,
                    "Pit.Studio.Copy",
                    "CopyIcon",
                    "7_CopyPaste",
                    100),
                new(
                    "WorkflowEditor.Paste",
                    Translations.PasteAccessText,
                    null,
                    "Pit.Studio.Paste",
                    "PasteIcon",
                    "7_CopyPaste",
                    200),
                new(
                    "WorkflowEditor.Delete",
                    Translations.DeleteAccessText,
                    null,
                    "Pit.Studio.Delete",
                    "DeleteIcon",
                    "7_CopyPaste",
                    300),
                new(
                    "WorkflowEditor.ShowProperties",
                    Translations.PropertiesAccessText,
                    null,
                    "Pit.Studio.ShowProperties",
                    "PropertiesIcon",
                    "9_Properties",
                    0)
            ];
        }

        public void ResizeModel()
        {
            // Converts the WPF point and the dimensions to the contract types. The model is not
            // written here; the ItemManager applies the change, and any resulting model
            // notification returns through Model_PropertyChanged.
            var position = new Contract.Point(Position.X, Position.Y);
            var size = new Contract.Size(Width, Height);

            Editor.ItemManager.Resize(WorkflowItem, position, size);
        }

        protected virtual void Model_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "Name":
                    // Name is read straight from the model, so only the notification needs
                    // forwarding.
                    RaisePropertyChanged("Name");
                    break;
                case "Position":
                    // Rebuilds the WPF point from the model so that moves made elsewhere, for
                    // example by ResizeModel, show up on the canvas.
                    Position = new Point(WorkflowItem.Position.X, WorkflowItem.Position.Y);
                    break;
                case "Size":
                    // Width and Height are set one after the other, so listeners may briefly see
                    // the new width paired with the old height.
                    Width = WorkflowItem.Size.Width;
                    Height = WorkflowItem.Size.Height;
                    break;
            }
        }
    }
}
