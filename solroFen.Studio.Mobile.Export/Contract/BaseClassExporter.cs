/*
 * Builds the shared base-class entries of the contract from the external classes behind the domain
 * classes. For each domain class with an external class, it creates or reuses an entry keyed by
 * that external class name. It then places each non-list attribute on the entry for the ancestor
 * that declares it, creating that ancestor's entry on demand. Entries are looked up by
 * PitClassName in a list that grows during the walk, so each external class name gets at most one
 * entry. After the walk it strips references to empty, unmatched entries, then adds the common ID,
 * Flag and ModificationLog attributes.
 */
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.Entities.External;
using solroFen.Studio.Mobile.Json;

namespace solroFen.Studio.Mobile.Export.Contract;

internal class BaseClassExporter
{
    /// <summary>
    /// Base-class attributes are built by the same ExportAttribute code as contract-class
    /// attributes, so they get the same name, type and reference mapping.
    /// </summary>
    private readonly ContractClassExporter _contractClassExporter;
    private readonly CustomPropertyExporter _customPropertyExporter;

    public BaseClassExporter(ILogger logger)
    {
        _contractClassExporter = new ContractClassExporter(logger);
        _customPropertyExporter = new CustomPropertyExporter(logger);
    }

    public IEnumerable<BaseClass> ExportBaseClasses(IEnumerable<DomainClass> domainClasses)
    {
        var baseClasses = new List<BaseClass>();

        foreach (var domainClass in domainClasses)
        {
            if (domainClass.ExternalClass != null)
            {
                // An entry may already exist from an earlier domain class or from an attribute
                // walk; custom properties are copied only when the entry is first created here,
                // never when ExportAttribute created it.
                var baseClass = baseClasses.FirstOrDefault(b => b.PitClassName == domainClass.ExternalClass.Name);
                if (baseClass == null)
                {
                    baseClass = ExportBaseClass(domainClass.ExternalClass, domainClass);
                    baseClasses.Add(baseClass);
                }

                ExportAttributes(baseClasses, domainClass);
            }
        }

        // Must run before AddCommonAttributes, because the empty-attributes test would never pass
        // once ID is added to every entry, and root detection there depends on the references
        // removed here.
        RemoveUnusedBaseClasses(baseClasses, domainClasses);
        AddCommonAttributes(baseClasses);

        return baseClasses.ToArray();
    }

    private void ExportAttributes(List<BaseClass> baseClasses, DomainClass domainClass)
    {
        // PitTimeStamp is taken from the external class even without a matching domain attribute,
        // so the entry for its declaring ancestor carries it.
        var timestamp =
            domainClass.ExternalClass?.Attributes.FirstOrDefault(a => a.Name == "PitTimeStamp");
        if (timestamp != null)
        {
            ExportAttribute(baseClasses, timestamp);
        }

        foreach (var domainAttribute in domainClass.Attributes)
        {
            if (domainAttribute.ExternalAttribute != null)
            {
                ExportAttribute(baseClasses, domainAttribute.ExternalAttribute, domainAttribute);
            }
        }
    }

    private void ExportAttribute(List<BaseClass> baseClasses,
        ExternalAttribute externalAttribute, DomainAttribute? domainAttribute = null)
    {
        // List attributes are never placed on base classes.
        if (externalAttribute.AttributeType == ExternalAttributeType.List)
        {
            return;
        }

        // A null defining class, meaning the attribute has no owning class, drops the attribute.
        var definingClass = GetDefiningClass(externalAttribute);
        if (definingClass == null)
        {
            return;
        }

        var baseClass =
            baseClasses.FirstOrDefault(b => b.PitClassName == definingClass.Name);
        if (baseClass == null)
        {
            baseClass = ExportBaseClass(definingClass);
            baseClasses.Add(baseClass);
        }

        // The first exporter of a name wins; later domain classes sharing this ancestor reuse the
        // existing attribute and its custom properties.
        var contractAttribute =
            baseClass.Attributes.Values.FirstOrDefault(a => a.Name == externalAttribute.Name);
        if (contractAttribute == null)
        {
            contractAttribute = _contractClassExporter.ExportAttribute(externalAttribute, domainAttribute);
            if (contractAttribute != null)
            {
                baseClass.Attributes[contractAttribute.Name] = contractAttribute;
            }
        }
    }

    private void RemoveUnusedBaseClasses(List<BaseClass> baseClasses, IEnumerable<DomainClass> domainClasses)
    {
        // Only references are removed; the empty entry itself stays in the list and is still
        // returned. An entry counts as unused when it got no attributes and no domain class has
        // its PitClassName as name.
        foreach (var baseClass in baseClasses)
        {
            if (baseClass.Attributes.Count == 0 &&
                !domainClasses.Any(c => c.Name == baseClass.PitClassName))
            {
                foreach (var otherClass in baseClasses)
                {
                    if (otherClass.BaseClasses.Contains(baseClass.PitClassName))
                    {
                        otherClass.BaseClasses.Remove(baseClass.PitClassName);
                    }
                }
            }
        }
    }

    private void AddCommonAttributes(List<BaseClass> baseClasses)
    {
        foreach (var baseClass in baseClasses)
        {
            // ID is set on every entry, replacing any exported attribute with that name.
            var id = new ContractAttribute
            {
                Name = "ID"
            };
            baseClass.Attributes[id.Name] = id;

            // Only entries left with no base class after RemoveUnusedBaseClasses get Flag and
            // ModificationLog.
            if (baseClass.BaseClasses.Count == 0)
            {
                var flag = new ContractAttribute
                {
                    Name = "Flag",
                    DataType = "int"
                };
                baseClass.Attributes[flag.Name] = flag;

                var modificationLog = new ContractAttribute
                {
                    Name = "ModificationLog",
                    DataType = "date-e",
                    PreventFromSync = true
                };
                baseClass.Attributes[modificationLog.Name] = modificationLog;
            }
        }
    }

    private ExternalClass? GetDefiningClass(ExternalAttribute externalAttribute)
    {
        var definingClass = externalAttribute.OwningClass;
        // Climbs towards the topmost ancestor listing an attribute of the same name, taking the
        // first matching base at each level. Example: Title owned by C, C derives B, B derives A,
        // with B and A both listing Title; the walk goes C to B to A and returns A once no base of
        // A lists it.
        while (definingClass is
               {
                   BaseClasses.Count: > 0
               })
        {
            var found = false;
            foreach (var baseClass in definingClass.BaseClasses)
            {
                if (baseClass.Attributes.Any(a => a.Name == externalAttribute.Name))
                {
                    definingClass = baseClass;
                    found = true;
                    break;
                }
            }

            if (!found)
            {
                break;
            }
        }

        return definingClass;
    }

    private BaseClass ExportBaseClass(ExternalClass externalClass, DomainClass? domainClass = null)
    {
        var namePrefix = "intern_";
        // Names get the intern_ prefix, while PitClassName keeps the external name used for
        // lookups. Bases are ordered by how many direct bases they have, most first; bases X with
        // two and Y with none give [X, Y], and ties keep their source order.
        var baseClass = new BaseClass
        {
            Name = namePrefix + externalClass.Name,
            PitClassName = externalClass.Name,
            BaseClasses =
                externalClass.BaseClasses
                    .OrderByDescending(b => b.BaseClasses.Count)
                    .Select(b => b.Name)
                    .ToList()
        };
        baseClass.Functions.DatabaseName = baseClass.Name;

        if (domainClass != null)
        {
            _customPropertyExporter.ExportCustomProperties(domainClass, baseClass);
        }

        return baseClass;
    }
}
