/*
 * Converts a form entity into a JSON form of type "detail" carrying the title, binding name, input
 * slots and menu. Each section becomes a JSON section whose fields are packed into rows up to a
 * total width of 4. One field index is threaded by reference through every section, and custom
 * properties are applied to each section and then to the form.
 */
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.Json;
using System.Collections.Generic;
using System.Linq;
using Field = solroFen.Studio.Mobile.Json.Field;
using Form = solroFen.Studio.Mobile.Json.Form;
using Section = solroFen.Studio.Mobile.Json.Section;

namespace solroFen.Studio.Mobile.Export.Workflow.Views;

internal class FormExporter(AttributeExporter attributeExporter, EdgeExporter edgeExporter, MenuExporter menuExporter, PortExporter portExporter, CustomPropertyExporter customPropertyExporter) {
	private readonly FieldExporter _fieldExporter = new(attributeExporter, edgeExporter, portExporter, customPropertyExporter);

	public Form Export(Entities.Form form) {
		var jsonForm = new Form {
			Type = "detail",
			Title = form.Title,
			Binding = form.Binding?.Name,
			InSlots = portExporter.ExportInputs(form),
			Menu = menuExporter.ExportMenu(form),
		};

		// Passed by ref so numbering continues across sections: if the first section has three
		// fields they get 0 to 2, and the next section starts at 3.
		var sectionsIndex = 0;
		foreach (var section in form.Sections) {
			var jsonSection = ExportSection(section, ref sectionsIndex);
			jsonForm.Sections.Add(jsonSection);
		}
		
		customPropertyExporter.ExportCustomProperties(form, jsonForm);
		return jsonForm;
	}

	private Section ExportSection(Entities.Section? section, ref int index) {
		var jsonSection = new Section {
			Header = section.Name,
		};
		ExportFields(section, jsonSection, ref index);
		customPropertyExporter.ExportCustomProperties(section, jsonSection);
		return jsonSection;
	}

	private void ExportFields(Entities.Section? section, Section jsonSection, ref int index) {
		var curWidth = 0;
		var row = new List<Field>();
		// The first row is added only when there are fields, so an empty section ends up with no
		// rows.
		if (section.Fields.Any()) jsonSection.Rows.Add(row);

		foreach (var field in section.Fields) {
			var jsonField = _fieldExporter.ExportField(field, index);
			
			// A field that would overflow the width of 4 starts a new row: widths 2, 2, 3, 1 give
			// rows [2, 2] and [3, 1], since 4 + 3 > 4 but 3 + 1 is not.
			if (curWidth + field.Width > 4) {
				row = [jsonField];
				jsonSection.Rows.Add(row);
				curWidth = field.Width;
			} else {
				row.Add(jsonField);
				curWidth += field.Width;
			}
			
			index++;
		}
	}
}
