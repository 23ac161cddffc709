/*
 * Builds and edits forms made of sections and fields. A new form or section is seeded with a first
 * child, and binding a form to a domain class remaps its attributes. Fields can be created from
 * attributes, re-bound, recoloured and moved between sections. Apart from CreateForm, changes made
 * directly here register an undo unit whose action calls a paired method; that method applies the
 * inverse and registers its own unit, so undo and redo alternate on the same captured objects.
 * Field creation and attribute changes add or remove default-language translations, while renames,
 * plain values and deletions go to the shared modifier and remover.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Internal.Services;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Contract.Workflow;
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.Entities.Localization;
using solroFen.Studio.Core.Entities.Undo;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Web.Contract.Managers;
using solroFen.Studio.Web.Entities;
using System.Collections.Generic;
using System.Linq;
using Translations = solroFen.Studio.Web.Routines.Properties.Translations;

namespace solroFen.Studio.Web.Routines.Managers
{
    internal class FormManager : IFormManager
    {
        private readonly IWorkflowItemCreator _creator;
        private readonly IWorkflowItemModifier _modifier;
        private readonly IWorkflowItemRemover _remover;
        private readonly ITranslationManager _translationManager;
        private readonly IAttributeLocator _attributeLocator;
        private readonly INamingScopeManager _namingScopeManager;
        private readonly IWorkflowLogger _logger;

        public FormManager(
            IWorkflowItemCreator creator, 
            IWorkflowItemModifier modifier, 
            IWorkflowItemRemover remover, 
            ITranslationManager translationManager, 
            IAttributeLocator attributeLocator, 
            INamingScopeManager namingScopeManager,
            IWorkflowLogger logger)
        {
            _creator = creator;
            _modifier = modifier;
            _remover = remover;
            _translationManager = translationManager;
            _attributeLocator = attributeLocator;
            _namingScopeManager = namingScopeManager;
            _logger = logger;
        }

        /// <summary>
        /// A new form starts with one section holding one field. Each child is added to its parent
        /// collection before its scoped name is applied. No undo unit is registered here.
        /// </summary>
        public Form CreateForm(Core.Entities.Workflow.Workflow workflow, Point position)
        {
            var edFormView = _creator.CreateRootItem<Form>(workflow, position, nameof(Form));

            var firstSection = new Section(edFormView);
            edFormView.Sections.Add(firstSection);
            firstSection.Name = _namingScopeManager.ApplyNamingScope(firstSection, "Section");

            var firstField = new Field(firstSection);
            firstSection.Fields.Add(firstField);
            firstField.Name = _namingScopeManager.ApplyNamingScope(firstField, "Field");

            return edFormView;
        }

        /// <summary>
        /// Returns early when the binding is unchanged. Title elements of attribute type, and every
        /// field's Attribute and ColorAttribute, are each replaced by the equivalent attribute the
        /// locator finds for the new class. The loops iterate ToList snapshots. Undo calls this
        /// method with the old binding, so attributes are remapped again against that class rather
        /// than restored from saved values.
        /// </summary>
        public void SetClass(Form form, DomainClass binding)
        {
            var oldBinding = form.Binding;
            if (oldBinding == binding) return;

            form.Binding = binding;
            foreach (var titleElement in form.Title.Where(t => t.Type == TitleElementType.Attribute).ToList())
            {
                titleElement.Attribute = _attributeLocator.LocateEquivalentAttribute(titleElement.Attribute, binding);
            }
            foreach (var field in form.Fields.ToList())
            {
                field.Attribute = _attributeLocator.LocateEquivalentAttribute(field.Attribute, binding);
            }
            foreach (var field in form.Fields.ToList())
            {
                field.ColorAttribute = _attributeLocator.LocateEquivalentAttribute(field.ColorAttribute, binding);
            }

            // Allow undo of form binding change
            form.Workflow.UndoManager.Add(new UndoUnit(Translations.SetClass, () =>
            {
                SetClass(form, oldBinding);
            }));

            _logger.Log(
                form,
                $"Set binding of form '{form}' from '{oldBinding}' to '{binding}'.");
        }

        public void DeleteForm(Form form)
        {
            _remover.Remove(form);
        }

        /// <summary>
        /// Like CreateForm, the new section gets one field. The undo unit removes the section with
        /// its field still inside, so redo through AddSection restores both.
        /// </summary>
        public Section CreateSection(Form form)
        {
            var section = new Section(form);
            form.Sections.Add(section);
            section.Name = _namingScopeManager.ApplyNamingScope(section, "Section");

            var field = new Field(section);
            section.Fields.Add(field);
            field.Name = _namingScopeManager.ApplyNamingScope(field, "Field");

            // Allow undo of section creation
            form.Workflow.UndoManager.Add(new UndoUnit(Translations.CreateSection, () =>
            {
                RemoveSection(form, section);
            }));

            _logger.Log(
                form,
                $"Created new section '{section}' for form '{form}'.");

            return section;
        }

        private void AddSection(Form form, Section section)
        {
            form.Sections.Add(section);

            // Allow undo of section deleting
            form.Workflow.UndoManager.Add(new UndoUnit(Translations.CreateSection, () =>
            {
                RemoveSection(form, section);
            }));

            _logger.Log(
                form,
                $"Added section '{section}' to form '{form}'.");
        }

        /// <summary>
        /// RemoveSection and AddSection register each other, and both hold the same Section
        /// instance.
        /// </summary>
        private void RemoveSection(Form form, Section section)
        {
            form.Sections.Remove(section);

            // Allow redo of section creation
            form.Workflow.UndoManager.Add(new UndoUnit(Translations.CreateSection, () =>
            {
                AddSection(form, section);
            }));

            _logger.Log(
                form,
                $"Removed section '{section}' from form '{form}'.");
        }

        /// <summary>
        /// Renames, property setters and deletes hand the work to the shared modifier and remover;
        /// this class adds no undo unit of its own for them.
        /// </summary>
        public void RenameSection(Section section, string text)
        {
            _modifier.Rename(section, text);
        }

        /// <summary>
        /// The guards match MoveContextMenuItem, but here the undo unit is registered after the
        /// move. Undo re-enters with swapped indices: a move from 1 to 0 is undone by a move from 0
        /// to 1.
        /// </summary>
        public void MoveSection(Form form, int oldIndex, int newIndex)
        {
            // If nothing changes return
            if (oldIndex == newIndex) return;
            if (oldIndex < 0 || oldIndex >= form.Sections.Count) return;
            if (newIndex < 0 || newIndex >= form.Sections.Count) return;

            var section = form.Sections[oldIndex];
            form.Sections.Move(oldIndex, newIndex);

            // Allow undo of item move
            form.Workflow.UndoManager.Add(new UndoUnit(Translations.MoveSection, () =>
            {
                MoveSection(form, newIndex, oldIndex);
            }));

            _logger.Log(
                form, 
                $"Moved section '{section}' in form '{form}' from position {oldIndex} to position {newIndex}.");
        }

        public void DeleteSection(Section section)
        {
            _remover.Remove(section);
        }

        /// <summary>
        /// When no attributes are given, this returns an empty sequence with no undo unit or log
        /// entry. A null attribute yields a field named from "InputField"; otherwise the
        /// attribute's string form is the name base. Names are applied while the fields are still
        /// outside the section, and all fields are added only after the loop.
        /// </summary>
        public IEnumerable<Field> CreateFields(Section section, IEnumerable<ComplexAttribute> attributes)
        {
            if (!attributes.Any()) return [];

            var fields = new List<Field>();
            var translations = new List<Translation>();

            foreach (var attribute in attributes)
            {
                var field = new Field(section) { Attribute = attribute };
                var name = attribute == null ? "InputField" : attribute.ToString();
                field.Name = _namingScopeManager.ApplyNamingScope(field, name);
                // A translation is collected only when CreateTranslation accepts the attribute;
                // otherwise nothing is added for that field.
                var translation = CreateTranslation(field);
                fields.Add(field);
                if (translation != null) translations.Add(translation);
            }

            // Add fields and translations
            fields.ForEach(f => section.Fields.Add(f));
            translations.ForEach(t => _translationManager.AddTranslation(t.Language, t));

            // Allow undo of fields creation
            section.Workflow.UndoManager.Add(new UndoUnit(Translations.CreateFields, () =>
            {
                RemoveFields(section, fields, translations);
            }));

            _logger.Log(
                section,
                $"Created {fields.Count} new fields(s) for section '{section}' of form '{section.Form}'.");

            // Returns a new collection, so the list captured by the undo unit is never handed to
            // the caller.
            return [.. fields];
        }

        /// <summary>
        /// AddFields and RemoveFields pass the same field and translation lists back and forth.
        /// Undo and redo therefore reapply exactly the fields and translations created first.
        /// </summary>
        private void AddFields(Section section, List<Field> fields, List<Translation> translations)
        {
            // Add fields
            fields.ForEach(f => section.Fields.Add(f));

            // Add translations
            translations.ForEach(t => _translationManager.AddTranslation(t.Language, t));

            // Allow undo of fields creation
            section.Workflow.UndoManager.Add(new UndoUnit(Translations.CreateFields, () =>
            {
                RemoveFields(section, fields, translations);
            }));

            _logger.Log(
                section,
                $"Added {fields.Count} fields(s) to section '{section}' of form '{section.Form}'.");
        }

        private void RemoveFields(Section section, List<Field> fields, List<Translation> translations)
        {
            // Remove fields
            fields.ForEach(f => section.Fields.Remove(f));

            // Remove translations
            translations.ForEach(t => _translationManager.RemoveTranslation(t.Language, t));

            // Allow redo of fields creation
            section.Workflow.UndoManager.Add(new UndoUnit(Translations.CreateFields, () =>
            {
                AddFields(section, fields, translations);
            }));

            _logger.Log(
                section,
                $"Removed {fields.Count} fields(s) to section '{section}' of form '{section.Form}'.");
        }

        public void RenameField(Field field, string text)
        {
            _modifier.Rename(field, text);
        }

        public void SetControlType(Field field, ControlType controlType)
        {
            _modifier.SetValue(field, nameof(Field.ControlType), controlType);
        }

        public void SetHelpText(Field field, string text)
        {
            _modifier.SetValue(field, nameof(Field.HelpText), text);
        }

        /// <summary>
        /// A null attribute passes a null name, which leaves the field's name unchanged; a non-null
        /// attribute renames the field after it. This first call never removes a translation.
        /// </summary>
        public void SetAttribute(Field field, ComplexAttribute attribute)
        {
            // If nothing changes return
            if (field.Attribute == attribute) return;

            var translationToAdd = CreateTranslation(field, attribute);
            SetAttribute(field, attribute, attribute == null ? null : _namingScopeManager.ApplyNamingScope(field, attribute.ToString()), translationToAdd, null);
        }

        /// <summary>
        /// Saves the current name and attribute before applying the change. It then registers an
        /// undo unit that carries those values with the two translations swapped. For example,
        /// switching a field named Field from A to B renames it after B and adds tB. Undo then
        /// calls this method with A, Field, null and tB, which removes tB and restores both the
        /// name and the attribute.
        /// </summary>
        private void SetAttribute(
            Field field, 
            ComplexAttribute attribute, 
            string name, 
            Translation translationToAdd, 
            Translation translationToRemove)
        {
            var currentName = field.Name;
            var currentAttribute = field.Attribute;

            field.Attribute = attribute;
            if (name != null) field.Name = name;
            if (translationToAdd != null) _translationManager.AddTranslation(translationToAdd.Language, translationToAdd);
            if (translationToRemove != null) _translationManager.RemoveTranslation(translationToRemove.Language, translationToRemove);

            // Allow undo of attribute change
            field.Workflow.UndoManager.Add(new UndoUnit(Translations.SetAttribute, () =>
            {
                SetAttribute(field, currentAttribute, currentName, translationToRemove, translationToAdd);
            }));

            // The message for a set uses currentName because the field may just have been renamed.
            if (attribute == null) _logger.Log(
                    field,
                    $"Reset attribute for field '{field}' of section '{field.Section}' of form '{field.Form}'.");
            else _logger.Log(
                field, 
                $"Set attribute for field '{currentName}' of section '{field.Section}' of form '{field.Form}' from '{currentAttribute}' to '{attribute}'.");
        }

        public void SetColorAttribute(Field field, ComplexAttribute attribute)
        {
            // If nothing changes return
            if (field.ColorAttribute == attribute) return;

            SetColorAttributeInternal(field, attribute);
        }

        /// <summary>
        /// Only ColorAttribute changes here; no name or translation is involved. Undo calls back
        /// with the previous value.
        /// </summary>
        private void SetColorAttributeInternal(Field field, ComplexAttribute attribute)
        {
            var currentName = field.Name;
            var currentAttribute = field.ColorAttribute;

            field.ColorAttribute = attribute;

            // Allow undo of color attribute change
            field.Workflow.UndoManager.Add(new UndoUnit(Translations.SetColorAttribute, () =>
            {
                SetColorAttributeInternal(field, currentAttribute);
            }));

            if (attribute == null) _logger.Log(
                    field,
                    $"Reset color attribute for field '{field}' of section '{field.Section}' of form '{field.Form}'.");
            else _logger.Log(
                field,
                $"Set color attribute for field '{currentName}' of section '{field.Section}' of form '{field.Form}' from '{currentAttribute}' to '{attribute}'.");
        }

        /// <summary>
        /// Yields a translation only when the solution has a default language and the attribute's
        /// first entry has a non-blank ExternalAttributePrintName. The key is the attribute's
        /// string form and the text is that print name. Otherwise it returns null, which every
        /// caller skips.
        /// </summary>
        private Translation CreateTranslation(Field field, ComplexAttribute attribute = null)
        {
            // If attribute isn't provided it will be taken from the field
            if (attribute == null) attribute = field.Attribute;

            var defaultLanguage = field.Solution.Languages.FirstOrDefault(l => l.IsDefault);
            var hasAttributes = attribute != null && attribute.Attributes.Length != 0;
            var hasExternals = hasAttributes && !string.IsNullOrWhiteSpace(attribute.Attributes[0].ExternalAttributePrintName);
            if (defaultLanguage != null && hasAttributes && hasExternals)
            {
                var attributeName = attribute?.ToString() ?? string.Empty;
                var printName = attribute?.Attributes[0].ExternalAttributePrintName;

                var translation = _translationManager.CreateTranslation(defaultLanguage, attributeName, printName);

                return translation;
            }

            return null;
        }

        public void SetWidth(Field field, int width)
        {
            _modifier.SetValue(field, nameof(Field.Width), width);
        }

        public void MoveField(Field field, Section section, int index)
        {
            var currentSection = field.Section;
            var currentIndex = currentSection.Fields.IndexOf(field);
            // For example, with three fields, moving the first one to index 3 within its own
            // section becomes Move(0, 2).
            if (currentSection == section && index == section.Fields.Count) index--;

            // If nothing changes return
            if (currentSection == section && currentIndex == index) return;

            // The index may equal Count, to append; a move within a section takes it as the last
            // position above.
            if (index < 0 || index > section.Fields.Count) return;

            // Across sections, the field is taken out of its old list before insertion and its
            // Section is reassigned, so the log's Section and Form refer to the new section.
            if (currentSection != section)
            {
                // Move to another section
                field.Section.Fields.Remove(field);
                section.Fields.Insert(index, field);
                field.Section = section;

                _logger.Log(
                    field,
                    $"Moved field '{field}' from section '{currentSection}' position {currentIndex} to section '{field.Section}' position {index} in form '{field.Form}'.");
            }
            else
            {
                field.Section.Fields.Move(currentIndex, index);

                _logger.Log(
                    field, 
                    $"Moved field '{field}' in section '{field.Section}' of form '{field.Form}' from position {currentIndex} to position {index}.");
            }

            // Allow undo of item move
            field.Workflow.UndoManager.Add(new UndoUnit(Translations.MoveField, () =>
            {
                // Undo moves the field back to its old section and index. For example, when the
                // last of three fields (index 2) is moved away, two fields remain; undo inserts at
                // 2, which equals Count and so appends.
                MoveField(field, currentSection, currentIndex);
            }));
        }

        public void DeleteField(Field field)
        {
            _remover.Remove(field);
        }
    }
}
