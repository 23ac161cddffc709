/*
 * Converts a list view between the workflow model and its data class. Loading resolves the binding
 * class first, because the sort field and every column attribute are looked up against it. It then
 * builds the List, its columns and buttons, and finally its custom properties. Saving writes the
 * title only into Heading and builds new Columns and Buttons collections from the model.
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

internal class ListParser
{
    readonly ClassParser _bindingParser = new();
    readonly AttributeParser _attributeParser = new();
    readonly BarParser _barParser = new();
    readonly CustomPropertiesParser _customPropertiesParser = new();
    
    /// <summary>
    /// The binding is kept in a local so that the SortField lookup inside the same initializer can
    /// use it before the List exists; the columns later read it back through list.Binding. Mode is
    /// an integer cast to ListMode without a range check, and SaveList casts it back, so the number
    /// is written out unchanged.
    /// </summary>
    internal List LoadList(ListData listData, solroFen.Studio.Core.Entities.Workflow.Workflow workflow)
    {
        var binding = _bindingParser.LoadClass(listData.Binding, workflow.Solution);
        var list = new List(workflow)
        {
            Id = listData.Id,
            Name = listData.Name,
            Position = listData.Position,
            Size = listData.Size,
            Binding = binding,
            Title = LoadTitle(listData),
            Mode = (ListMode)listData.Mode,
            FilterFile = listData.FilterFile,
            SortDirection = LoadSortDirection(listData.SortDirection),
            SortField = _attributeParser.LoadDomainAttribute(workflow.Solution, listData.SortField, binding)
        };

        // A missing Columns or Buttons collection loads as empty.
        foreach (var columnData in listData.Columns ?? [])
        {
            var column = LoadColumn(columnData, list);
            list.Columns.Add(column);
        }

        foreach (var buttonData in listData.Buttons ?? [])
        {
            list.Buttons.Add(_barParser.LoadButton(buttonData, list));
        }
        
        _customPropertiesParser.LoadCustomProperties(list, listData);
        
        return list;
    }
    
    /// <summary>
    /// The data's Label becomes the column Name. Both attributes are resolved against list.Binding,
    /// so the list must already have its binding set.
    /// </summary>
    internal Column LoadColumn(ColumnData columnData, List list)
    {
        var column = new Column(list)
        {
            Id = columnData.Id,
            Name = columnData.Label,
            Attribute = _attributeParser.LoadComplexAttribute(columnData.Attribute, list.Solution, list.Binding),
            ColorAttribute = _attributeParser.LoadComplexAttribute(columnData.ColorAttribute, list.Solution, list.Binding),
            IsSearchable = columnData.IsSearchable
        };
            
        _customPropertiesParser.LoadCustomProperties(column, columnData);
        
        return column;
    }
    
    /// <summary>
    /// Returns the Text of the first title element whose Type equals "Static" exactly,
    /// case-sensitive. If there is no such element or no Title list, it falls back to Heading,
    /// which may itself be null.
    /// </summary>
    string LoadTitle(ListData listData)
    {
        if (listData.Title != null)
        {
            var staticTitleElement = listData.Title.FirstOrDefault(t => t.Type == "Static");
            if (staticTitleElement != null)
                return staticTitleElement.Text;
        }
        
        // old version: Title was called Heading with texts 
        return listData.Heading;
    }

    /// <summary>
    /// A null or unrecognised string gives default(SortDirection), the enum's zero value. SaveList
    /// writes the member name, so named values are read back as the same member.
    /// </summary>
    SortDirection LoadSortDirection(string sortDirectionData)
    {
        return System.Enum.TryParse(sortDirectionData, out SortDirection sortDirection) ? sortDirection : default;
    }
        
    /// <summary>
    /// No title elements are written; the title text goes to Heading, which LoadTitle returns when
    /// Title holds no Static element.
    /// </summary>
    internal ListData SaveList(List view)
    {
        var listData = new ListData
        {
            Id = view.Id,
            Name = view.Name,
            Heading = view.Title, // old version: Title was called Heading with texts 
            Binding = _bindingParser.SaveClass(view.Binding),
  
            Mode = (int)view.Mode,
            FilterFile = view.FilterFile,
            SortField = _attributeParser.SaveSimpleAttribute(view.SortField),
            SortDirection = view.SortDirection.ToString(),
            Columns = [],
            Position = view.Position,
            Size = view.Size,
        };

        foreach (var column in view.Columns)
        {
            listData.Columns.Add(SaveColumn(column));
        }

        listData.Buttons = [];
        foreach (var button in view.Buttons)
        {
            var buttonData = _barParser.SaveButton(button);
            listData.Buttons.Add(buttonData);
        }
            
        _customPropertiesParser.SaveCustomProperties(view, listData);
            
        return listData;
    }

    /// <summary>
    /// The column Name is written to Label, the reverse of LoadColumn, and its custom properties
    /// are added last.
    /// </summary>
    internal ColumnData SaveColumn(Column column)
    {
        var columnData = new ColumnData
        {
            Id = column.Id,
            Attribute = _attributeParser.SaveComplexAttribute(column.Attribute),
            ColorAttribute = _attributeParser.SaveComplexAttribute(column.ColorAttribute),
            Label = column.Name,
            IsSearchable = column.IsSearchable
        };
            
        _customPropertiesParser.SaveCustomProperties(column, columnData);
        
        return columnData;
    }
}
