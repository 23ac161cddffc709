/*
 * Raises error MWF0015 on an address-resolvable item whose mwf address fails one of three tests:
 * no project workflow has the address host; a meta workflow lacks a meta-identifier property for
 * one of the item's mirror parameters; or none of a data workflow's bound classes owns one of the
 * item's class attributes. The last two run only when a workflow was found, and when several fail,
 * result holds the failure written last.
 */
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Core.Entities.Validation;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.Validation.Extensions;
using solroFen.Studio.Mobile.Validation.Properties;

namespace solroFen.Studio.Mobile.Validation.Workflow
{
    internal class RoutesShouldHaveValidWorkflowReferenceAnalyzer : Analyzer<MobileWorkflowItem>
    {
        public override string Id => "MWF0015";
        public override Severity Severity => Severity.Error;

        protected override async Task<ValidationResult> EvaluateAsync(MobileWorkflowItem target, EntityCache context)
        {
            await Task.Yield();

            if (target is not AddressResolvable ar)
                return ValidationResult.ValidResult;

            if (string.IsNullOrEmpty(ar.Address))
                return ValidationResult.ValidResult;

            if (!Uri.TryCreate(ar.Address, UriKind.Absolute, out var addressUri))
                return ValidationResult.ValidResult;

            if (addressUri.Scheme != "mwf")
                return ValidationResult.ValidResult;

            // result starts valid and is overwritten by each failure found; nothing sets it back
            // to valid.
            var result = ValidationResult.ValidResult;
            var referencedWorkflow = target.MobileProject.MobileWorkflows.FirstOrDefault(w => w.URI.Host == addressUri.Host);

            if (referencedWorkflow == null)
            {
                result = new ValidationResult(Id)
                {
                    Message = string.Format(Translations.RouteReferenceInvalidMessage,  target.MobileProject),
                    PropertyMessage = Translations.RouteReferenceInvalidPropertyMessage
                };
            }

            // The class-based tests need a ClassResolvable with a Class and a found workflow;
            // otherwise the outcome of the host test is returned.
            if (target is not ClassResolvable cr || cr.Class == null || referencedWorkflow == null)
                return result;

            // Materialised once so that Count and the loop below read the same list.
            var mirrorParameters = cr.GetMirrorParameterNames().ToList();

            if (referencedWorkflow is MobileMetaWorkflow workflowWithMetaParam
                && mirrorParameters.Count != 0)
            {

                // Only properties flagged as meta identifiers count; with identifiers Id and Code,
                // mirror parameters Id and Key fail on Key, and each mismatch builds the same
                // message.
                var referencedMetaProperties = workflowWithMetaParam.MetaClass.Properties
                    .Where(p => p.IsMetaIdentifier).Select(p => p.Name).ToList();

                foreach (var parameter in mirrorParameters)
                {
                    if (!referencedMetaProperties.Contains(parameter))
                    {
                        result = new ValidationResult(Id)
                        {
                            Message = string.Format(Translations.MirroredAndDefinedMetaDataArenNotExistingInReferencingMessage, target, target.MobileProject),
                            PropertyMessage = Translations.MirroredAndDefinedMetaDataArenNotExistingInReferencingPropertyMessage
                        };
                    }
                }
            }

            if (referencedWorkflow is MobileDataWorkflow workflowWithBindings
                && cr.Class is AbstractAttributable aa)
            {
                // UpdateLazy runs with the current cache before BoundClasses.Value is read below.
                cr.BoundClasses.UpdateLazy(context);

                // The item passes if any bound class owns at least one of the class's attributes;
                // the property message lists the data workflow's domain class names joined by ';'.
                if (!cr.BoundClasses.Value.Any(dc => aa.Attributes.Any(a => a.OwningClass == dc)))
                {
                    result = new ValidationResult(Id)
                    {
                        Message = string.Format(Translations.RouteReferenceUnboundMessage, target.MobileProject),
                        PropertyMessage = string.Format(Translations.RouteReferenceUnboundPropertyMessage, string.Join(';',workflowWithBindings.DomainClasses.Select(d=>d.Name)))
                    };
                }
            }

            return result;
        }
    }
}
