/*
 * Keeps the active solution's domain classes and attributes in step with the external classes they
 * mirror, and removes them after a confirmation dialog in RemoveClassAsync and
 * RemoveAttributeAsync. Adding cascades: CreateClass copies attributes from base classes already
 * in the solution, and each attribute added through AddAttributeCore can create its reference
 * class, its back-reference attribute and copies in derived classes, all by calling back into
 * CreateClass and CreateAttribute. The cascade ends because both refuse to add a class or
 * attribute whose external counterpart is already present. Adds, removals and reference changes
 * raise ClassesModifiedMessage and log; UpdateClass, SetAttribute and RemoveAttributeCore do
 * neither.
 */
using solroFen.Studio.Core.Contract.Extensions;
using solroFen.Studio.Core.Contract.Internal.Classes;
using solroFen.Studio.Core.Contract.Internal.Messages;
using solroFen.Studio.Core.Contract.Internal.Presentation;
using solroFen.Studio.Core.Contract.Internal.Services;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Contract.Workflow;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.Entities.External;
using solroFen.Studio.Core.Entities.SolutionItems;

namespace solroFen.Studio.Core.ClassRoutines;

internal class DomainManager : IDomainManager
{
    #region Fields

    private readonly IExternalClassManager _externalClassManager;

    private readonly IEnumerable<IClassListener> _classListeners;

    private readonly IEnumerable<IAttributeListener> _attributeListeners;

    private readonly IPreviewEntityProvider _entityProvider;

    private readonly Workspace _workspace;

    private readonly IAttributeLocator _locator;

    private readonly ILogger _logger;

    private readonly IMessageBroker _messageBroker;

    private readonly IDeletionConfirmationPresenter _confirmationPresenter;

    #endregion

    #region Constructors

    public DomainManager(IExternalClassManager externalClassManager,
                         IEnumerable<IClassListener> classListeners,
                         IEnumerable<IAttributeListener> attributeListeners,
                         IPreviewEntityProvider entityProvider,
                         Workspace workspace,
                         IAttributeLocator locator,
                         ILogger logger,
                         IMessageBroker messageBroker,
                         IDeletionConfirmationPresenter confirmationPresenter)
    {
        _externalClassManager = externalClassManager;
        _classListeners = classListeners;
        _attributeListeners = attributeListeners;
        _entityProvider = entityProvider;
        _workspace = workspace;
        _locator = locator;
        _logger = logger;
        _messageBroker = messageBroker;
        _confirmationPresenter = confirmationPresenter;
    }

    #endregion

    #region Methods

    /// <summary>
    /// Returns null when no solution is open or a domain class already wraps the same external
    /// class; that duplicate check keeps AddReferenceClass from creating a class twice. The class
    /// is added to the solution before base-class attributes are copied, so nested attribute
    /// creation can already find it.
    /// </summary>
    public DomainClass? CreateClass(ExternalClass externalClass)
    {
        if (_workspace.ActiveSolution == null)
        {
            return null;
        }

        var containedClass = _workspace.ActiveSolution.Classes.Any(c => c.ExternalClass == externalClass);
        if (containedClass)
        {
            return null;
        }

        var solution = _workspace.ActiveSolution;
        var domainClass = new DomainClass(solution) { ExternalClass = externalClass, Name = externalClass.Name };
        solution.Classes.Add(domainClass);

        AddDomainBaseClassAttributes(domainClass);
        _messageBroker.Raise(new ClassesModifiedMessage(solution));
        _logger.Log($"Added class '{domainClass}' to solution.");

        return domainClass;
    }

    /// <summary>
    /// Adds one attribute through AddAttributeCore and, only if it was new, starts an unawaited
    /// requirements update for that class and name. Nested calls from the cascade (back references,
    /// derived classes, base-class copies) also come through here, so each starts its own update
    /// for its own class.
    /// </summary>
    public DomainAttribute? CreateAttribute(ExternalAttribute attribute, DomainClass domainClass)
    {
        var result = AddAttributeCore(attribute, domainClass);

        if (result is not null)
        {
            _entityProvider.UpdateAttributeRequirementsAsync(domainClass.Name, [attribute.Name]).FireAndForget();
        }

        return result;
    }

    /// <summary>
    /// Attributes already present are skipped, and the result holds only the newly created ones,
    /// not attributes created by the cascade. The single requirements update carries every
    /// requested name once at least one was created: for [a, b] with a already present, the result
    /// is [b] and the update names both a and b.
    /// </summary>
    public DomainAttribute[] CreateAttributes(ExternalAttribute[] attributes, DomainClass domainClass)
    {
        var result = new List<DomainAttribute>();

        foreach (var attribute in attributes)
        {
            var created = AddAttributeCore(attribute, domainClass);

            if (created is not null)
            {
                result.Add(created);
            }
        }

        if (result.Count != 0)
        {
            _entityProvider.UpdateAttributeRequirementsAsync(domainClass.Name, attributes.Select(a => a.Name).ToArray()).FireAndForget();
        }

        return result.ToArray();
    }

    /// <summary>
    /// Duplicates are detected by comparing ExternalAttribute with ==, not by name. One
    /// ClassesModifiedMessage is raised per attribute added, including the nested ones.
    /// </summary>
    private DomainAttribute? AddAttributeCore(ExternalAttribute attribute, DomainClass domainClass)
    {
        if (_workspace.ActiveSolution == null)
        {
            return null;
        }

        var containedAttribute = domainClass.Attributes.Any(a => a.ExternalAttribute == attribute);
        if (containedAttribute)
        {
            return null;
        }

        var domainAttribute = new DomainAttribute(domainClass) { ExternalAttribute = attribute, Name = attribute.Name };
        // The attribute joins the class before the reference steps run, so a back-reference
        // attribute created next can find it and link back. Example: adding A on class X with
        // reference class Y and back reference B, where B refers back to X through A: Y is created
        // if missing, B is created in Y, B's own AddBackReference finds A already in X and sets
        // B.BackReference = A, and then A.BackReference = B.
        domainClass.Attributes.Add(domainAttribute);

        AddReferenceClass(domainAttribute);
        AddBackReference(domainAttribute);
        AddAttributeToDerivedClasses(domainAttribute, domainClass);
        _messageBroker.Raise(new ClassesModifiedMessage(_workspace.ActiveSolution));
        _logger.Log($"Added attribute '{domainAttribute}' to class '{domainClass.Name}'.");

        return domainAttribute;
    }

    /// <summary>
    /// Matches ReferenceClassName against external class names; with no match the attribute stays
    /// without a reference class. An existing domain class for that external class is reused,
    /// otherwise CreateClass adds one. An already set ReferenceClass is kept.
    /// </summary>
    private void AddReferenceClass(DomainAttribute domainAttribute)
    {
        if (domainAttribute.ExternalAttribute == null)
        {
            return;
        }

        if (domainAttribute.ReferenceClass != null)
        {
            return;
        }

        var referenceExternalClass =
            _externalClassManager.GetExternalClasses().FirstOrDefault(dc => dc.Name == domainAttribute.ExternalAttribute.ReferenceClassName);
        if (referenceExternalClass == null)
        {
            return;
        }

        var referenceDomainClass = _workspace.ActiveSolution?.Classes.FirstOrDefault(c => c.ExternalClass == referenceExternalClass);
        domainAttribute.ReferenceClass = referenceDomainClass ?? CreateClass(referenceExternalClass);
    }

    /// <summary>
    /// Runs only after AddReferenceClass has set a reference class. It looks up the external class
    /// by name again, finds the attribute named BackReferenceName there, and either reuses its
    /// domain attribute in the reference class or creates it through CreateAttribute, which starts
    /// the cascade for that attribute.
    /// </summary>
    private void AddBackReference(DomainAttribute domainAttribute)
    {
        if (domainAttribute.ExternalAttribute == null)
        {
            return;
        }

        if (domainAttribute.ReferenceClass == null)
        {
            return;
        }

        var referenceExternalClass =
            _externalClassManager.GetExternalClasses().FirstOrDefault(dc => dc.Name == domainAttribute.ExternalAttribute.ReferenceClassName);
        if (referenceExternalClass == null)
        {
            return;
        }

        var backReferenceExternalAttribute =
            referenceExternalClass.Attributes.FirstOrDefault(a => a.Name == domainAttribute.ExternalAttribute.BackReferenceName);
        if (backReferenceExternalAttribute == null)
        {
            return;
        }

        var backReferenceDomainAttribute =
            domainAttribute.ReferenceClass.Attributes.FirstOrDefault(a => a.ExternalAttribute == backReferenceExternalAttribute);
        domainAttribute.BackReference = backReferenceDomainAttribute ?? CreateAttribute(backReferenceExternalAttribute, domainAttribute.ReferenceClass);
    }

    /// <summary>
    /// Base classes are matched to domain classes by Name, and only those already in the solution
    /// contribute. An attribute is copied when none of the same name exists, reusing the base
    /// attribute's ExternalAttribute rather than one from the derived external class; base
    /// attributes without an external attribute are skipped.
    /// </summary>
    private void AddDomainBaseClassAttributes(DomainClass domainClass)
    {
        if (domainClass.ExternalClass == null)
        {
            return;
        }

        foreach (var externalBaseClass in domainClass.ExternalClass.BaseClasses)
        {
            var domainBaseClass = _workspace.ActiveSolution?.Classes.FirstOrDefault(c => c.Name == externalBaseClass.Name);
            if (domainBaseClass != null)
            {
                foreach (var domainBaseAttribute in domainBaseClass.Attributes)
                {
                    var containedAttribute = domainClass.Attributes.Any(a => a.Name == domainBaseAttribute.Name);
                    if (containedAttribute == false)
                    {
                        var externalAttribute = domainBaseAttribute.ExternalAttribute;
                        if (externalAttribute != null)
                        {
                            CreateAttribute(externalAttribute, domainClass);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Derived classes are solution classes whose external class lists this class's external class
    /// among its BaseClasses. Each one lacking an attribute of that name gets one built from its
    /// own external attribute of that name; if its external class has none, nothing is added.
    /// </summary>
    private void AddAttributeToDerivedClasses(DomainAttribute domainBaseAttribute, DomainClass domainClass)
    {
        if (_workspace.ActiveSolution == null)
        {
            return;
        }

        if (domainClass.ExternalClass == null)
        {
            return;
        }

        // The ToArray snapshot is needed because CreateAttribute can add classes to
        // solution.Classes through AddReferenceClass while this loop runs.
        foreach (var derivedDomainClass in _workspace.ActiveSolution.Classes.Where(c => c.ExternalClass != null &&
                                                                                        c.ExternalClass.BaseClasses.Contains(domainClass.ExternalClass)).ToArray())
        {
            var baseClassContainsAttribute = derivedDomainClass.Attributes.Any(a => a.Name == domainBaseAttribute.Name);
            if (baseClassContainsAttribute == false)
            {
                var externalAttribute = derivedDomainClass.ExternalClass?.Attributes.FirstOrDefault(a => a.Name == domainBaseAttribute.Name);
                if (externalAttribute != null)
                {
                    CreateAttribute(externalAttribute, derivedDomainClass);
                }
            }
        }
    }

    /// <summary>
    /// Rebinds the class and each of its attributes to the given external class, matching
    /// attributes by name; an attribute whose name is missing there gets a null ExternalAttribute.
    /// Reference classes and back references are left as they are.
    /// </summary>
    public void UpdateClass(DomainClass domainClass, ExternalClass externalClass)
    {
        domainClass.ExternalClass = externalClass;

        foreach (var domainAttribute in domainClass.Attributes)
        {
            var externalAttribute = externalClass?.Attributes.FirstOrDefault(a => a.Name == domainAttribute.Name);
            UpdateDomainAttributeCore(domainAttribute, externalAttribute);
        }
    }

    public void SetAttribute(DomainAttribute domainAttribute, ExternalAttribute externalAttribute)
    {
        UpdateDomainAttributeCore(domainAttribute, externalAttribute);
    }

    private void UpdateDomainAttributeCore(DomainAttribute domainAttribute, ExternalAttribute? externalAttribute)
    {
        domainAttribute.ExternalAttribute = externalAttribute;
    }

    /// <summary>
    /// No-op without a solution or when the reference class is unchanged. Otherwise the back
    /// reference becomes whatever LocateEquivalentAttribute returns for the old back reference and
    /// the new class.
    /// </summary>
    public void SetReferenceClass(DomainAttribute domainAttribute, DomainClass? referenceClass)
    {
        if (_workspace.ActiveSolution == null)
        {
            return;
        }

        if (domainAttribute.ReferenceClass == referenceClass)
        {
            return;
        }

        domainAttribute.ReferenceClass = referenceClass;
        domainAttribute.BackReference = _locator.LocateEquivalentAttribute(domainAttribute.BackReference, referenceClass);
        _messageBroker.Raise(new ClassesModifiedMessage(_workspace.ActiveSolution));
        _logger.Log($"Changed reference class of domain attribute '{domainAttribute}' to '{referenceClass}'.");
    }

    /// <summary>
    /// Only this one-way link is set; the BackReference of the other attribute is not changed.
    /// </summary>
    public void SetBackReference(DomainAttribute domainAttribute, DomainAttribute? backReference)
    {
        if (_workspace.ActiveSolution == null)
        {
            return;
        }

        if (domainAttribute.BackReference == backReference)
        {
            return;
        }

        domainAttribute.BackReference = backReference;
        _messageBroker.Raise(new ClassesModifiedMessage(_workspace.ActiveSolution));
        _logger.Log($"Changed back reference of domain attribute '{domainAttribute}' to '{backReference}'.");
    }

    /// <summary>
    /// The confirmation dialog comes before the containment check, so a class not in the solution
    /// still prompts the user and then returns false.
    /// </summary>
    public async Task<bool> RemoveClassAsync(DomainClass domainClass)
    {
        if (_workspace.ActiveSolution == null)
        {
            return false;
        }

        if (await _confirmationPresenter.ShowClassRemovalDialogAsync(domainClass) == false)
        {
            return false;
        }

        if (_workspace.ActiveSolution.Classes.Contains(domainClass))
        {
            // Iterates a copy, because RemoveAttributeCore removes from the same collection.
            // Back-references to these attributes are cleared as well.
            foreach (var attribute in domainClass.Attributes.ToArray())
            {
                RemoveAttributeCore(attribute, domainClass);
                RemoveBackReference(attribute);
            }

            // The class leaves the solution before RemoveReferenceClass scans, so only attributes
            // of the remaining classes are searched.
            _workspace.ActiveSolution.Classes.Remove(domainClass);
            RemoveReferenceClass(domainClass);
            _classListeners.ToList().ForEach(cl => cl.OnClassRemoved(domainClass));
            _messageBroker.Raise(new ClassesModifiedMessage(_workspace.ActiveSolution));
            _logger.Log($"Removed domain class '{domainClass}' and all attributes from solution.");

            return true;
        }

        return false;
    }

    /// <summary>
    /// Attributes that pointed at the removed class lose their reference class; their back
    /// references are left unchanged.
    /// </summary>
    private void RemoveReferenceClass(DomainClass classToRemove)
    {
        if (_workspace.ActiveSolution == null)
        {
            return;
        }

        var allAttributes = _workspace.ActiveSolution.Classes.SelectMany(c => c.Attributes);
        foreach (var attribute in allAttributes)
        {
            if (attribute.ReferenceClass == classToRemove)
            {
                attribute.ReferenceClass = null;
            }
        }
    }

    /// <summary>
    /// Returns false when no solution is open, the user declines, or the attribute is not in
    /// domainClass. Copies that AddAttributeToDerivedClasses put into derived classes are separate
    /// objects and stay in place.
    /// </summary>
    public async Task<bool> RemoveAttributeAsync(DomainAttribute attribute, DomainClass domainClass)
    {
        if (_workspace.ActiveSolution == null)
        {
            return false;
        }

        if (await _confirmationPresenter.ShowAttributeRemovalDialogAsync(attribute) == false)
        {
            return false;
        }

        if (!RemoveAttributeCore(attribute, domainClass))
        {
            return false;
        }

        RemoveBackReference(attribute);
        _messageBroker.Raise(new ClassesModifiedMessage(_workspace.ActiveSolution));
        _logger.Log($"Removed domain attribute '{attribute}' from class '{domainClass.Name}'.");

        return true;
    }

    /// <summary>
    /// Clears every BackReference in the solution that points at the removed attribute.
    /// </summary>
    private void RemoveBackReference(DomainAttribute attributeToRemove)
    {
        if (_workspace.ActiveSolution == null)
        {
            return;
        }

        foreach (var attribute in _workspace.ActiveSolution.Classes.SelectMany(c => c.Attributes))
        {
            if (attribute.BackReference == attributeToRemove)
            {
                attribute.BackReference = null;
            }
        }
    }

    /// <summary>
    /// Raises no message and writes no log; only the attribute listeners are told, and only when
    /// the attribute was actually in the class's list. RemoveClassAsync and RemoveAttributeAsync
    /// raise ClassesModifiedMessage themselves after calling it.
    /// </summary>
    public bool RemoveAttributeCore(DomainAttribute domainAttribute, DomainClass domainClass)
    {
        if (domainClass.Attributes.Remove(domainAttribute))
        {
            _attributeListeners.ToList().ForEach(cl => cl.OnAttributeRemoved(domainAttribute));
            return true;
        }

        return false;
    }

    #endregion
}
