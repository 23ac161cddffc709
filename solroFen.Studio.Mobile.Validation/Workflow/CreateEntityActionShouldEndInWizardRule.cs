using System.Linq;
using System.Threading.Tasks;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Mobile.Contract;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.Validation.Properties;

namespace solroFen.Studio.Mobile.Validation.Workflow
{
    /// <summary>
    /// Warns when a create-record action leads on to any view that is neither a Wizard nor a Grid.
    /// </summary>
    internal class CreateEntityActionShouldEndInWizardRule : ValidationRule<CreateEntity>
    {
        private readonly IWorkflowItemLocator _locator;
        public CreateEntityActionShouldEndInWizardRule(IWorkflowItemLocator locator)
        {
            _locator = locator;
        }

        public override string Id => "MWF0018";
        public override Severity Severity => Severity.Warning;
        public override string PropertyName => string.Empty;

        protected override async Task<ValidationResult> EvaluateAsync(CreateEntity target, ValidationContext context)
        {
            // Only views count as stopping points in the successor search, which looks
            // among the context's entities. The rule passes when every view reached is a Wizard or a Grid,
            // which also holds when no view is reached at all.
            var successors = await _locator.FindSuccessorsAsync(target, new LocateOptions { Cache = new EntityCache(context.Entities), Filter = i => i is MobileView });
            if (successors.All(s => s is Wizard or Grid))
            {
                return ValidationResult.ValidResult;
            }
            return new ValidationResult(Id)
            {
                Message = string.Format(Translations.CreateEntityActionShouldEndInWizardMessage, target.Name)
            };
        }
    }
}
