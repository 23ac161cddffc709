/*
 * Creates, removes and edits access-attribute workflow items, passing creation, removal and plain
 * property writes to injected workflow services. Changing the class is handled here directly. The
 * selected attribute is carried over to its equivalent in the new class, the change is logged, and
 * an undo unit is registered on the workflow's undo manager.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Workflow;
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.Entities.Undo;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Contract;
using solroFen.Studio.Mobile.Contract.Managers;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.Routines.Properties;

namespace solroFen.Studio.Mobile.Routines.Managers;

internal class AccessAttributeManager : IAccessAttributeManager
{
    private readonly IWorkflowItemCreator _creator;
    private readonly IMobileWorkflowItemRemover _remover;
    private readonly IWorkflowItemModifier _modifier;
    private readonly IAttributeLocator _attributeLocator;
    private readonly IWorkflowLogger _logger;

    public AccessAttributeManager(IWorkflowItemCreator creator, IMobileWorkflowItemRemover remover, 
        IWorkflowItemModifier modifier, IAttributeLocator attributeLocator, IWorkflowLogger logger)
    {
        _creator = creator;
        _remover = remover;
        _modifier = modifier;
        _attributeLocator = attributeLocator;
        _logger = logger;
    }

    public AccessAttribute CreateAccessAttribute(Studio.Core.Entities.Workflow.Workflow workflow, Point position)
    {
        // The item is created as a root item at the given position, with its type name passed as
        // the third argument.
        return _creator.CreateRootItem<AccessAttribute>(workflow, position, nameof(AccessAttribute));
    }

    public void DeleteAccessAttribute(AccessAttribute accessAttribute)
    {
         _remover.Remove(accessAttribute);
    }
    
    public void SetClass(AccessAttribute action, DomainClass @class)
    {
        DomainClass? currentClass = action.Class;
        // Setting the same class again returns early, so no undo unit or log entry is produced.
        if (@class == currentClass) { return; }

        ComplexAttribute? currentValue = action.Attribute;
        
        // The equivalent is looked up before the class is replaced, starting from the attribute
        // chosen under the old class.
        ComplexAttribute? equivalentAttribute = _attributeLocator.LocateEquivalentAttribute(currentValue, @class);
            
        action.Class = @class;
        action.Attribute = equivalentAttribute;

        // Undo calls this method again with the previous class. The attribute is then located
        // again from whatever attribute is current, not restored from a saved value.
        action.Workflow.UndoManager.Add(new UndoUnit(Translations.SetClass, 
            () => SetClass(action, currentClass)));

        _logger.Log(action, $"Set class of action '{action}' from '{currentClass}' to '{@class}'.");
    }
    
    public void SetAttribute(AccessAttribute action, ComplexAttribute attribute)
    {
        // Writes the attribute by property name through the shared modifier, whereas SetClass
        // assigns class and attribute directly.
        _modifier.SetValue(action, nameof(AccessAttribute.Attribute), attribute);
    }       
}
