/*
 * Reports an error for a grid cell whose located successors include anything other than a mobile
 * view, naming the cell and its grid in the message.
 */
using System.Linq;
using System.Threading.Tasks;

using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Mobile.Contract;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.Validation.Properties;

namespace solroFen.Studio.Mobile.Validation.Workflow
{
    internal class CellsMustHaveConnectedViewRule : ValidationRule<Cell>
    {
        private readonly IWorkflowItemLocator _locator;

        public CellsMustHaveConnectedViewRule(IWorkflowItemLocator locator)
        {
            _locator = locator;
        }

        public override string Id => "MWF0012";

        public override Severity Severity => Severity.Error;

        public override string PropertyName => "OutgoingItem";

        /// <summary>
        /// Successors are found through the workflow locator with a cache over the context's
        /// entities. A cell with no successors passes, since All over an empty sequence is true, so
        /// only a connection to something other than a view is reported.
        /// </summary>
        protected override async Task<ValidationResult> EvaluateAsync(Cell target, ValidationContext context)
        {
            // ## Act

            var successors = await _locator.FindSuccessorsAsync(target, new LocateOptions
            {
                Cache = new EntityCache(context.Entities)
            });

            // ## Assert

            if (successors.All(s => s is MobileView))
            {
                return ValidationResult.ValidResult;
            }

            // Only Message is set here; PropertyMessage keeps whatever default ValidationResult
            // gives it.
            return new ValidationResult
            {
                Message = string.Format(Translations.CellNeedsConnectedViewMessage, target, target.Grid)
            };
        }
    }
}
