/*
 * Creates workflow items and places them in the item tree, either fresh at the workflow root or by
 * inserting an existing item under a parent. Each insertion and removal registers an undo unit
 * that performs the opposite step. That step registers its own inverse in turn, so add and remove
 * can alternate through repeated undo. Removals also raise a WorkflowItemsRemovedMessage on the
 * broker.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Messages;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Contract.Workflow;
using solroFen.Studio.Core.Entities.Undo;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Core.WorkflowRoutines.Properties;

namespace solroFen.Studio.Core.WorkflowRoutines;

internal class CreateWorkflowItemRoutine(
    INamingScopeManager namingScopeManager,
    ITypeToNaturalLanguageConverter typeConverter,
    IMessageBroker broker,
    IWorkflowLogger logger) : IWorkflowItemCreator
{
    /// <summary>
    /// Builds the item through its workflow constructor and adds it at the workflow root under a
    /// name unique in its naming scope; one undo unit removes it again, so a creation grouped with
    /// the following edits (for example an edge and its drag) is undone as a whole.
    /// </summary>
    public T CreateRootItem<T>(Entities.Workflow.Workflow workflow, Point position, string name) where T : WorkflowItem
    {
        // T must have a public constructor taking the workflow; otherwise Activator throws before
        // anything is added to the workflow.
        var item = (T)Activator.CreateInstance(typeof(T), workflow)!;
        var typeName = typeConverter.Convert(typeof(T));

        workflow.Items.Add(item);
        // Naming runs after the item is in Items; the scope manager leaves the item itself out of
        // the names it compares against.
        item.Name = namingScopeManager.ApplyNamingScope(item, name);
        item.Position = position;
        workflow.UndoManager.Add(new UndoUnit(item is IEdge ? Translations.CreateEdge : Translations.CreateItem,
            () => { RemoveItemInternal(item, typeName, workflow, workflow.Items); }));
        logger.Log(item, $"Added {typeName} '{item}' to workflow '{workflow}'.");
        return item;
    }

    public void AddItem(WorkflowItem item, WorkflowItem parent, Point position)
    {
        // A null parent, or one that does not implement IHaveChildren, falls back to the workflow
        // root. A null container makes the call do nothing: no add, no undo unit and no log.
        var parentWithChildren = parent as IHaveChildren ?? item.Workflow;
        var container = parentWithChildren.GetChildContainer(item);
        if (container == null)
            return;
        var typeName = typeConverter.Convert(item.GetType());
        // If the workflow already holds an item with this item's Id, this item and every
        // descendant get new GUID strings; otherwise all of them keep their ids. The check runs
        // before the item is added.
        foreach (var subItem in item.AllItems.Concat(new[] {item}).ToList())
            if (item.Workflow.AllItems.Any(i => item.Id == i.Id))
                subItem.Id = Guid.NewGuid().ToString();

        container.Add(item);
        // The item's current name is kept unless it clashes within its naming scope.
        item.Name = namingScopeManager.ApplyNamingScope(item, item.Name);
        item.Position = position;
        item.Workflow.UndoManager.Add(new UndoUnit(string.Format(Translations.CreateItem, typeName),
            () => { RemoveItemInternal(item, typeName, parentWithChildren, container); }));
        logger.Log(item, $"Added {typeName} '{item}' to workflow '{item.Workflow}'.");
    }

    private void AddItemInternal(WorkflowItem item, string typeName, IHaveChildren parent, System.Collections.IList container)
    {
        container.Add(item);
        item.Workflow.UndoManager.Add(new UndoUnit(string.Format(Translations.CreateItem, typeName),
            () => { RemoveItemInternal(item, typeName, parent, container); }));
        var parentTypeName = typeConverter.Convert(parent.GetType());
        logger.Log(item, $"Added {typeName} '{item}' to {parentTypeName} '{parent}'.");
    }

    private void RemoveItemInternal(WorkflowItem item, string typeName, IHaveChildren parent,
        System.Collections.IList container)
    {
        // The unit registered here calls AddItemInternal with the same parent and container, which
        // adds the item back through the list's Add instead of inserting it at its former index.
        container.Remove(item);
        item.Workflow.UndoManager.Add(new UndoUnit(string.Format(Translations.CreateItem, typeName),
            () => { AddItemInternal(item, typeName, parent, container); }));
        broker.Raise(new WorkflowItemsRemovedMessage(new[] {item}));
        var parentTypeName = typeConverter.Convert(parent.GetType());
        logger.Log(item, $"Removed {typeName} '{item}' from {parentTypeName} '{parent}'.");
    }
}
