/*
 * Defines editing of an access attribute workflow item. It is created in a workflow at a canvas
 * point and can be deleted. It is bound separately to a domain class and to a complex attribute.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Entities;

namespace solroFen.Studio.Mobile.Contract.Managers;

public interface IAccessAttributeManager
{
    AccessAttribute? CreateAccessAttribute(Workflow? workflow, Point position);
    void DeleteAccessAttribute(AccessAttribute? accessAttribute);

    void SetClass(AccessAttribute? action, DomainClass? @class);
    void SetAttribute(AccessAttribute? action, ComplexAttribute? attribute);
}
