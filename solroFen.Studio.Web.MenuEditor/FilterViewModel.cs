using solroFen.Studio.Core.Contract.Selection;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.MenuEditor.Resources;
using System.Collections.Generic;
using System.ComponentModel;

namespace solroFen.Studio.Web.MenuEditor;

/// <summary>
/// Repräsentiert die Ansicht eines FilterElements.
/// </summary>
public class FilterViewModel : MenuObjectViewModel
{
    #region Properties

    /// <summary>
    /// Ruft den <see cref="MenuFilter"/> ab.
    /// </summary>
    public MenuFilter Filter { get; }

    /// <summary>
    /// Ruft den Namen des Filters ab oder legt diesen fest.
    /// </summary>
    public string FilterName
    {
        get => Filter.Name;
        set => Filter.Name = value;
    }

    /// <summary>
    /// Ruft den Dateipfad des Filters ab oder legt diesen fest.
    /// </summary>
    public string FilterFile
    {
        get => Filter.FilterFile;
        set => Filter.FilterFile = value;
    }

    /// <inheritdoc />
    public override string Icon => "FilterIcon";

    /// <inheritdoc />
    public override string TypeName => Translations.TypeNameFilter;

    #endregion

    #region Constructors

    /// <summary>
    /// Erstellt eine neue Instanz der <see cref="FilterViewModel"/>-Klasse.
    /// </summary>
    /// <param name="filter">Der zugrundeliegende <see cref="MenuFilter"/>.</param>
    public FilterViewModel(MenuFilter filter) : base(filter)
    {
        // Name is a copy of the filter name, kept in step by Filter_PropertyChanged.
        Name = filter.Name;
        Filter = filter;

        // The weak event manager lets this view model be collected while the filter lives on. The
        // empty property name subscribes to changes of every property.
        PropertyChangedEventManager.AddHandler(filter, Filter_PropertyChanged, string.Empty);
        
        // This runs last, so Filter is already assigned when the property list is built.
        BuildProperties();
    }

    #endregion

    #region Methods

    private void Filter_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        switch (e.PropertyName)
        {
            // A rename raises FilterName and also refreshes the copied Name, so both displays
            // follow the filter.
            case nameof(Filter.Name):
                RaisePropertyChanged(nameof(FilterName));
                Name = Filter.Name;
                break;
            case nameof(Filter.FilterFile):
                RaisePropertyChanged(nameof(FilterFile));
                break;
        }
    }

    /// <inheritdoc />
    protected override List<PropertyDefinition> BuildPropertiesInternal()
    {
        // The filter's own entries are appended after the base entries, so they appear below them.
        var standardList = base.BuildPropertiesInternal();

        standardList.Add(new PropertyDefinition(nameof(FilterName), Translations.Name, Translations.FilterNameDescription));
        standardList.Add(new PropertyDefinition(nameof(FilterFile), Translations.File, Translations.FilterFileDescription));

        return standardList;
    }


    #endregion
}
