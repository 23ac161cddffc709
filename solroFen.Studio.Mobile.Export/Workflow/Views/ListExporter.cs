/*
 * Converts a list entity into a JSON list. The list mode picks the type, and the template settings
 * produce an optional template: its id, checkbox, up to four label formats and styles, color
 * accents and image. A single activator comes from the list's edge, and ports, menu and ordering
 * are copied. Custom properties are applied to the finished JSON list.
 */
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.Json;
using System.Collections.Generic;
using Activator = solroFen.Studio.Mobile.Json.Activator;
using List = solroFen.Studio.Mobile.Entities.List;
using TemplateCheckBox = solroFen.Studio.Mobile.Json.TemplateCheckBox;

namespace solroFen.Studio.Mobile.Export.Workflow.Views;

internal class ListExporter(
	AttributeExporter attributeExporter,
	EdgeExporter edgeExporter,
	IconExporter iconExporter,
	MenuExporter menuExporter,
	PortExporter portExporter,
	ColorAccentExporter colorAccentExporter,
	CustomPropertyExporter customPropertyExporter
	) {
	public Json.List Export(List list) {
		// An empty OrderBy is written as null, so an empty string is never exported.
		var jsonList = new Json.List {
			Type = ExportType(list),
			Title = list.Title,
			Binding = list.Binding?.Name,
			Template = ExportTemplate(list),
			Activators = ExportActivator(list),
			InSlots = portExporter.ExportInputs(list),
			OutSlots = portExporter.ExportOutputs(list),
			Menu = menuExporter.ExportMenu(list),
			OrderBy = list.OrderBy == string.Empty ? null : list.OrderBy,
		};
		
		customPropertyExporter.ExportCustomProperties(list, jsonList);
		return jsonList;
	}

	/// <summary>
	/// Any mode not listed falls back to "list".
	/// </summary>
	private string ExportType(List list) => list.Mode switch {
		ListMode.List => "list",
		ListMode.Reference => "reference",
		_ => "list",
	};

	private TemplateDefinition? ExportTemplate(List list) {
		// A template of type None produces no template definition at all.
		if (list.Template.Type == ListTemplateType.None) return null;
		var result = new TemplateDefinition();
		
		var template = new Template
		{
			Id = ExportId(list),
			CheckBoxes = ExportCheckBoxes(list),
			LabelFormats = ExportLabelFormats(list),
			LabelStyles = ExportLabelStyles(list),
		};
		ExportColorAccents(list, template);
		ExportImage(list, template);

		result.LayoutRef = template;
		return result;
	}

	/// <summary>
	/// Template types without a mapping get a null id.
	/// </summary>
	private string? ExportId(List list) => list.Template.Type switch {
		ListTemplateType.InfoTextLabels => "complete_with_labels",
		ListTemplateType.InfoTextFull2Lines => "complete_with_title_and_label",
		ListTemplateType.Rounded => "rounded",
		_ => null,
	};

	private TemplateCheckBox[]? ExportCheckBoxes(List list) {
		// The checkbox array exists only when a checkbox attribute is set, and then holds exactly
		// one entry.
		if (list.Template.TemplateCheckBox.Attribute == null) {
			return null;
		}
		return new[] {
			new TemplateCheckBox {
				AttributeName = attributeExporter.Export(list.Template.TemplateCheckBox.Attribute),
				IsReadOnly = list.Template.TemplateCheckBox.IsReadOnly,
				ShowSelectAll = list.Template.TemplateCheckBox.ShowSelectAll,
			}
		};
	}

	/// <summary>
	/// Labels whose value is null, empty or whitespace are left out; the keys label1 to label4
	/// match the slot each value came from.
	/// </summary>
	private Dictionary<string, string> ExportLabelFormats(List list) {
		var dict = new Dictionary<string, string>();
		if (!string.IsNullOrWhiteSpace(list.Template.TemplateLabel1.Value))
		{
			dict.Add("label1", list.Template.TemplateLabel1.Value);
		}
		if (!string.IsNullOrWhiteSpace(list.Template.TemplateLabel2.Value))
		{
			dict.Add("label2", list.Template.TemplateLabel2.Value);
		}
		if (!string.IsNullOrWhiteSpace(list.Template.TemplateLabel3.Value))
		{
			dict.Add("label3", list.Template.TemplateLabel3.Value);
		}
		if (!string.IsNullOrWhiteSpace(list.Template.TemplateLabel4.Value))
		{
			dict.Add("label4", list.Template.TemplateLabel4.Value);
		}

		return dict;
	}

	/// <summary>
	/// A style entry exists only for a non-blank label that is bold or highlighted: label2 bold but
	/// not highlighted gives label2 with Bold true and Highlighted false, while a plain label
	/// appears in the formats but not here.
	/// </summary>
	private Dictionary<string, TemplateLabelStyle> ExportLabelStyles(List list)
	{
		var dict = new Dictionary<string, TemplateLabelStyle>();
		if (!string.IsNullOrWhiteSpace(list.Template.TemplateLabel1.Value))
		{
			if (list.Template.TemplateLabel1.IsBold ||
			    list.Template.TemplateLabel1.IsHighlighted)
			{
				dict.Add("label1", new TemplateLabelStyle
				{
					Bold = list.Template.TemplateLabel1.IsBold,
					Highlighted = list.Template.TemplateLabel1.IsHighlighted,
				});
			}
		}
		if (!string.IsNullOrWhiteSpace(list.Template.TemplateLabel2.Value))
		{
			if (list.Template.TemplateLabel2.IsBold ||
			    list.Template.TemplateLabel2.IsHighlighted)
			{
				dict.Add("label2", new TemplateLabelStyle
				{
					Bold = list.Template.TemplateLabel2.IsBold,
					Highlighted = list.Template.TemplateLabel2.IsHighlighted,
				});
			}
		}
		if (!string.IsNullOrWhiteSpace(list.Template.TemplateLabel3.Value))
		{
			if (list.Template.TemplateLabel3.IsBold ||
			    list.Template.TemplateLabel3.IsHighlighted)
			{
				dict.Add("label3", new TemplateLabelStyle
				{
					Bold = list.Template.TemplateLabel3.IsBold,
					Highlighted = list.Template.TemplateLabel3.IsHighlighted,
				});
			}
		}
		if (!string.IsNullOrWhiteSpace(list.Template.TemplateLabel4.Value))
		{
			if (list.Template.TemplateLabel4.IsBold ||
			    list.Template.TemplateLabel4.IsHighlighted)
			{
				dict.Add("label4", new TemplateLabelStyle
				{
					Bold = list.Template.TemplateLabel4.IsBold,
					Highlighted = list.Template.TemplateLabel4.IsHighlighted,
				});
			}
		}

		return dict;
	}

	/// <summary>
	/// Color accents apply only to the two info-text template types and only when a color accent
	/// attribute is set.
	/// </summary>
	private void ExportColorAccents(List list, Template layoutRef) {
		if (list.Template.Type is not (ListTemplateType.InfoTextLabels or ListTemplateType.InfoTextFull2Lines)) return;
		if (list.Template.ColorAccentAttribute == null) return;

		// The key has the form "workflow:list_ColorAccents", and the template refers to it as
		// Mark1 only when the accent exporter reports success.
		var colorAccentsKey = $"{list.Workflow}:{list}_ColorAccents";
		if (colorAccentExporter.TryExportColorAccents(list, colorAccentsKey)) {
			layoutRef.ColorAccents = new TemplateColorAccentDefinitionReferences {
				Mark1 = colorAccentsKey,
			};
		}
	}

	/// <summary>
	/// An Icon template stores the icon's raw JSON under "icon1", a Thumbnail template sets the
	/// thumbnail flag, and other image types add nothing.
	/// </summary>
	private void ExportImage(List list, Template layoutRef) {
		if (list.Template.ImageType == ImageType.Icon) {
			layoutRef.Icons = new Dictionary<string, Newtonsoft.Json.Linq.JRaw> {
				{ "icon1", iconExporter.ExportIconRaw(list.Template.TemplateIcon) }
			};
		} else if (list.Template.ImageType == ImageType.Thumbnail) {
			layoutRef.UseThumbnail = true;
		}
	}

	/// <summary>
	/// Returns an empty list when there is no edge logic, unlike FieldExporter which returns null,
	/// and this activator is not marked as default.
	/// </summary>
	private List<Activator> ExportActivator(List list) {
		if (edgeExporter.ExportEdge(list) is not { } logic) return [];
		return [
			new Activator {
				LogicID = logic
			}
		];
	}
}
