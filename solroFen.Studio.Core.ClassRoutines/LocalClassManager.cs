/*
 * Keeps the active solution's local classes and attributes in step with remote class definitions
 * by creating, linking and removing them. Creating a class copies the attributes already present
 * on its local base classes. Adding an attribute resolves its reference class and back reference,
 * creating either on demand, and pushes the attribute into local derived classes, so one call can
 * create several classes and attributes recursively. The creating, linking and removing methods
 * raise a ClassesModifiedMessage and write a log line. Removals first ask the confirmation
 * presenter, then clear dangling ReferenceClass and BackReference links across every class and
 * notify the listeners.
 */
namespace solroFen.Studio.Core.ClassRoutines;

using global::System.Collections.Generic;
using global::System.Linq;
using global::System.Threading.Tasks;
using global::solroFen.Studio.Core.Contract.Extensions;
using global::solroFen.Studio.Core.Contract.Services;
using global::solroFen.Studio.Core.Contract.Internal.Classes;
using global::solroFen.Studio.Core.Contract.Internal.Services;
using global::solroFen.Studio.Core.Contract.Internal.Presentation;
using global::solroFen.Studio.Core.Contract.Internal.Messages;
using global::solroFen.Studio.Core.Contract.Workflow;
using global::solroFen.Studio.Core.Entities;
using global::solroFen.Studio.Core.Entities.Classes;
using global::solroFen.Studio.Core.Entities.SolutionItems;

internal class LocalClassManager(
    IRemoteClassManager remoteClassManager,
    IEnumerable<IClassListener> classListeners,
    IEnumerable<IAttributeListener> attributeListeners,
    IPreviewEntityProvider entityProvider,
    Workspace workspace,
    IAttributeLocator locator,
    ILogger logger,
    IMessageBroker messageBroker,
    IDeletionConfirmationPresenter confirmationPresenter) : ILocalClassManager
{
    /// <summary>
    /// Returns null when there is no active solution, or when a local class whose RemoteClass
    /// compares == to the argument already exists, so a remote class is bound to at most one local
    /// class.
    /// </summary>
    public LocalClass? CreateClass(RemoteClass remoteClass)
    {
        if (workspace.ActiveSolution is null)
        {
            return null;
        }

        if (workspace.ActiveSolution.Classes.Any(c => c.RemoteClass == remoteClass))
        {
            return null;
        }

        Solution solution = workspace.ActiveSolution;
         LocalClass localClass = new(solution) { RemoteClass = remoteClass, Name = remoteClass.Name };
        
        solution.Classes.Add(localClass);

        // This runs after the class is in solution.Classes. Nested lookups, such as
        // AddReferenceClass on a base attribute that points back here, then find this class
        // instead of calling CreateClass again.
        AddLocalBaseClassAttributes(localClass);

        // Classes changed. Should handle updating the layout and inform all the listeners.
        messageBroker.Raise(new ClassesModifiedMessage(solution));

        logger.Log($"Added class '{localClass}' to solution.");

        return localClass;
    }


    /// <summary>
    /// The requirement update for the single attribute name is started without being awaited.
    /// Attribute creation does not wait on it, and nothing here observes its result.
    /// </summary>
    public LocalAttribute? CreateAttribute(RemoteAttribute attribute, LocalClass localClass)
    {
        LocalAttribute? result = AddAttributeCore(attribute, localClass);
        if (result is not null)
        {
            entityProvider.UpdateAttributeRequirementsAsync(localClass.Name, [attribute.Name]).FireAndForget();
        }
        return result;
    }



    /// <summary>
    /// The returned array contains only attributes that were actually added. The requirement
    /// update, however, receives every requested name once at least one was added. For example,
    /// with [A, B] where A already exists, the result is [B] and the update gets [A, B]. Attributes
    /// created indirectly, through back references or derived classes, go through CreateAttribute
    /// and send their own updates.
    /// </summary>
    public LocalAttribute[] CreateAttributes(RemoteAttribute[] attributes, LocalClass localClass)
    {
        List<LocalAttribute> results = [];

        foreach (RemoteAttribute remoteAttribute in attributes)
        {
            LocalAttribute? result =AddAttributeCore(remoteAttribute, localClass);
            if (result is not null)
            {
                results.Add(result);
            }
        }

        if(results.Count > 0)
        {
            entityProvider.UpdateAttributeRequirementsAsync(localClass.Name, attributes.Select(a => a.Name).ToArray()).FireAndForget();
        }

        return results.ToArray();
    }

    /// <summary>
    /// Returns null without an active solution or when the class already holds a local attribute
    /// for this remote attribute. The attribute is added to the class before its links are
    /// resolved, and that order ends the recursion. Suppose A.x references B with back reference y.
    /// Resolving x creates B.y. When B.y looks for its own back reference, it finds x already in A
    /// and links to it. This leaves x and y pointing at each other.
    /// </summary>
    private LocalAttribute? AddAttributeCore(RemoteAttribute attribute, LocalClass localClass)
    {
        if (workspace.ActiveSolution is null)
        {
            return null;
        }

        if (localClass.Attributes.Any(a => a.RemoteAttribute == attribute))
        {
            return null;
        }

        LocalAttribute localAttribute = new(localClass) { RemoteAttribute = attribute, Name = attribute.Name };
        localClass.Attributes.Add(localAttribute);

        AddReferenceClass(localAttribute);
        AddBackReference(localAttribute);

        // Derived classes get their own copy only if their remote class defines an attribute of
        // the same name.
        AddAttributeToDerivedClasses(localAttribute, localClass);

        // Classes changed. Should handle updating the layout and inform all the listeners.
        messageBroker.Raise(new ClassesModifiedMessage(workspace.ActiveSolution));

        logger.Log($"Added attribute '{localAttribute}' to class '{localClass.Name}'.");

        return localAttribute;
    }

    /// <summary>
    /// Leaves an already set ReferenceClass untouched. The remote class is matched by
    /// ReferenceClassName against the remote list, taking the first match. If no local class wraps
    /// it yet, one is created. ReferenceClass stays null when CreateClass returns null.
    /// </summary>
    private void AddReferenceClass(LocalAttribute localAttribute)
    {
        if (localAttribute.RemoteAttribute is null)
        {
            return;
        }

        if (localAttribute.ReferenceClass is not null)
        {
            return;
        }

        RemoteClass? remoteReferenceClass = remoteClassManager.GetRemoteClasses().FirstOrDefault(dc => dc.Name == localAttribute.RemoteAttribute.ReferenceClassName);
        if (remoteReferenceClass is null)
        {
            return;
        }

        LocalClass? localReferenceClass = workspace.ActiveSolution?.Classes.FirstOrDefault(c => c.RemoteClass == remoteReferenceClass);

        localAttribute.ReferenceClass = localReferenceClass ?? CreateClass(remoteReferenceClass);
    }

    /// <summary>
    /// Depends on AddReferenceClass having run first, because it needs ReferenceClass. The back
    /// reference is found by BackReferenceName among the remote reference class's attributes. An
    /// existing local counterpart is reused, otherwise it is created through CreateAttribute, which
    /// can recurse.
    /// </summary>
    private void AddBackReference(LocalAttribute localAttribute)
    {
        if (localAttribute.RemoteAttribute is null)
        {
            return;
        }

        if (localAttribute.ReferenceClass is null)
        {
            return;
        }

        RemoteClass? remoteReferenceClass = remoteClassManager.GetRemoteClasses().FirstOrDefault(dc => dc.Name == localAttribute.RemoteAttribute.ReferenceClassName);
        if (remoteReferenceClass is null)
        {
            return;
        }

        RemoteAttribute? remoteBackReferenceAttribute = remoteReferenceClass.Attributes.FirstOrDefault(a => a.Name == localAttribute.RemoteAttribute.BackReferenceName);
        if (remoteBackReferenceAttribute is null)
        {
            return;
        }

        LocalAttribute? localBackReferenceAttribute = localAttribute.ReferenceClass.Attributes.FirstOrDefault(a => a.RemoteAttribute == remoteBackReferenceAttribute);

        localAttribute.BackReference = localBackReferenceAttribute ?? CreateAttribute(remoteBackReferenceAttribute, localAttribute.ReferenceClass);
    }

    /// <summary>
    /// Local base classes are matched by name here, not by remote class. Each missing attribute is
    /// created from the base class's own RemoteAttribute, so the derived copy shares the base's
    /// remote attribute. Only the direct BaseClasses of the remote class are visited.
    /// </summary>
    private void AddLocalBaseClassAttributes(LocalClass localClass)
    {
        if (localClass.RemoteClass is null)
        {
            return;
        }

        foreach (RemoteClass remoteBaseClass in localClass.RemoteClass.BaseClasses)
        {
            LocalClass? localBaseClass = workspace.ActiveSolution?.Classes.FirstOrDefault(c => c.Name == remoteBaseClass.Name);

            if (localBaseClass is not null)
            {
                foreach (LocalAttribute localBaseAttribute in localBaseClass.Attributes)
                {
                    if (!localClass.Attributes.Any(a => a.Name == localBaseAttribute.Name))
                    {
                        if (localBaseAttribute.RemoteAttribute is not null)
                        {
                            CreateAttribute(localBaseAttribute.RemoteAttribute, localClass);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Unlike the base-class path, each derived class receives its own remote attribute of the same
    /// name, and a derived class lacking one gets nothing.
    /// </summary>
    private void AddAttributeToDerivedClasses(LocalAttribute localBaseAttribute, LocalClass localClass)
    {
        if (workspace.ActiveSolution is null)
        {
            return;
        }

        if (localClass.RemoteClass is null)
        {
            return;
        }

        // The ToArray snapshot is needed because CreateAttribute can add classes to
        // solution.Classes through AddReferenceClass, which would break a live enumeration.
        foreach (LocalClass localDerivedClass in workspace.ActiveSolution.Classes.Where(c => c.RemoteClass is not null && c.RemoteClass.BaseClasses.Contains(localClass.RemoteClass)).ToArray())
        {
            if (!localDerivedClass.Attributes.Any(a => a.Name == localBaseAttribute.Name))
            {
                RemoteAttribute? remoteDerivedAttribute = localDerivedClass.RemoteClass?.Attributes.FirstOrDefault(a => a.Name == localBaseAttribute.Name);
                if (remoteDerivedAttribute is not null)
                {
                    CreateAttribute(remoteDerivedAttribute, localDerivedClass);
                }
            }
        }
    }

    /// <summary>
    /// Attributes are rebound by name. Passing null clears RemoteAttribute on every attribute. No
    /// message is raised and nothing is logged.
    /// </summary>
    public void UpdateLocalClass(LocalClass localClass, RemoteClass? remoteClass)
    {
        localClass.RemoteClass = remoteClass;

        foreach (LocalAttribute localAttribute in localClass.Attributes)
        {
            RemoteAttribute? remoteAttribute = remoteClass?.Attributes.FirstOrDefault(a => a.Name == localAttribute.Name);
            UpdateLocalAttributeCore(localAttribute, remoteAttribute);
        }
    }

    public void SetLocalAttribute(LocalAttribute localAttribute, RemoteAttribute? remoteAttribute)
    {
        UpdateLocalAttributeCore(localAttribute, remoteAttribute);
    }


    private void UpdateLocalAttributeCore(LocalAttribute localAttribute, RemoteAttribute? remoteAttribute)
    {
        localAttribute.RemoteAttribute = remoteAttribute;
    }


    /// <summary>
    /// Does nothing when the value is unchanged. Otherwise the old back reference is replaced with
    /// whatever the locator returns for it within the new reference class, which can be null when
    /// no class is given.
    /// </summary>
    public void SetReferenceClass(LocalAttribute localAttribute, LocalClass? referenceClass)
    {
        if (workspace.ActiveSolution is null)
        {
            return;
        }

        if (localAttribute.ReferenceClass == referenceClass)
        {
            return;
        }

        localAttribute.ReferenceClass = referenceClass;
        localAttribute.BackReference = locator.LocateEquivalentAttribute(localAttribute.BackReference, referenceClass);

        // Classes changed. Should handle updating the layout and inform all the listeners.
        messageBroker.Raise(new ClassesModifiedMessage(workspace.ActiveSolution));

        logger.Log($"Changed reference class of local attribute '{localAttribute}' to '{referenceClass}'.");
    }

    /// <summary>
    /// Does nothing when the value is unchanged. The counterpart attribute is not updated to point
    /// back.
    /// </summary>
    public void SetBackReference(LocalAttribute localAttribute, LocalAttribute? backReference)
    {
        if (workspace.ActiveSolution is null)
        {
            return;
        }

        if (localAttribute.BackReference == backReference)
        {
            return;
        }

        localAttribute.BackReference = backReference;

        // Classes changed. Should handle updating the layout and inform all the listeners.
        messageBroker.Raise(new ClassesModifiedMessage(workspace.ActiveSolution));

        logger.Log($"Changed back reference of local attribute '{localAttribute}' to '{backReference}'.");
    }


    /// <summary>
    /// Returns false when there is no active solution, when the dialog is declined or when the
    /// class is not in the solution. The dialog is shown before the membership check.
    /// </summary>
    public async Task<bool> RemoveClassAsync(LocalClass localClass)
    {
        if (workspace.ActiveSolution is null)
        {
            return false;
        }

        if (!await confirmationPresenter.ShowClassRemovalDialogAsync(localClass))
        {
            return false;
        }

        if (workspace.ActiveSolution.Classes.Contains(localClass))
        {
            // The ToArray snapshot is needed because RemoveAttributeCore removes from this same
            // list. For each attribute, attribute listeners are notified and other attributes'
            // back references to it are cleared.
            foreach (LocalAttribute localAttribute in localClass.Attributes.ToArray())
            {
                RemoveAttributeCore(localAttribute, localClass);
                RemoveBackReference(localAttribute);
            }

            workspace.ActiveSolution.Classes.Remove(localClass);

            // Runs after the class leaves the list, so only references held by remaining classes
            // are cleared. A single message covers the whole removal.
            RemoveReferenceClass(localClass);

            classListeners.ToList().ForEach(cl => cl.OnClassRemoved(localClass));

            // Classes changed. Should handle updating the layout and inform all the listeners.
            messageBroker.Raise(new ClassesModifiedMessage(workspace.ActiveSolution));

            logger.Log($"Removed class '{localClass}' and all attributes from solution.");

            return true;
        }

        return false;
    }

    /// <summary>
    /// Clears ReferenceClass on every attribute of every class that pointed at the removed class.
    /// Their BackReference values are left as they are.
    /// </summary>
    private void RemoveReferenceClass(LocalClass classToRemove)
    {
        if (workspace.ActiveSolution is null)
        {
            return;
        }

        foreach (LocalAttribute localAttribute in workspace.ActiveSolution.Classes.SelectMany(c => c.Attributes))
        {
            if (localAttribute.ReferenceClass == classToRemove)
            {
                localAttribute.ReferenceClass = null;
            }
        }
    }

    /// <summary>
    /// Returns false when there is no active solution, when the dialog is declined or when the
    /// attribute was not in the class. In those cases no links are cleared and no message is
    /// raised.
    /// </summary>
    public async Task<bool> RemoveAttributeAsync(LocalAttribute attribute, LocalClass localClass)
    {
        if (workspace.ActiveSolution is null)
        {
            return false;
        }

        if (!await confirmationPresenter.ShowAttributeRemovalDialogAsync(attribute))
        {
            return false;
        }

        if (!RemoveAttributeCore(attribute, localClass))
        {
            return false;
        }

        RemoveBackReference(attribute);

        // Classes changed. Should handle updating the layout and inform all the listeners.
        messageBroker.Raise(new ClassesModifiedMessage(workspace.ActiveSolution));

        logger.Log($"Removed attribute '{attribute}' from class '{localClass.Name}'.");

        return true;
    }

    /// <summary>
    /// Scans every attribute of every class in the solution, so the cost grows with the total
    /// attribute count.
    /// </summary>
    private void RemoveBackReference(LocalAttribute attributeToRemove)
    {
        if (workspace.ActiveSolution is null)
        {
            return;
        }

        foreach (LocalAttribute localAttribute in workspace.ActiveSolution.Classes.SelectMany(c => c.Attributes))
        {
            if (localAttribute.BackReference == attributeToRemove)
            {
                localAttribute.BackReference = null;
            }
        }
    }

    /// <summary>
    /// Raises no message and writes no log, leaving that to callers. Listeners are notified only
    /// when the attribute was actually in the class.
    /// </summary>
    public bool RemoveAttributeCore(LocalAttribute localAttribute, LocalClass localClass)
    {
        if (localClass.Attributes.Remove(localAttribute))
        {
            attributeListeners.ToList().ForEach(cl => cl.OnAttributeRemoved(localAttribute));

            return true;
        }

        return false;
    }
}
