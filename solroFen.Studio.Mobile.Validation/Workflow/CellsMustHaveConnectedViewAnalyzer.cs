/*
 * Warns under MWF0008 when the view of a cell content's bound table cell has no outgoing control
 * edge.
 */
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.Validation.Properties;

namespace solroFen.Studio.Mobile.Validation.Workflow
{
    internal class CellsMustHaveConnectedViewAnalyzer : Analyzer<CellContent>
    {
        public override string Id => "MWF0008";
        public override Severity Severity => Severity.Warning;

        /// <summary>
        /// The target is CellContent, but nameof only supplies the text View as the property name.
        /// </summary>
        public override string PropertyName => nameof(Cell.View);
        
        protected override async Task<ValidationResult> EvaluateAsync(CellContent target,
                                                                      EntityCache context)
        {
            await Task.Yield();

            // The chain assumes BoundTableCell and its View are set; only the edge may be null
            // here.
            if (target.BoundTableCell.View.OutgoingControlEdge != null)
            {
                return ValidationResult.ValidResult;
            }

            return new ValidationResult(Id)
            {
                Message = string.Format(Translations.CellHasNoViewConnectedMessage, target),
                PropertyMessage = Translations.CellHasNoViewConnectedPropertyMessage
            };
        }
    }
}
