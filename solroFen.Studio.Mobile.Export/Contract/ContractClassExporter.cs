/*
 * Turns a domain class into a contract class and an external attribute into a contract attribute;
 * the attribute step is also used by the base-class export. ExportContractClass builds each
 * attribute from the domain attribute's external attribute and applies the project's mobile
 * extension settings. It then overwrites the four common attributes and copies the class's custom
 * properties. ExportAttribute derives type, length, precision, reference and list back reference
 * from the external attribute. Value-catalog names are resolved against the ancestor that declares
 * the attribute.
 */
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.Entities.External;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.Json;

namespace solroFen.Studio.Mobile.Export.Contract;

internal class ContractClassExporter
{
    private readonly CustomPropertyExporter _customPropertyExporter;

    public ContractClassExporter(ILogger logger)
    {
        _customPropertyExporter = new CustomPropertyExporter(logger);
    }

    public ContractClass ExportContractClass(DomainClass domainClass, MobileProject project)
    {
        // Without an extension, mobileClass is null and every attribute is exported without
        // overrides.
        var mobileClass =
            project.ClassExtensions.FirstOrDefault(e => e.DomainClass == domainClass);
        var contractClass = new ContractClass
        {
            Name = domainClass.Name,
            PitClassName = domainClass.Name
        };
        contractClass.Functions.DatabaseName = contractClass.Name;

        foreach (var domainAttribute in domainClass.Attributes)
        {
            if (domainAttribute.ExternalAttribute != null)
            {
                // The attribute is built, custom properties included, before the exclusion check,
                // so an excluded attribute is built but never added.
                var contractAttribute = ExportAttribute(domainAttribute.ExternalAttribute, domainAttribute);

                var mobileAttribute = mobileClass?.Attributes.FirstOrDefault(
                    e => e.DomainAttribute == domainAttribute);
                if (mobileAttribute != null)
                {
                    if (mobileAttribute.ExcludeFromProject)
                    {
                        continue;
                    }

                    if (mobileAttribute.IsReadonly)
                    {
                        contractAttribute.Changeable = false;
                    }

                    if (mobileAttribute.ChangedRoute != null)
                    {
                        // OnChanged takes the form workflow:item; workflow Orders and item
                        // Validate give "Orders:Validate".
                        contractAttribute.OnChanged = mobileAttribute.ChangedRoute.WorkflowName + ":" +
                                                      mobileAttribute.ChangedRoute.ItemName;
                    }
                }

                // Keyed by the contract name, so a later attribute with the same name replaces an
                // earlier one.
                contractClass.Attributes[contractAttribute.Name] = contractAttribute;
            }
        }

        // Runs after the attribute loop, so ID, Flag, PitTimeStamp and ModificationLog replace any
        // exported attribute with those names.
        AddCommonAttributes(contractClass);
        _customPropertyExporter.ExportCustomProperties(domainClass, contractClass);

        return contractClass;
    }

    public ContractAttribute ExportAttribute(ExternalAttribute externalAttribute,
        DomainAttribute? domainAttribute = null)
    {
        // $ is spelled out in the name, so Price$ becomes Pricedollar.
        var contractAttribute = new ContractAttribute
        {
            Name = externalAttribute.Name.Replace("$", "dollar"),
            DataType = ExportDataType(externalAttribute),
            ReferenceClassName = ExportReferenceClassName(domainAttribute),
            ListReferenceAttribute = ExportListReferenceAttribute(externalAttribute),
            Temporary = externalAttribute.IsTemporary,
            Nullable = externalAttribute.IsNullable,
            Length = ExportLength(externalAttribute),
            Precision = ExportPrecision(externalAttribute),
            DataSemantic = externalAttribute.DataSemantic
        };

        if (domainAttribute != null)
        {
            _customPropertyExporter.ExportCustomProperties(domainAttribute, contractAttribute);
        }

        return contractAttribute;
    }

    private static int? ExportLength(ExternalAttribute externalAttribute)
    {
        // Length is kept only for string, integer and float; other types such as date or reference
        // get null.
        if (externalAttribute.AttributeType is ExternalAttributeType.String
            or ExternalAttributeType.Integer or ExternalAttributeType.Float)
        {
            return externalAttribute.Length;
        }

        return null;
    }

    private static int? ExportPrecision(ExternalAttribute externalAttribute)
    {
        return externalAttribute.AttributeType == ExternalAttributeType.Float
            ? externalAttribute.Precision
            : null;
    }

    private string ExportDataType(ExternalAttribute externalAttribute)
    {
        // Types not listed, string included, map to "string".
        return externalAttribute.AttributeType switch
        {
            ExternalAttributeType.ValueCatalog => "valueref",
            ExternalAttributeType.Reference => "ref",
            ExternalAttributeType.List => "list",
            ExternalAttributeType.File => "path",
            ExternalAttributeType.Boolean => "bool",
            ExternalAttributeType.Integer => "int",
            ExternalAttributeType.Float => "float",
            ExternalAttributeType.Date => "date",
            ExternalAttributeType.Timestamp => "date-e",
            ExternalAttributeType.Blob => "blob",
            _ => "string"
        };
    }

    private string? ExportReferenceClassName(DomainAttribute? domainAttribute)
    {
        if (domainAttribute == null)
        {
            return null;
        }

        // With no defining class, even reference and list attributes get no class name.
        var definingClass = GetDefiningClass(domainAttribute.ExternalAttribute);
        if (definingClass == null)
        {
            return null;
        }

        switch (domainAttribute.ExternalAttributeType)
        {
            // The type here is read from the domain attribute, while data type, length and
            // precision use the external attribute's AttributeType.
            case ExternalAttributeType.Reference or ExternalAttributeType.List:
                return domainAttribute.ReferenceClass?.Name;
            case ExternalAttributeType.ValueCatalog:
                // Status declared on Order, even when reached through a subclass, gives
                // VC_Order_Status; the domain attribute name is used.
                return "VC_" + definingClass.Name + "_" + domainAttribute.Name;
            default:
                return null;
        }
    }

    private ExternalClass? GetDefiningClass(ExternalAttribute? externalAttribute)
    {
        if (externalAttribute == null)
        {
            return null;
        }

        var definingClass = externalAttribute.OwningClass;
        // Moves to the first base listing an attribute of the same name and repeats until no base
        // does. It returns the topmost declaring ancestor, or the owning class itself when no base
        // lists the name.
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

    private string? ExportListReferenceAttribute(ExternalAttribute externalAttribute)
    {
        // Only list attributes carry the back-reference name.
        return externalAttribute.AttributeType == ExternalAttributeType.List
            ? externalAttribute.BackReferenceName
            : null;
    }

    /// <summary>
    /// Every contract class gets all four attributes regardless of its bases, and ID also carries
    /// PitAttributeName.
    /// </summary>
    private void AddCommonAttributes(ContractClass contractClass)
    {
        var id = new ContractAttribute
        {
            Name = "ID",
            PitAttributeName = "ID"
        };
        contractClass.Attributes[id.Name] = id;

        var flag = new ContractAttribute
        {
            Name = "Flag",
            DataType = "int",
            DefaultValue = 0,
            PreventForGetAttributeValue = true
        };
        contractClass.Attributes[flag.Name] = flag;

        var timestamp = new ContractAttribute
        {
            Name = "PitTimeStamp",
            DataType = "int"
        };
        contractClass.Attributes[timestamp.Name] = timestamp;

        var modificationLog = new ContractAttribute
        {
            Name = "ModificationLog",
            DataType = "date-e",
            PreventForGetAttributeValue = true,
            PreventFromSync = true
        };
        contractClass.Attributes[modificationLog.Name] = modificationLog;
    }
}
