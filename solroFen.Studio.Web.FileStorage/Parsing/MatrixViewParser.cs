/*
 * Converts between a workflow's MatrixView entity and its MatrixViewData storage form. Id, Name,
 * Position and Size are copied field for field, and every other property is handed to a
 * CustomPropertiesParser. Load and save mirror each other, so a field added on one side has to be
 * added on the other to survive a round trip.
 */
using solroFen.Studio.Core.FileStorage;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.FileStorage.DataClasses;

namespace solroFen.Studio.Web.FileStorage.Parsing
{
    internal class MatrixViewParser
    {
        private readonly CustomPropertiesParser _customPropertiesParser = new CustomPropertiesParser();

        /// <summary>
        /// The workflow is passed to the constructor so the loaded view belongs to it, and custom
        /// properties are applied only after the core fields are set.
        /// </summary>
        internal MatrixView LoadMatrixView(MatrixViewData matrixViewData, Core.Entities.Workflow.Workflow workflow)
        {
            MatrixView matrixView = new MatrixView(workflow)
            {
                Id = matrixViewData.Id,
                Name = matrixViewData.Name,
                Position = matrixViewData.Position,
                Size = matrixViewData.Size
            };

            _customPropertiesParser.LoadCustomProperties(matrixView, matrixViewData);

            return matrixView;
        }

        internal MatrixViewData SaveMatrixView(MatrixView matrixView)
        {
            MatrixViewData matrixViewData = new MatrixViewData
            {
                Id = matrixView.Id,
                Name = matrixView.Name,
                Position = matrixView.Position,
                Size = matrixView.Size
            };

            _customPropertiesParser.SaveCustomProperties(matrixView, matrixViewData);

            return matrixViewData;
        }
    }
}
