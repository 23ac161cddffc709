/*
 * Converts a grid entity into a JSON "container" view. The layout of type Main provides the grid's
 * rows and columns. Every other layout becomes a query with its own rows, columns and cell
 * positions, and Mobile layouts get a width condition. Each cell becomes a child that is placed by
 * its Main-layout position and refers to the mobile view the locator finds after it.
 */
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.Json;
using System.Collections.Generic;
using System.Linq;
using ContainerView = solroFen.Studio.Mobile.Json.ContainerView;

namespace solroFen.Studio.Mobile.Export.Workflow.Views;

internal class GridExporter(ExportLocator locator, MenuExporter menuExporter, PortExporter portExporter, CustomPropertyExporter customPropertyExporter) {
	internal ContainerView Export(Entities.Grid grid) {
		var jsonView = new ContainerView {
			Type = "container",
			Title = grid.Title,
			Layout = ExportLayout(grid),
			Menu = menuExporter.ExportMenu(grid),
			InSlots = portExporter.ExportInputs(grid),
			OutSlots = portExporter.ExportOutputs(grid),
		};

		foreach (var item in grid.Cells) {
			var jsonChild = ExportChild(item);
			jsonView.Children.Add(jsonChild);
		}
		
		customPropertyExporter.ExportCustomProperties(grid, jsonView);
		return jsonView;
	}

	private Json.Layout? ExportLayout(Entities.Grid grid) {
		// Without a Main layout the view gets no layout at all, so the other layouts are not
		// exported as queries either.
		var layout = grid.Layouts.FirstOrDefault(l => l.Type == LayoutType.Main);
		if (layout is null) return null;

		return new Json.Layout {
			Grid = new LayoutGrid {
				Queries = ExportQueries(grid),
				Rows = ExportRows(layout),
				Columns = ExportColumns(layout),
			}
		};
	}

	private LayoutQuery[] ExportQueries(Entities.Grid grid) {
		var queries = new List<LayoutQuery>();
		
		// Each layout other than Main becomes one query.
		foreach (var layout in grid.Layouts.Where(l => l.Type != LayoutType.Main).Distinct()) {
			queries.Add(new LayoutQuery {
				Condition = ExportCondition(layout),
				Columns = ExportColumns(layout),
				Rows = ExportRows(layout),
				Items = ExportQueryItems(layout),
			});
		}
		
		return queries.ToArray();
	}
	
	/// <summary>
	/// Only Mobile layouts get a condition, a maximum width of 600; a query for any other type has
	/// none.
	/// </summary>
	private static LayoutCondition? ExportCondition(Entities.Layout? layout) => layout.Type switch {
		LayoutType.Mobile => new LayoutCondition { MaxWidth = 600 },
		_ => null,
	};

	private QueryItem[] ExportQueryItems(Entities.Layout? layout) {
		var queryItems = new List<QueryItem>();
		
		// Cells come from the layout's own grid, and each takes the position recorded for this
		// exact layout; a cell with none gets a null grid index.
		foreach (var cell in layout.Grid.Cells) {
			var queryItem = new QueryItem {
				Name = cell.Name,
				GridIndex = ExportPosition(cell.Positions.FirstOrDefault(p => p.Layout == layout)),
			};
			queryItems.Add(queryItem);
		}
		
		return queryItems.ToArray();
	}
	
	private ContainerChild ExportChild(Entities.Cell? cell) {
		return new ContainerChild {
			Name = cell.Name,
			View = ExportChildView(cell),
			GridIndex = ExportPosition(cell.Positions.FirstOrDefault(p => p.Layout.Type == LayoutType.Main)),
		};	
	}

	private string? ExportChildView(Entities.Cell cell) {
		// The reference is "workflow:view" built from both objects' string forms; it is null when
		// the next workflow item is not a MobileView.
		var view = locator.LocateNextWorkflowItem(cell).Item as MobileView;
		return view is null ? null : $"{view.Workflow}:{view}";
	}

	private Json.LayoutPosition? ExportPosition(Entities.LayoutPosition? position) {
		if (position is null) return null;
		
		return new Json.LayoutPosition {
			Row = position.Row,
			Column = position.Column,
			RowSpan = position.RowSpan,
			ColumnSpan = position.ColumnSpan,
		};	
	}

	/// <summary>
	/// Only the names are kept, in the order the layout holds them.
	/// </summary>
	private string[] ExportRows(Entities.Layout? layout) => layout.Rows.Select(r => r.Name).ToArray();

	private string[] ExportColumns(Entities.Layout? layout) => layout.Columns.Select(c => c.Name).ToArray();
}
