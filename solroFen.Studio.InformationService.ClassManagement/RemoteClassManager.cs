/*
 * Keeps an in-memory list of remote class definitions obtained through the cache manager and links
 * them to the local classes of a solution. Each load, cached or fetched, is merged into the list
 * in place: known names are updated, new names appended, and names no longer delivered removed.
 * After every merge, each local class and attribute is relinked to its remote counterpart, its
 * reference class and its back-reference attribute. InitializeAsync applies cached data first and
 * then starts a fresh load in the background; a solution-closed message empties both list and
 * cache.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using solroFen.Studio.Core.Contract.Extensions;
using solroFen.Studio.Core.Contract.Internal.Classes;
using solroFen.Studio.Core.Contract.Messages;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Entities.Classes;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.InformationService.Contract;

namespace solroFen.Studio.InformationService.ClassManagement;

public class RemoteClassManager : IRemoteClassManager
{
    private readonly ICacheManager _cacheManager;

    /// <summary>
    /// UpdateClass changes existing entries in place rather than replacing them, so a RemoteClass
    /// instance keeps its identity across loads.
    /// </summary>
    private readonly List<RemoteClass> _remoteClasses = new();

    public RemoteClassManager(ICacheManager cacheManager, IMessageBroker messageBroker)
    {
        _cacheManager = cacheManager;

        // The subscription lasts for the lifetime of this instance, so the manager resets whenever
        // a solution closes.
        messageBroker.Subscribe<SolutionClosedMessage>(SolutionClosed);
    }

    public async Task InitializeAsync(Solution solution)
    {
        FetchClassesResult? cachedDataResult = await _cacheManager.LoadCacheAsync(solution);

        await LoadClassesAsyncCore(solution, cachedDataResult.Classes);

        // Cached classes are merged and linked before this returns. The fresh load then runs
        // unawaited and merges its result over the cached one, so callers see cached data first
        // and updated data later.
        LoadClassesAsync(solution).FireAndForget();
    }

    private void SolutionClosed(SolutionClosedMessage message)
    {
        _remoteClasses.Clear();

        _cacheManager.ClearCache();
    }

    public async Task LoadClassesAsync(Solution solution)
    {
        FetchClassesResult? fetchResult = await _cacheManager.LoadClassesAsync(solution);

        await LoadClassesAsyncCore(solution, fetchResult.Classes);
    }

    private async Task LoadClassesAsyncCore(Solution solution, RemoteClass[] remoteClasses)
    {
        // Yielding makes the merge run as a continuation instead of synchronously inside the
        // caller's call.
        await Task.Yield();

        UpdateRemoteClasses(remoteClasses);

        AssignRemoteClassesToLocalClasses(solution);
    }

    public IEnumerable<RemoteClass> GetRemoteClasses()
    {
        // Returns a copy, so later merges cannot change what a caller is enumerating.
        return _remoteClasses.ToArray();
    }

    private void UpdateRemoteClasses(IEnumerable<RemoteClass> currentClasses)
    {
        // Every matched entry is removed from this snapshot, so whatever remains at the end is
        // stale. For example, stored A,B and incoming B,C update B, add C and remove A.
        List<RemoteClass> storedClasses = _remoteClasses.ToList();
        IEnumerable<string> existingClassNames = _remoteClasses.Select(d => d.Name);

        RemoteClass[] classesToUpdate =
            currentClasses.Where(c => existingClassNames.Contains(c.Name)).ToArray();
        RemoteClass[] classesToAdd = currentClasses.Except(classesToUpdate).ToArray();

        foreach (RemoteClass classToUpdate in classesToUpdate)
        {
            RemoteClass existingClass = _remoteClasses.FirstOrDefault(d => d.Name == classToUpdate.Name);
            if (existingClass == null)
            {
                continue;
            }

            storedClasses.Remove(existingClass);

            UpdateClass(existingClass, classToUpdate);
        }

        foreach (RemoteClass remoteClass in classesToAdd)
        {
            _remoteClasses.Add(remoteClass);
        }

        foreach (RemoteClass unloadedClass in storedClasses.ToArray())
        {
            _remoteClasses.Remove(unloadedClass);
        }
    }

    private void UpdateClass(RemoteClass existingClass, RemoteClass classToUpdate)
    {
        // Attributes follow the same snapshot scheme as classes: they are matched by name, updated
        // in place, new ones appended and unmatched old ones removed.
        var storedAttributes = existingClass.Attributes.ToList();
        IEnumerable<string> existingAttributeNames = existingClass.Attributes.Select(d => d.Name);
        RemoteAttribute[] attributesToUpdate = classToUpdate.Attributes
            .Where(c => existingAttributeNames.Contains(c.Name)).ToArray();
        RemoteAttribute[] attributesToAdd = classToUpdate.Attributes.Except(attributesToUpdate).ToArray();

        //update classname
        existingClass.PrintName = classToUpdate.PrintName;

        foreach (RemoteAttribute attributeToUpdate in attributesToUpdate)
        {
            RemoteAttribute existingAttribute =
                existingClass.Attributes.FirstOrDefault(a => a.Name == attributeToUpdate.Name);
            if (existingAttribute == null)
            {
                continue;
            }

            UpdateAttribute(existingAttribute, attributeToUpdate);

            storedAttributes.Remove(existingAttribute);
        }

        foreach (RemoteAttribute attributeToAdd in attributesToAdd)
        {
            existingClass.Attributes.Add(attributeToAdd);
        }

        foreach (RemoteAttribute attributeToRemove in storedAttributes.ToArray())
        {
            existingClass.Attributes.Remove(attributeToRemove);
        }
    }

    private void UpdateAttribute(RemoteAttribute existingAttribute, RemoteAttribute attributeToUpdate)
    {
        existingAttribute.ReferenceClassName = attributeToUpdate.ReferenceClassName;
        existingAttribute.AttributeType = attributeToUpdate.AttributeType;

        //update attributeprintname
        existingAttribute.PrintName = attributeToUpdate.PrintName;
    }

    private void AssignRemoteClassesToLocalClasses(Solution solution)
    {
        // This runs after every merge, because the merge may have added or removed the remote
        // objects that local classes point to.
        foreach (LocalClass localClass in solution.Classes)
        {
            AssignRemoteClassToLocalClass(localClass);

            foreach (LocalAttribute localAttribute in localClass.Attributes)
            {
                // This call must come first, because the two calls below read the RemoteAttribute
                // assigned here.
                UpdateLocalAttribute(localClass, localAttribute);

                UpdateReferenceClass(localAttribute, solution);
                UpdateBackReference(localAttribute, solution);
            }
        }
    }

    private void AssignRemoteClassToLocalClass(LocalClass localClass)
    {
        RemoteClass? usedRemoteClass = _remoteClasses.FirstOrDefault(dc => dc.Name == localClass.Name);
        // This becomes null when no remote class has the same name, which clears an earlier link.
        localClass.RemoteClass = usedRemoteClass;
    }

    private void UpdateLocalAttribute(LocalClass localClass, LocalAttribute localAttribute)
    {
        RemoteAttribute? remoteAttribute = localClass.RemoteClass?.Attributes.FirstOrDefault(
            da => da.Name == localAttribute.Name);
        // This is null when the class has no remote class or that class has no attribute of this
        // name.
        localAttribute.RemoteAttribute = remoteAttribute;
    }

    private void UpdateReferenceClass(LocalAttribute localAttribute, Solution solution)
    {
        LocalClass? referenceClass =
            solution.Classes.FirstOrDefault(c => c.Name == localAttribute.RemoteAttribute?.ReferenceClassName);
        // When no local class matches, the previous ReferenceClass value stays unchanged.
        if (referenceClass == null)
        {
            return;
        }

        localAttribute.ReferenceClass = referenceClass;
    }

    private void UpdateBackReference(LocalAttribute localAttribute, Solution solution)
    {
        LocalClass? backReferenceClass =
            solution.Classes.FirstOrDefault(c => c.Name == localAttribute.RemoteAttribute?.ReferenceClassName);
        if (backReferenceClass == null)
        {
            return;
        }

        // The back-reference is the attribute on the referenced class whose name equals
        // BackReferenceName.
        LocalAttribute? backReferenceAttribute =
            backReferenceClass.Attributes.FirstOrDefault(a => a.Name == localAttribute.RemoteAttribute?.BackReferenceName);
        if (backReferenceAttribute == null)
        {
            return;
        }

        localAttribute.BackReference = backReferenceAttribute;
    }

    /// <summary>
    /// Forwards to the cache manager; the result goes back to the caller and is not merged into the
    /// stored classes.
    /// </summary>
    public async Task<FetchClassesResult> FetchClassesAsync(Solution solution, CancellationToken token, IProgress<double> progress)
    {
        return await _cacheManager.FetchClassesAsync(solution, token, progress);
    }
}
