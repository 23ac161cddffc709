/*
 * Builds a domain Form from a JSON form description and collects the import issues found along the
 * way. ImportForm always imports the bar activators and custom properties. It then looks up the
 * binding class by name, and only when one is found does it import the sections and the title.
 * Section rows become fields through FieldImporter. Title elements of type "attribute" are
 * resolved against the form's binding, so the title has to be imported after the binding is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using solroFen.Studio.Core.Contract.Issues.Import;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Import.Results;
using Activator = solroFen.Studio.Web.Json.Activator;

namespace solroFen.Studio.Web.Import.WorkflowItems
{
    internal class FormImporter
    {
        private readonly solroFen.Studio.Core.Entities.Workflow.Workflow _workflow;
        private readonly BarImporter _barImporter;
        private readonly FieldImporter _fieldImporter;
        private readonly AttributeImporter _attributeImporter = new();
        private readonly CustomPropertyImporter _customPropertyImporter = new();

        public FormImporter(solroFen.Studio.Core.Entities.Workflow.Workflow workflow, INamingScopeManager namingScopeManager)
        {
            _workflow = workflow;
            _barImporter = new BarImporter(workflow);
            _fieldImporter = new FieldImporter(namingScopeManager);
        }

        internal ImportResult<Form> ImportForm(string viewName, Json.Form jsonView)
        {
            var issues = new List<ImportIssue>();
            var form = new Form(_workflow)
            {
                Name = viewName
            };

            var topbarActivators = jsonView.Topbar?.Activators ?? Enumerable.Empty<Activator>();
            var viewbarActivators = jsonView.Viewbar?.Activators ?? Enumerable.Empty<Activator>();
            // Topbar activators come first, then viewbar ones; Union drops any activator the
            // default equality comparer treats as a duplicate.
            var jsonActivators = topbarActivators.Union(viewbarActivators);
            _barImporter.ImportBar(form, jsonActivators);

            _customPropertyImporter.ImportCustomProperties(form, jsonView.CustomProperties);
            
            // With no binding name, the form keeps only its bar and custom properties: no
            // sections, no title and an empty issue list.
            if (string.IsNullOrWhiteSpace(jsonView.Binding))
            {
                return new ImportResult<Form>(form);
            }

            // SingleOrDefault gives null when no class has this name, and throws when more than
            // one does.
            form.Binding = _workflow.Solution.Classes.SingleOrDefault(c => c.Name == jsonView.Binding);
            if (form.Binding is null)
            {
                // An unknown binding name is not reported as an issue; the form simply has no
                // sections or title.
                return new ImportResult<Form>(form);
            }

            foreach (var section in jsonView.Sections)
            {
                var sectionImportResult = ImportSection(section, form);
                form.Sections.Add(sectionImportResult.Result);
                issues.AddRange(sectionImportResult.Issues);
            }
            
            // Title import comes here because attribute title elements need form.Binding, which is
            // non-null at this point.
            issues.AddRange(ImportTitle(jsonView,  form));

            return new ImportResult<Form>(form, issues);
        }

        /// <summary>
        /// Appends the topbar's title elements to form.Title and then the viewbar's. Their issues
        /// are merged into one array, which is empty when neither bar exists.
        /// </summary>
        internal ImportIssue[] ImportTitle(Json.BarView jsonView, Form form)
        {
            var issues = new List<ImportIssue>();
            
            if (jsonView.Topbar != null)
            {
                var result = ImportTitleElements(jsonView.Topbar, form);
                issues.AddRange(result.Issues);
                foreach (var element in result.Result)
                {
                    form.Title.Add(element);
                }
            }

            if (jsonView.Viewbar != null)
            {
                var result = ImportTitleElements(jsonView.Viewbar, form);
                issues.AddRange(result.Issues);
                foreach (var element in result.Result)
                {
                    form.Title.Add(element);
                }
            }
            
            return issues.ToArray();
        }

        private BatchImportResult<TitleElement> ImportTitleElements(Json.Bar jsonWebBar, Form form)
        {
            var titleElements = new List<TitleElement>();
            var issues = new List<ImportIssue>();
            // An empty Title list yields an empty result with no issues.
            if (jsonWebBar.Title.Count != 0)
            {
                foreach (var element in jsonWebBar.Title)
                {
                    // Only the exact, case-sensitive type "attribute" binds to an attribute; any
                    // other type, null included, becomes static text.
                    if (element.Type == "attribute")
                    {
                        // The element's Text is used as the attribute expression. Binding is
                        // assumed non-null, which ImportForm guarantees before it calls this.
                        var attributeImportResult = _attributeImporter.ImportComplexAttribute(element.Text, form.Binding!);
                        issues.AddRange(attributeImportResult.Issues);
                        var titleElement = new TitleElement(form)
                        {
                            Type = TitleElementType.BindingAttribute,
                            Attribute = attributeImportResult.Result
                        };
                        titleElements.Add(titleElement);
                    }
                    else
                    {
                        var titleElement = new TitleElement(form)
                        {
                            Text = element.Text ?? string.Empty,
                            Type = TitleElementType.StaticText
                        };
                        titleElements.Add(titleElement);
                    }
                }
            }

            return new BatchImportResult<TitleElement>(titleElements, issues);
        }

        private ImportResult<Section> ImportSection(Json.Section jsonSection, Form form)
        {
            var issues = new List<ImportIssue>();
            
            // The section is linked to the form through the constructor and also through Parent.
            var section = new Section(form)
            {
                Name = jsonSection.Name ?? string.Empty,
                Parent = form
            };
            
            // Each row becomes one field, in row order, and its issues are added to the section's.
            foreach (var child in jsonSection.Rows)
            {
                var childResult = _fieldImporter.ImportField(child, section);
                section.Fields.Add(childResult.Result);
                issues.AddRange(childResult.Issues);
            }
            
            _customPropertyImporter.ImportCustomProperties(section, jsonSection.CustomProperties);

            return new ImportResult<Section>(section, issues);
        }
    }
}
