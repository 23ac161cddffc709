/*
 * Turns one entity field into a JSON field. The constructor collaborators supply the attribute,
 * the output slots, the edge-based activators and the custom properties, and the control type is
 * mapped locally. Interaction flags and style are applied afterwards. An "attribute" output slot
 * is then added if the ports did not produce one, and custom properties are applied last, after
 * every built-in value is set. Width is measured on a scale where 4 means a full row.
 */
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.Json;
using System.Collections.Generic;
using System.Linq;
using Activator = solroFen.Studio.Mobile.Json.Activator;
using Field = solroFen.Studio.Mobile.Json.Field;

namespace solroFen.Studio.Mobile.Export.Workflow.Views;

internal class FieldExporter(AttributeExporter attributeExporter, EdgeExporter edgeExporter, PortExporter portExporter, CustomPropertyExporter customPropertyExporter) {
	
	/// <summary>
	/// The index becomes the JSON Id; FormExporter passes a counter that runs across all sections
	/// of a form, so ids do not restart per section.
	/// </summary>
	internal Field ExportField(Entities.Field? field, int index) {
		var jsonField = new Field {
			Id = index,
			Attribute = attributeExporter.Export(field.Attribute),
			ControlType = ExportControlType(field.ControlType),
			OutSlots = portExporter.ExportOutputs(field),
			Activators = ExportCustomAction(field),
			ChangedActivator = ExportChangedEvent(field),
			DynamicActivator = ExportDynamicEvent(field),
		};
		ExportInteraction(jsonField, field.UserInteraction);
		ExportStyle(field, jsonField);
		// This has to run after OutSlots has been filled by the port exporter, or the check would
		// never see the slots the ports produced.
		EnsureAttributeOutputExists(jsonField);
		customPropertyExporter.ExportCustomProperties(field, jsonField);
		return jsonField;
	}

	/// <summary>
	/// Control types not listed here yield null, so the JSON field gets no control type.
	/// </summary>
	private string? ExportControlType(ControlType controlType)
		=> controlType switch {
			ControlType.PlainText => "multiline",
			ControlType.Link => "url",
			ControlType.Email => "email",
			ControlType.Phone => "phone",
			ControlType.DateTime => "date",
			ControlType.Time => "time",
			ControlType.Audio => "audio",
			ControlType.Signature => "signature",
			ControlType.Rating => "rating",
			_ => null,
		};

	private string? ExportChangedEvent(Entities.Field? field) => field.ChangedEvent is null ? null : edgeExporter.ExportEdge(field.ChangedEvent);

	private string? ExportDynamicEvent(Entities.Field? field) => field.DynamicEvent is null ? null : edgeExporter.ExportEdge(field.DynamicEvent);

	/// <summary>
	/// The field itself is passed to ExportEdge; when that returns no logic id the result is null,
	/// otherwise a one-element list holding a default activator.
	/// </summary>
	private List<Activator>? ExportCustomAction(Entities.Field? field) {
		var activator = new Activator();
		
		if (edgeExporter.ExportEdge(field) is not { } logic) return null;
		activator.LogicID = logic;
		activator.IsDefault = true;
		return [activator];
	}

	/// <summary>
	/// ReadOnly and Required exclude each other here; any other value sets neither flag.
	/// </summary>
	private void ExportInteraction(Field jsonField, UserInteraction access) {
		if (access == UserInteraction.ReadOnly) {
			jsonField.IsReadOnly = true;
		} else if (access == UserInteraction.Required) {
			jsonField.IsRequired = true;
		}
	}
	
	/// <summary>
	/// A style is created only when the width is not full or the label must differ from the
	/// attribute; with a null attribute the comparison is against null, so any non-null name counts
	/// as different.
	/// </summary>
	private static void ExportStyle(Entities.Field? field, Field jsonField) {
		var hasDifferentAttribute = field.Name != field.Attribute?.ToString();
		if (field.Width == 4 && !hasDifferentAttribute) return;
		
		jsonField.Style = new Style();
		
		// Width 3 gives 3 / 4.0 * 100 = "75%", and width 2 gives "50%".
		if (field.Width != 4) jsonField.Style.Width = $"{field.Width / 4.0 * 100}%";
		
		if (hasDifferentAttribute) jsonField.Style.Label = new LabelStyle { Text = field.Name };
	}

	private static void EnsureAttributeOutputExists(Field jsonField) {
		// The slot name is checked first, so an existing "attribute" slot is never duplicated.
		if (jsonField.OutSlots.FirstOrDefault(o => o.Name == "attribute") is null) {
			jsonField.OutSlots.Add(new Slot {Name = "attribute", Source = new SlotSource { Name = "attribute", Type = "input" }});
		}
	}
}
