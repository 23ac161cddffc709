/*
 * Warns under MWF0017 when a setter's input parameter is an entity and one of its setter
 * descriptors has an attribute chain starting in a class other than that entity's class.
 * Descriptors are checked in order, and the first mismatch is reported.
 */
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.Validation.Properties;

namespace solroFen.Studio.Mobile.Validation.Workflow
{
    internal class SettersMustHaveAttributeAnalyzer : Analyzer<Setter>
    {
        public override string Id => "MWF0017";
        public override Severity Severity => Severity.Warning;

        public override string PropertyName => nameof(Setter.Setters);

        protected override async Task<ValidationResult> EvaluateAsync(Setter target, EntityCache context)
        {
            await Task.Yield();

            // The valid result carries the setter as Target, while the failing result built below
            // does not set Target.
            var v = ValidationResult.ValidResult with { Target = target };

            foreach (var setterDescriptor in target.Setters)
            {

                if (setterDescriptor.Attribute == null || setterDescriptor.Attribute.Attributes.Length == 0)
                {
                    continue;
                }

                var attributeClass = setterDescriptor.Attribute.Attributes[0].OwningClass;

                // ParameterIn does not depend on the descriptor, so a null or non-entity parameter
                // skips every descriptor and the setter passes.
                if (target.ParameterIn == null)
                {
                    continue;
                }
                if ( target.ParameterIn is not Entity entity )
                {
                    continue;
                }

                if (attributeClass != entity.Class)
                {
                    // The message receives the attribute, the setter, the entity, the entity's
                    // class and the owner.
                    return new ValidationResult(Id)
                    {
                        Message = string.Format(Translations.BoundClassShouldOwnSetterMessage, setterDescriptor.Attribute, target, entity,entity.Class, attributeClass),
                        PropertyMessage = string.Format(Translations.BoundClassShouldOwnSetterPropertyMessage, entity.Class, attributeClass)
                    };
                }
            }

            return v;
        }
    }
}
