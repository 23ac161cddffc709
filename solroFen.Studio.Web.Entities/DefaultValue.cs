/*
 * A default value assignment for a domain attribute, optionally reaching through a reference
 * attribute, together with its text value; it can be cloned and printed.
 */
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Domain;

namespace solroFen.Studio.Web.Entities
{
    public class DefaultValue : Entity, Interfaces.ISetter, ICloneable
    {
        private DomainAttribute _attribute;
        private DomainAttribute _referenceAttribute;
        private string _value = string.Empty;

        public DefaultValue() {}

        public DomainAttribute Attribute
        {
            get => _attribute;
            set => SetPersistentProperty(ref _attribute, value);
        }

        public DomainAttribute ReferenceAttribute
        {
            get => _referenceAttribute;
            set => SetPersistentProperty(ref _referenceAttribute, value);
        }

        public string Value
        {
            get => _value;
            set => SetPersistentProperty(ref _value, value);
        }

        public override string Icon => "DefaultValueIcon";

        /// <summary>
        /// Copies the three values but not the change observer, which a CockpitAction's
        /// DefaultValues handler assigns when the copy is added there.
        /// </summary>
        public object Clone() => new DefaultValue { Attribute = Attribute, ReferenceAttribute = ReferenceAttribute, Value = Value };

        public override string ToString()
        {
            // If the attributes print as Status and Code and the value is Open, the result is
            // "Status = Open", or "Status.Code = Open" when the reference attribute is set.
            var default_value = $"{Attribute}";
            if (ReferenceAttribute != null)
            {
                default_value += $".{ReferenceAttribute}";
            }

            default_value += $" = {Value}";
            return default_value;
        }
    }
}
