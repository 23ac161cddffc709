/*
 * Defines editing of an attribute value action. The action is first bound to a domain class, and
 * setters are then created for a set of domain attributes. Each setter gets its attribute and
 * string value set, and setters can be reordered by old and new index or deleted.
 */
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Mobile.Entities;

namespace solroFen.Studio.Mobile.Contract.Managers;

public interface IAttributeValueActionManager
{
    void SetClass(AttributeValueAction? attributeValueAction, DomainClass? binding);
    IEnumerable<Setter?> CreateSetters(AttributeValueAction? attributeValueAction, IEnumerable<DomainAttribute?> domainAttributes);
    void SetAttribute(Setter? setter, DomainAttribute? attribute);
    void SetValue(Setter? setter, string? value);
    void MoveSetter(AttributeValueAction? attributeValueAction, int oldIndex, int newIndex);
    void DeleteSetter(Setter? setter);
}
