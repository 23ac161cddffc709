/*
 * Builds a Form entity for a workflow from stored DetailViewData; it only loads and has no save
 * direction. The form's binding class is resolved first, because title elements and fields resolve
 * their attributes against form.Binding. The order is sections and their fields, then the title,
 * then buttons, and finally custom properties. The class carries an Obsolete attribute that points
 * to FormParser.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Core.FileStorage;
using solroFen.Studio.Core.FileStorage.Parsing;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.FileStorage.DataClasses;

namespace solroFen.Studio.Web.FileStorage.Parsing
{
    [Obsolete("This class is deprecated since version 2.5. It will be removed in Version 2.11. Use the new class FormParser instead.")]
    internal class DetailViewParser
    {
        private readonly ClassParser _bindingParser = new ClassParser();
        private readonly AttributeParser _attributeParser = new AttributeParser();
        private readonly BarParser _barParser = new BarParser();
        private readonly CustomPropertiesParser _customPropertiesParser = new CustomPropertiesParser();

        public DetailViewParser()
        {
        }

        internal Form LoadForm(DetailViewData detailViewData, Workflow workflow)
        {
            // Binding is set in the initializer, before the sections and title load, because
            // LoadField and LoadTitle read form.Binding.
            var form = new Form(workflow)
            {
                Id = detailViewData.Id,
                Name = detailViewData.Name,
                Position = detailViewData.Position,
                Size = detailViewData.Size,
                Binding = _bindingParser.LoadClass(detailViewData.Binding, workflow.Solution)
            };

            foreach (var sectionData in detailViewData.Sections)
            {
                var section = LoadSection(sectionData, form);
                form.Sections.Add(section);
            }

            LoadTitle(detailViewData.Title, form);

            // A null Buttons list is treated as empty. Sections has no such guard, so it must not
            // be null.
            foreach (var buttonData in detailViewData.Buttons ?? new List<ButtonData>())
            {
                form.Buttons.Add(_barParser.LoadButton(buttonData, form));
            }

            _customPropertiesParser.LoadCustomProperties(form, detailViewData);

            return form;
        }

        /// <summary>
        /// A null title sequence adds nothing. Elements are appended to form.Title, so entries
        /// already there are kept.
        /// </summary>
        internal void LoadTitle(IEnumerable<TitleElementData> titleElements, Form form)
        {
            foreach (var titleElementData in titleElements ?? Enumerable.Empty<TitleElementData>())
            {
                var titleElement = new TitleElement(form)
                {
                    Text = titleElementData.Text,
                    Attribute = _attributeParser.LoadComplexAttribute(titleElementData.Attribute, form.Solution, form.Binding)
                };

                LoadTitleElementType(titleElementData, titleElement);

                form.Title.Add(titleElement);
            }
        }

        private void LoadTitleElementType(TitleElementData titleElementData, TitleElement titleElement)
        {
            // A null or unknown type name leaves Type at its initial value.
            if (Enum.TryParse<TitleElementType>(titleElementData.Type, out var elementType))
            {
                titleElement.Type = elementType;
            }
        }

        /// <summary>
        /// The section is created with the form as parent, so its fields can reach the form's
        /// binding through section.Form.
        /// </summary>
        private Section LoadSection(SectionData sectionData, Form form)
        {
            var section = new Section(form)
            {
                Id = sectionData.Id,
                Name = sectionData.Name,
            };

            foreach (var fieldData in sectionData.Fields)
            {
                Field field = LoadField(fieldData, section);
                section.Fields.Add(field);
            }

            _customPropertiesParser.LoadCustomProperties(section, sectionData);

            return section;
        }

        private Field LoadField(FieldData fieldData, Section section)
        {
            // Field attributes are resolved against the binding of the section's form.
            var field = new Field(section)
            {
                Id = fieldData.Id,
                Name = fieldData.Name,
                Attribute = _attributeParser.LoadComplexAttribute(fieldData.Attribute, section.Solution, section.Form.Binding),
                Width = fieldData.Width
            };

            // Enum.ToObject does not check that the number names a member. A stored value such as
            // 99 is assigned as ControlType 99.
            if (Enum.ToObject(typeof(ControlType), fieldData.ControlType) is ControlType controlType)
            {
                field.ControlType = controlType;
            }

            _customPropertiesParser.LoadCustomProperties(field, fieldData);
            return field;
        }
    }
}
