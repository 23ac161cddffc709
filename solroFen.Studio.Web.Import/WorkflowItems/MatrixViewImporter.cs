/*
 * Builds a matrix view for the workflow supplied at construction, giving it the view name passed
 * in and the JSON view's custom properties; nothing else from the JSON view is carried over.
 */
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Web.Entities;

namespace solroFen.Studio.Web.Import.WorkflowItems
{
    internal class MatrixViewImporter(Workflow workflow)
    {
        private readonly CustomPropertyImporter _customPropertyImporter = new CustomPropertyImporter();

        internal MatrixView ImportMatrixView(string viewName, Json.MatrixView jsonView)
        {
            var matrixView = new MatrixView(workflow)
            {
                Name = viewName
            };
            _customPropertyImporter.ImportCustomProperties(matrixView, jsonView.CustomProperties);
            return matrixView;
        }
    }
}
