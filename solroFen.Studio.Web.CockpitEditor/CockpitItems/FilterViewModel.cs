/*
 * Shows one cockpit filter in the editor. FilterName and FilterFile read and write the filter
 * itself. Changes made to the filter elsewhere come back through Model_PropertyChanged, which
 * raises the matching view-model property so the inspector refreshes. The base class keeps the
 * title in step, and this class turns translation off.
 */
using System.Collections.Generic;
using System.ComponentModel;
using solroFen.Studio.Core.Contract.Selection;
using solroFen.Studio.Web.CockpitEditor.Resources;
using solroFen.Studio.Web.Entities;

namespace solroFen.Studio.Web.CockpitEditor.CockpitItems;

/// <summary>
/// An entry of the filter list of a tile or chart button: the filter's name and file.
/// </summary>
public class FilterViewModel : CockpitItemViewModel
{
    public FilterViewModel(CockpitFilter filter, CockpitEditorViewModel editor) : base(editor, filter)
    {
        Filter = filter;
        // The property list here is fixed, so one build at construction is enough.
        BuildProperties();
    }

    public CockpitFilter Filter { get; }

    public override string TypeName => Translations.Filter;

    public override string Icon => "FilterIcon";

    public override bool CanBeTranslated => false;

    public string FilterName
    {
        get => Filter.Name;
        set => Filter.Name = value;
    }

    public string FilterFile
    {
        get => Filter.FilterFile;
        set => Filter.FilterFile = value;
    }

    protected override void Model_PropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        base.Model_PropertyChanged(sender, e);
        // A rename arrives here once but is reported twice: the base raises Name and refreshes the
        // title, and this case raises FilterName.
        switch (e.PropertyName)
        {
            case nameof(CockpitFilter.Name):
                RaisePropertyChanged(nameof(FilterName));
                break;
            case nameof(CockpitFilter.FilterFile):
                RaisePropertyChanged(nameof(FilterFile));
                break;
        }
    }

    protected override List<PropertyDefinition> BuildPropertiesInternal()
    {
        var list = base.BuildPropertiesInternal();
        list.Add(new PropertyDefinition(nameof(FilterName), Translations.Name, Translations.FilterNameDescription));
        list.Add(new PropertyDefinition(nameof(FilterFile), Translations.File, Translations.FilterFileDescription));
        return list;
    }
}
