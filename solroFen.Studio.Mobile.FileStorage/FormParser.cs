/*
 * Converts stored form data to the in-memory form model and back. Loading builds the form, applies
 * mobile view settings and the binding class, then each section and its fields in stored order,
 * with custom properties applied last at every level. Field attributes are resolved against the
 * form's binding, so the binding must be set before any section is loaded. Loading a field may
 * also add an output port to its form. Saving walks the same tree in the same order and builds
 * fresh data objects.
 */
#region

using solroFen.Studio.Core.Entities.External;
using solroFen.Studio.Core.FileStorage;
using solroFen.Studio.Core.FileStorage.Parsing;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.Entities.Properties;
using solroFen.Studio.Mobile.FileStorage.Data;
using System;
using System.Linq;

#endregion

namespace solroFen.Studio.Mobile.FileStorage.Parsing;

internal class FormParser
{
    /// <summary>
    /// Parses the class the form is bound to; field attributes are later resolved against it.
    /// </summary>
    private readonly ClassParser _bindingParser = new();
    private readonly AttributeParser _attributeParser = new();
    private readonly MobileViewParser _mobileViewParser = new();
    private readonly CustomPropertiesParser _customPropertiesParser = new();

    internal Form LoadForm(FormData viewData, Core.Entities.Workflow.Workflow workflow)
    {
        Form form = new(workflow);
        _mobileViewParser.LoadMobileView(form, viewData);

        // Must come before the sections loop: LoadField passes section.Form.Binding to the
        // attribute parser, which would otherwise see the binding unset.
        form.Binding = _bindingParser.LoadClass(viewData.Binding, workflow.Solution);

        foreach (SectionData sectionData in viewData.Sections)
        {
            form.Sections.Add(LoadSection(sectionData, form));
        }

        _customPropertiesParser.LoadCustomProperties(form, viewData);

        return form;
    }

    internal Section LoadSection(SectionData sectionData, Form form)
    {
        Section section = new(form)
        {
            Id = sectionData.Id,
            Name = sectionData.Name,
        };

        foreach (FieldData fieldData in sectionData.Fields)
        {
            Field field = LoadField(fieldData, section);
            section.Fields.Add(field);
        }

        _customPropertiesParser.LoadCustomProperties(section, sectionData);

        return section;
    }

    /// <summary>
    /// Needs a section already attached to its form, because it reads section.Form.Binding and adds
    /// outputs to field.Form.
    /// </summary>
    internal Field LoadField(FieldData fieldData, Section section)
    {
        Field field = new(section)
        {
            Id = fieldData.Id,
            Name = fieldData.Name,
            Attribute = _attributeParser.LoadComplexAttribute(fieldData.Attribute, section.Solution, section.Form.Binding),
            Width = fieldData.Width,
            ControlType = (ControlType)fieldData.ControlType,
            UserInteraction = (UserInteraction)fieldData.UserInteraction,
            HasCustomAction = fieldData.HasCustomAction,
        };

        // The changed event is set before the output check below, which reads field.ChangedEvent;
        // moving this later would drop the output for fields that only have a changed event.
        if (fieldData.ChangedEvent != null)
        {
            field.ChangedEvent = new ChangedEvent(field)
            {
                Id = fieldData.ChangedEvent.Id,
                Name = fieldData.ChangedEvent.Name,
            };
        }

        if (field.Attribute != null)
        {
            // A field with both a custom action and a changed event still adds just one output,
            // named "attribute", to the form.
            if (field.HasCustomAction || field.ChangedEvent != null)
            {
                // The port is a Boolean when the last attribute in the path is a reference, and a
                // String otherwise, including when the path is empty, as FieldManager makes it.
                PortType type = field.Attribute?.Attributes.LastOrDefault()?.ExternalAttributeType == ExternalAttributeType.Reference ? PortType.Boolean : PortType.String;
                field.Form.Outputs.Add(new Output(field, "attribute", Translations.FieldAttributeOutputDescription, type));
            }
        }

        if (fieldData.DynamicEvent != null)
        {
            field.DynamicEvent = new DynamicEvent(field)
            {
                Id = fieldData.DynamicEvent.Id,
                Name = fieldData.DynamicEvent.Name,
            };
        }

        _customPropertiesParser.LoadCustomProperties(field, fieldData);

        return field;
    }

    /// <summary>
    /// Mirrors LoadForm step for step, so a form saved here can be loaded back through LoadForm.
    /// </summary>
    internal FormData SaveForm(Form view)
    {
        FormData viewData = new();

        _mobileViewParser.SaveMobileView(view, viewData);

        viewData.Binding = _bindingParser.SaveClass(view.Binding);

        foreach (Section section in view.Sections)
        {
            SectionData sectionData = SaveSection(section);
            viewData.Sections.Add(sectionData);
        }

        _customPropertiesParser.SaveCustomProperties(view, viewData);

        return viewData;
    }

    internal SectionData SaveSection(Section section)
    {
        SectionData sectionData = new()
        {
            Id = section.Id,
            Name = section.Name,
        };

        foreach (Field field in section.Fields)
        {
            FieldData fieldData = SaveField(field);
            sectionData.Fields.Add(fieldData);
        }

        _customPropertiesParser.SaveCustomProperties(section, sectionData);

        return sectionData;
    }

    internal FieldData SaveField(Field field)
    {
        FieldData fieldData = new()
        {
            Id = field.Id,
            Name = field.Name,
            Attribute = _attributeParser.SaveComplexAttribute(field.Attribute),
            Width = field.Width,
            ControlType = (int)field.ControlType,
            ChangedEvent = field.ChangedEvent == null ? null : new ChangedEventData()
            {
                Id = field.ChangedEvent.Id,
                Name = field.ChangedEvent.Name,
            },
            HasCustomAction = field.HasCustomAction,
            DynamicEvent = field.DynamicEvent == null ? null : new DynamicEventData()
            {
                Id = field.DynamicEvent.Id,
                Name = field.DynamicEvent.Name
            },
            UserInteraction = (int)field.UserInteraction,
        };

        _customPropertiesParser.SaveCustomProperties(field, fieldData);

        return fieldData;
    }
}
