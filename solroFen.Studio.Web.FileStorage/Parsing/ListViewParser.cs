/*
 * Reads ListViewData into the current List model; this class only loads and has no save method. It
 * resolves the binding first for the sort field and the columns. It then fills the title, sort
 * settings, columns, buttons and custom properties. It sets neither Mode nor the columns'
 * ColorAttribute and IsSearchable.
 */
using System.Collections.Generic;
using System.Linq;
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Core.FileStorage;
using solroFen.Studio.Core.FileStorage.Parsing;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.FileStorage.DataClasses;

namespace solroFen.Studio.Web.FileStorage.Parsing;

[System.Obsolete("This class is deprecated since version 2.5. It will be removed in Version 2.11. Use the new class ListParser instead.")]
internal class ListViewParser
{
    readonly ClassParser _bindingParser = new();
    readonly AttributeParser _attributeParser = new();
    readonly BarParser _barParser = new();
    readonly CustomPropertiesParser _customPropertiesParser = new();
    
    /// <summary>
    /// Binding is loaded into a local first so the SortField lookup can use it within the
    /// initializer, before listView exists.
    /// </summary>
    internal List LoadList(ListViewData listViewData, solroFen.Studio.Core.Entities.Workflow.Workflow workflow)
    {
        var binding = _bindingParser.LoadClass(listViewData.Binding, workflow.Solution);
        var listView = new List(workflow)
        {
            Id = listViewData.Id,
            Name = listViewData.Name,
            Position = listViewData.Position,
            Size = listViewData.Size,
            Binding = binding,
            Title = LoadTitle(listViewData),
            SortDirection = LoadSortDirection(listViewData.SortDirection),
            SortField = _attributeParser.LoadDomainAttribute(workflow.Solution, listViewData.SortField, binding)
        };
        
        LoadColumns(listViewData, listView);
        
        foreach (var buttonData in listViewData.Buttons ?? [])
        {
            listView.Buttons.Add(_barParser.LoadButton(buttonData, listView));
        }
        
        _customPropertiesParser.LoadCustomProperties(listView, listViewData);
        
        return listView;
    }

    /// <summary>
    /// Uses the first title element whose Type is exactly "Static". Otherwise it falls back to
    /// Heading, which may be null.
    /// </summary>
    string LoadTitle(ListViewData listViewData)
    {
        if (listViewData.Title != null)
        {
            var staticTitleElement = listViewData.Title.FirstOrDefault(t => t.Type == "Static");
            if (staticTitleElement != null)
                return staticTitleElement.Text;
        }
        
        // old version: Title was called Heading with texts 
        return listViewData.Heading;
    }

    /// <summary>
    /// A null Columns collection leaves the list without columns. Each Label becomes the column
    /// Name, and each attribute is resolved against listView.Binding, so the binding must be set
    /// before this runs.
    /// </summary>
    void LoadColumns(ListViewData listViewData, List listView)
    {
        if (listViewData.Columns == null)
            return;

        foreach (var columnData in listViewData.Columns)
        {
            var column = new Column(listView)
            {
                Id = columnData.Id,
                Name = columnData.Label,
                Attribute = _attributeParser.LoadComplexAttribute(columnData.Attribute, listView.Solution, listView.Binding),
            };
            
            _customPropertiesParser.LoadCustomProperties(column, columnData);
            
            listView.Columns.Add(column);
        }
    }

    /// <summary>
    /// A null or unknown name yields default(SortDirection), the enum's zero value.
    /// </summary>
    SortDirection LoadSortDirection(string sortDirectionData)
    {
        return System.Enum.TryParse(sortDirectionData, out SortDirection sortDirection) ? sortDirection : default;
    }
}
