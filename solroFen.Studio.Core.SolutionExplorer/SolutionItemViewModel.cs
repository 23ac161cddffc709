/*
 * Wraps a SolutionItem as a node in the explorer tree. It mirrors the item's Id and Name changes,
 * keeps expansion and cut-marking state, and supports in-place renaming. The constructor copies
 * the name, subscribes to the item's property changes and builds the property list; subclasses
 * supply properties, context menus and deletion. Renaming runs BeginEdit, then either EndEdit,
 * which asks the root explorer to rename, or CancelEdit, which restores the saved text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Selection;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Core.Menus;

namespace solroFen.Studio.Core.SolutionExplorer
{
	public abstract class SolutionItemViewModel : HierarchyObject<SolutionItemViewModel>, IEditableObject, IInspectable
	{
		private string _editingName = string.Empty;
		private bool _isExpanded;
		private bool _isMarkedForCut;
		private string _icon = string.Empty;
		private PropertyDefinition[] _properties = Array.Empty<PropertyDefinition>();
		
		protected string _cachedName;
		private bool _isEditing;

		public SolutionItemViewModel(SolutionItem item)
		{
			SolutionItem = item;

			SetName();

			InitializeSolutionItem();
			BuildProperties();
		}

		public Entity Entity => SolutionItem;
		public virtual string Id => SolutionItem.Id;
		public bool CanBeTranslated => false;
		public virtual bool CanBeInspected => true;
		public virtual bool CanBeDeleted => true;
		public virtual bool CanBeRenamed => true;
		public virtual string EditingName
		{
			get => _editingName;
			set =>  SetProperty(ref _editingName, value);
		}
		
		public SolutionItem SolutionItem { get; protected set; }
		public string Icon
		{
			get => _icon;
			set => SetProperty(ref _icon, value);
		}
		public override bool IsExpanded
		{
			// Nodes directly under the explorer, or with no parent, always report expanded. Other
			// nodes report expanded only if they have children and the flag is set, so an emptied
			// folder reads as collapsed while keeping its stored flag.
			get => Parent is SolutionExplorerViewModel || Parent == null || (Items.Count != 0 && _isExpanded);
			set
			{
				// For a nested node with no children the setter does nothing, so no change
				// notification is raised.
				if (Parent is SolutionExplorerViewModel || Parent == null || Items.Count != 0)
				{
					if (SetProperty(ref _isExpanded, value))
						OnIsExpandedChanged();
				}
			}
		}
		public bool IsMarkedForCut
		{
			get => _isMarkedForCut; 
			set => SetProperty(ref _isMarkedForCut, value);
		}
		public virtual bool IsReadonly => false;
		public abstract string TypeName { get; }
		
		public PropertyDefinition[] Properties
		{
			get => _properties;
			private set => SetProperty(ref _properties, value);
		}

		protected SolutionExplorerViewModel Explorer => Root as SolutionExplorerViewModel;

		public virtual void Delete()
		{
		}

		public void BuildProperties()
		{
			Properties = BuildPropertiesInternal().ToArray();
		}

		protected virtual List<PropertyDefinition> BuildPropertiesInternal()
		{
			return [];
		}

		internal List<MenuDefinition> BuildContextMenuItems()
		{
			return BuildContextMenuInternal();
		}

		protected virtual List<MenuDefinition> BuildContextMenuInternal()
		{
			return [];
		}

		protected void InitializeSolutionItem()
		{
			// An empty property name subscribes to every property change on the item.
			PropertyChangedEventManager.AddHandler(SolutionItem, SolutionItem_PropertyChanged, string.Empty);
		}

		private void SolutionItem_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == nameof(SolutionItem.Id))
			{
				RaisePropertyChanged(nameof(Id));
				return;
			}
			
			if (e.PropertyName == nameof(SolutionItem.Name))
			{
				RaisePropertyChanged(nameof(EditingName));
				// An outside rename during editing discards the typed text before Name is
				// refreshed.
				if (IsEditing)
					CancelEdit();
				
				SetName();
			}
		}

		protected virtual void SetName() => Name = SolutionItem.Name;
		
		public bool IsEditing
		{
			get => _isEditing;
			set => SetProperty(ref _isEditing, value);
		}
		
		public virtual void BeginEdit()
		{
			EditingName = Name;
			// This snapshot is what CancelEdit restores and what EndEdit compares against.
			_cachedName = EditingName;
			IsEditing = true;
		}

		public void CancelEdit()
		{
			// Without a prior BeginEdit the snapshot is null, so only IsEditing is cleared.
			if (_cachedName != null)
			{
				EditingName = _cachedName;
				_cachedName = null;
			}
			IsEditing = false;
		}

		public void EndEdit()
		{
			IsEditing = false;
			// Example: the snapshot is "A" and the typed text is "B". If Rename returns false, the
			// text goes back to "A". If there is no explorer root, the result is null rather than
			// false, so the text stays "B".
			if (EditingName != _cachedName)
				if (Explorer?.Rename(this, EditingName) == false && _cachedName != null)
					EditingName = _cachedName;
			_cachedName = null;
		}

		public void ToggleExpansion() => IsExpanded = !IsExpanded;

		string IInspectable.Name => Name;
	}
}
