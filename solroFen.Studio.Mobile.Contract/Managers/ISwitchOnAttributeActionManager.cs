/*
 * Declares an attribute-driven switch item: after creation it is bound to a domain class and to
 * one of its attributes. It holds ordered cases that can be added, moved by index and deleted.
 */
using System;
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Entities;

namespace solroFen.Studio.Mobile.Contract.Managers;

/// <summary>
/// The Obsolete attribute makes every reference to this interface raise a compiler warning.
/// </summary>
[Obsolete("This class is deprecated since version 2.7. It will be removed in Version 2.13.")]
public interface ISwitchOnAttributeActionManager
{
    // Switch
    SwitchOnAttributeAction CreateSwitchOnAttributeAction(Workflow workflow, Point position);

    void SetClass(SwitchOnAttributeAction switchOnAttributeAction, DomainClass binding);
    
    void SetAttribute(SwitchOnAttributeAction switchOnAttributeAction, ComplexAttribute attribute);

    void DeleteSwitchOnAttributeAction(SwitchOnAttributeAction switchAction);

    // Switch case
    Entities.Case CreateCase(SwitchOnAttributeAction switchAction);
    void MoveCase(SwitchOnAttributeAction switchAction, int oldIndex, int newIndex);
    void DeleteCase(Entities.Case switchCase);
}
