/*
 * Loads a Form from DetailViewData and saves it back, walking the tree from form to sections to
 * fields. Shared view data goes through MobileViewParser, and the bound class through ClassParser.
 * Each field's attribute path goes through AttributeParser, resolved relative to the form's
 * binding. Loading also adds an "attribute" output port to the form for fields that have a custom
 * action or a change event. Each level copies its custom properties after its children.
 */
namespace solroFen.Studio.Mobile.FileStorage.Parsing;

using System;
using System.Linq;

using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.Entities.External;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Core.FileStorage;
using solroFen.Studio.Core.FileStorage.Parsing;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.Entities.Properties;
using solroFen.Studio.Mobile.FileStorage.Data;

[Obsolete("This class is deprecated since version 2.5. It will be removed in Version 2.11. Use the new class FormParser instead.")]
internal class DetailViewParser
{
    private readonly ClassParser _bindingParser = new();
    private readonly AttributeParser _attributeParser = new();
    private readonly MobileViewParser _mobileViewParser = new();
    private readonly CustomPropertiesParser _customPropertiesParser = new();

    internal Form LoadForm( DetailViewData viewData, Workflow workflow )
    {
        var formView = new Form( workflow );

        _mobileViewParser.LoadMobileView( formView, viewData );

        // The binding must be set before the sections load, because LoadField resolves each
        // attribute against section.Form.Binding.
        formView.Binding = _bindingParser.LoadClass( viewData.Binding, workflow.Solution );

        foreach ( var sectionData in viewData.Sections )
        {
            formView.Sections.Add( LoadSection( sectionData, formView ) );
        }

        _customPropertiesParser.LoadCustomProperties( formView, viewData );

        return formView;
    }

    private Section LoadSection( SectionData sectionData, Form form )
    {
        var section = new Section( form )
        {
            Id = sectionData.Id,
            Name = sectionData.Name,
        };

        foreach ( var fieldData in sectionData.Fields )
        {
            var field = LoadField( fieldData, section );
            section.Fields.Add( field );
        }

        _customPropertiesParser.LoadCustomProperties( section, sectionData );

        return section;
    }

    private Field LoadField( FieldData fieldData, Section section )
    {
        var field = new Field( section )
        {
            Id = fieldData.Id,
            Name = fieldData.Name,
            Attribute = _attributeParser.LoadComplexAttribute( fieldData.Attribute, section.Solution, section.Form.Binding ),
            Width = fieldData.Width,
            UserInteraction = fieldData.IsReadonly ? UserInteraction.Readonly : (UserInteraction) fieldData.UserInteraction,
            HasCustomAction = fieldData.HasCustomAction,
        };
        // A stored event keeps its id and name. If no event is stored but RaiseChangedEvent is
        // set, an event is built from the field alone. Because save writes only ChangedEvent, such
        // a field saves with an event object.
        if ( fieldData.ChangedEvent != null )
        {
            field.ChangedEvent = new ChangedEvent( field )
            {
                Id = fieldData.ChangedEvent.Id,
                Name = fieldData.ChangedEvent.Name,
            };
        }
        else if ( fieldData.RaiseChangedEvent )
        {
            field.ChangedEvent = new( field );
        }

        // A field whose attribute did not resolve gets no port, even with a custom action or
        // event.
        if ( field.Attribute != null )
        {
            if ( field.HasCustomAction ||
                 field.ChangedEvent != null )
            {
                // The last attribute in the path decides the port type: a Select external
                // attribute gives AttributeSelection, anything else gives Attribute. Each
                // qualifying field adds its own port named "attribute" to the form's outputs.
                var type = field.Attribute?.Attributes.LastOrDefault()?.ExternalAttributeType == ExternalAttributeType.Select
                    ? PortType.AttributeSelection
                    : PortType.Attribute;
                field.Form.Outputs.Add( new( field, "attribute", Translations.FieldAttributeOutputDescription, type ) );
            }
        }

        _customPropertiesParser.LoadCustomProperties( field, fieldData );

        return field;
    }

    internal DetailViewData SaveForm( Form view )
    {
        var formData = new DetailViewData();

        _mobileViewParser.SaveMobileView( view, formData );

        formData.Binding = _bindingParser.SaveClass( view.Binding );

        // Sections and their fields are saved in their current order.
        foreach ( var section in view.Sections )
        {
            var sectionData = SaveSection( section );
            formData.Sections.Add( sectionData );
        }

        _customPropertiesParser.SaveCustomProperties( view, formData );

        return formData;
    }

    private SectionData SaveSection( Section section )
    {
        var sectionData = new SectionData
        {
            Id = section.Id,
            Name = section.Name,
        };

        foreach ( var field in section.Fields )
        {
            var fieldData = SaveField( field );
            sectionData.Fields.Add( fieldData );
        }

        _customPropertiesParser.SaveCustomProperties( section, sectionData );

        return sectionData;
    }

    private FieldData SaveField( Field field )
    {
        var fieldData = new FieldData
        {
            Id = field.Id,
            Name = field.Name,
            Attribute = _attributeParser.SaveComplexAttribute( field.Attribute ),
            Width = field.Width,
            UserInteraction = (int) field.UserInteraction,
            ChangedEvent = field.ChangedEvent == null ? null : new()
            {
                Id = field.ChangedEvent.Id,
                Name = field.ChangedEvent.Name,
            },
            HasCustomAction = field.HasCustomAction,
        };

        _customPropertiesParser.SaveCustomProperties( field, fieldData );

        return fieldData;
    }
}
