/*
 * Exports a matrix view as a JSON view of type "entity_matrix" that carries only its name and the
 * custom properties derived from the source view and the new result.
 */
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Json;
using MatrixView = solroFen.Studio.Web.Json.MatrixView;

namespace solroFen.Studio.Web.Export.WorkflowItems;

internal class MatrixViewExporter(CustomPropertyExporter customPropertyExporter)
{
    internal MatrixView ExportMatrixView(Entities.MatrixView matrixView)
    {
        MatrixView result = new()
        {
            Name = matrixView.Name,
            Type = "entity_matrix"
        };
        result.CustomProperties =
            customPropertyExporter.ExportCustomProperties(matrixView, result);
        return result;
    }
}
