/*
 * Exports a form as a "detail" JSON view holding its name and binding, a top bar built from the
 * title and a view bar built from the buttons. Each section follows in source order, and every
 * field in it becomes one row. Field conversion goes through a FieldExporter that the constructor
 * builds from the shared picker, property and colour exporters.
 */
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Json;
using solroFen.Studio.Web.Routines;
using Form = solroFen.Studio.Web.Json.Form;
using Section = solroFen.Studio.Web.Json.Section;

namespace solroFen.Studio.Web.Export.WorkflowItems;

internal class FormExporter
{
    private readonly BarExporter _barExporter;
    private readonly FieldExporter _fieldExporter;
    private readonly CustomPropertyExporter _customPropertyExporter;

    public FormExporter(BarExporter barExporter,
        ReferencePickerExporter referencePickerExporter, CustomPropertyExporter customPropertyExporter,
        ColorAttributeConverter colorAttributeConverter)
    {
        // Built here, this exporter uses the same reference-picker, custom-property and colour
        // instances that were passed to the form exporter.
        _fieldExporter = new FieldExporter(referencePickerExporter, customPropertyExporter, colorAttributeConverter);
        _barExporter = barExporter;
        _customPropertyExporter = customPropertyExporter;
    }

    internal Form Export(Entities.Form form)
    {
        // The title goes only to the top bar. The buttons go only to the view bar, whose title
        // argument is null.
        var outputForm = new Form
        {
            Name = form.Name,
            Type = "detail",
            Binding = form.Binding?.Name,
            Topbar = _barExporter.ExportBar(form.Title),
            Viewbar = _barExporter.ExportBar(null, form.Buttons)
        };

        foreach (var section in form.Sections)
            outputForm.Sections.Add(ExportSection(section));

        // Custom properties are exported after all sections have been added to the output form
        // passed in.
        outputForm.CustomProperties = _customPropertyExporter.ExportCustomProperties(form, outputForm);
        return outputForm;
    }

    private Section ExportSection(Entities.Section section)
    {
        var outputSection = new Section
        {
            Name = section.Name
        };

        foreach (var field in section.Fields)
            outputSection.Rows.Add(_fieldExporter.ExportField(field));

        outputSection.CustomProperties = _customPropertyExporter.ExportCustomProperties(section, outputSection);
        return outputSection;
    }
}
