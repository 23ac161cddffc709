using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Selection;
using solroFen.Studio.Core.Contract.TranslatableText;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Web.Entities;

namespace solroFen.Studio.Web.CockpitEditor.CockpitItems;

/// <summary>
/// Base of the view models of the items on a cockpit: the item, its selection state, its title as a
/// translatable text and the properties shown in the inspector.
/// </summary>
public abstract class CockpitItemViewModel : ObservableObject, IInspectableCustomProperties
{
    private bool _isSelected;
    private PropertyDefinition[] _properties = Array.Empty<PropertyDefinition>();

    protected CockpitItemViewModel(CockpitEditorViewModel editor, CockpitItem item)
    {
        Editor = editor;
        CockpitItem = item;
        Title = editor.Factory.CreateTranslatableText(item);

        // Weak subscription, so the item does not keep this view model alive; the empty name
        // receives every property change.
        PropertyChangedEventManager.AddHandler(item, Model_PropertyChanged, string.Empty);
    }

    public CockpitEditorViewModel Editor { get; }

    public CockpitItem CockpitItem { get; }

    public Entity Entity => CockpitItem;

    public string Name => CockpitItem.Name;

    public abstract string TypeName { get; }

    public abstract string Icon { get; }

    /// <summary>
    /// The name of the item as shown on the page; it is the key of its translations.
    /// </summary>
    public TranslatableTextViewModel Title { get; }

    public virtual bool CanBeTranslated => true;

    public bool IsSelected
    {
        get => _isSelected;
        set => SetProperty(ref _isSelected, value);
    }

    /// <summary>
    /// The nested items; none unless a subclass adds them.
    /// </summary>
    public virtual IEnumerable<CockpitItemViewModel> Items => Enumerable.Empty<CockpitItemViewModel>();

    public PropertyDefinition[] Properties
    {
        get => _properties;
        private set => SetProperty(ref _properties, value);
    }

    public bool SupportsCustomProperties => true;

    public ObservableCollection<CustomProperty> CustomProperties => CockpitItem.CustomProperties;

    /// <summary>
    /// Replaces the whole array, so bindings to Properties receive a new value.
    /// </summary>
    public void BuildProperties()
    {
        Properties = BuildPropertiesInternal().ToArray();
    }

    /// <summary>
    /// Returns an empty list. Overrides call base and append to it.
    /// </summary>
    protected virtual List<PropertyDefinition> BuildPropertiesInternal()
    {
        return new List<PropertyDefinition>();
    }

    /// <summary>
    /// A rename of the item reaches its name and its title.
    /// </summary>
    protected virtual void Model_PropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        if (e.PropertyName == nameof(CockpitItem.Name))
        {
            Title.Text = CockpitItem.Name;
            RaisePropertyChanged(nameof(Name));
        }
    }
}
