/*
 * Builds a JSON view of type "scheduler" from the entity's title and menu, then applies its custom
 * properties to the result.
 */
using solroFen.Studio.Mobile.Json;

namespace solroFen.Studio.Mobile.Export.Workflow.Views;

internal class SchedulerViewExporter(MenuExporter menuExporter, CustomPropertyExporter customPropertyExporter) {
	internal Json.SchedulerView Export(Entities.SchedulerView schedulerView) {
		var jsonSchedulerView = new Json.SchedulerView {
			Type = "scheduler",
			Title = schedulerView.Title,
			Menu = menuExporter.ExportMenu(schedulerView),
		};
		customPropertyExporter.ExportCustomProperties(schedulerView, jsonSchedulerView);
		return jsonSchedulerView;
	}
}
