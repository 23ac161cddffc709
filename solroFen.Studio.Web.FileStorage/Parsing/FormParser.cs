/*
 * Converts a workflow form between its model (Form, Section, Field, TitleElement) and the
 * serializable data classes, in both directions. Loading builds the Form first, with its binding
 * class resolved against the workflow's solution. It then adds the sections with their fields, the
 * title elements and the buttons. Each child is constructed with its parent, so its attributes can
 * be resolved against the form's binding. Saving walks the same tree from the top down into new
 * data objects, and at every level custom properties are copied last, after the other members.
 */
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Core.FileStorage;
using solroFen.Studio.Core.FileStorage.Parsing;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.FileStorage.DataClasses;

namespace solroFen.Studio.Web.FileStorage.Parsing;

internal class FormParser
{
    /// <summary>
    /// One helper instance of each kind per FormParser, reused for every nested element on both the
    /// load and the save path.
    /// </summary>
    readonly ClassParser _bindingParser = new();
    readonly AttributeParser _attributeParser = new();
    readonly BarParser _barParser = new();
    readonly CustomPropertiesParser _customPropertiesParser = new();

    /// <summary>
    /// Binding is assigned in the initializer before any child is loaded, because LoadTitleElement
    /// and LoadField read the form's Binding to resolve their attribute paths.
    /// </summary>
    internal Form LoadForm(FormData formData, solroFen.Studio.Core.Entities.Workflow.Workflow workflow)
    {
        var form = new Form(workflow)
        {
            Id = formData.Id, 
            Name = formData.Name,
            Position = formData.Position,
            Size = formData.Size,
            Binding = _bindingParser.LoadClass(formData.Binding, workflow.Solution),
        };

        foreach (var sectionData in formData.Sections)
        {
            var section = LoadSection(sectionData, form);
            form.Sections.Add(section);
        }

        // Title and Buttons may be absent from the data; a null collection is treated as empty, so
        // the form simply gets none.
        foreach (var titleElementData in formData.Title ?? [])
        {
            var titleElement = LoadTitleElement(titleElementData, form);
            form.Title.Add(titleElement);
        }

        foreach (var buttonData in formData.Buttons ?? [])
        {
            var button = _barParser.LoadButton(buttonData, form);
            form.Buttons.Add(button);
        }
            
        _customPropertiesParser.LoadCustomProperties(form, formData);
        
        return form;
    }
    
    /// <summary>
    /// The attribute is resolved against form.Binding, so the form passed in must already have its
    /// binding set.
    /// </summary>
    internal TitleElement LoadTitleElement(TitleElementData titleElementData, Form form)
    {
        var titleElement = new TitleElement(form)
        {
            Text = titleElementData.Text,
            Attribute = _attributeParser.LoadComplexAttribute(titleElementData.Attribute, form.Solution, form.Binding)
        };
        
        LoadTitleElementType(titleElementData, titleElement);
        
        return titleElement;
    }
    
    void LoadTitleElementType(TitleElementData titleElementData, TitleElement titleElement)
    {
        // Type is stored as the enum member name. If it is null or names no member, TryParse fails
        // and the element keeps the Type it was constructed with. A numeric string such as "2"
        // also parses, yielding that underlying value.
        if (System.Enum.TryParse(titleElementData.Type, out TitleElementType titleElementType))
        {
            titleElement.Type = titleElementType;
        }
    }

    internal Section LoadSection(SectionData sectionData, Form form)
    {
        var section = new Section(form) {Id = sectionData.Id, Name = sectionData.Name};

        foreach (var fieldData in sectionData.Fields)
        {
            var field = LoadField(fieldData, section);
            section.Fields.Add(field);
        }
            
        _customPropertiesParser.LoadCustomProperties(section, sectionData);
            
        return section;
    }

    /// <summary>
    /// Attribute and ColorAttribute are both resolved through section.Form against the form's
    /// binding. ControlType is stored as an integer and cast without a range check. An unnamed
    /// number such as 99 loads as that raw value, and SaveField casts it back, so the number is
    /// written out unchanged.
    /// </summary>
    internal Field LoadField(FieldData fieldData, Section section)
    {
        var field = new Field(section)
        {
            Id = fieldData.Id,
            Name = fieldData.Name,
            Attribute = _attributeParser.LoadComplexAttribute(fieldData.Attribute, section.Solution, section.Form.Binding),
            ColorAttribute = _attributeParser.LoadComplexAttribute(fieldData.ColorAttribute, section.Solution, section.Form.Binding),
            Width = fieldData.Width,
            ControlType = (ControlType)fieldData.ControlType,
            HelpText = fieldData.HelpText
        };
            
        _customPropertiesParser.LoadCustomProperties(field, fieldData);
        
        return field;
    }
        
    /// <summary>
    /// Title and Buttons get new empty lists before they are filled, so a form with none writes
    /// empty collections. Sections are appended to whatever list the new FormData already holds.
    /// </summary>
    internal FormData SaveForm(Form form)
    {
        var formData = new FormData
        {
            Id = form.Id,
            Name = form.Name,
            Binding = _bindingParser.SaveClass(form.Binding),
            Position = form.Position,
            Size = form.Size
        };

        formData.Title = [];
        foreach (var titleElement in form.Title)
        {
            var titleElementData = SaveTitleElement(titleElement);
            formData.Title.Add(titleElementData);
        }

        foreach (var section in form.Sections)
        {
            var sectionData = SaveSection(section);
            formData.Sections.Add(sectionData);
        }

        formData.Buttons = [];
        foreach (var button in form.Buttons)
        {
            var buttonData = _barParser.SaveButton(button);
            formData.Buttons.Add(buttonData);
        }
            
        _customPropertiesParser.SaveCustomProperties(form, formData);
            
        return formData;
    }

    /// <summary>
    /// Type is written as the enum member name, the form LoadTitleElementType parses back.
    /// </summary>
    internal TitleElementData SaveTitleElement(TitleElement titleElement)
    {
        return new TitleElementData
        {
            Attribute = _attributeParser.SaveComplexAttribute(titleElement.Attribute), 
            Text = titleElement.Text, 
            Type = titleElement.Type.ToString()
        };
    }
    
    internal SectionData SaveSection(Section section)
    {
        // Section Id and Name are copied first, then each field in model order, and then the
        // section's custom properties.
        var sectionData = new SectionData {Id = section.Id, Name = section.Name};
            
        foreach (var field in section.Fields)
        {
            var fieldData = SaveField(field);
            sectionData.Fields.Add(fieldData);
        }
            
        _customPropertiesParser.SaveCustomProperties(section, sectionData);
            
        return sectionData;
    }

    internal FieldData SaveField(Field field)
    {
        var fieldData = new FieldData
        {
            Id = field.Id, Name = field.Name, Attribute = _attributeParser.SaveComplexAttribute(field.Attribute), 
            ColorAttribute = _attributeParser.SaveComplexAttribute(field.ColorAttribute), Width = field.Width, 
            ControlType = (int)field.ControlType, HelpText = field.HelpText
        };
            
        _customPropertiesParser.SaveCustomProperties(field, fieldData);

        return fieldData;
    }
}
