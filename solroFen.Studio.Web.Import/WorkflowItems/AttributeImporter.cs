/*
 * Resolves attribute paths written as text against a domain class, returning the matched
 * attributes or a warning. Both methods share one pattern: blank input yields an empty result with
 * no issues, a missing class or unmatched name yields an empty result carrying a single
 * ImportWarning, and a match yields the found entity. ImportComplexAttribute walks a dot-separated
 * chain, moving to each attribute's ReferenceClass before looking up the next segment.
 * ImportSimpleAttribute does a single lookup in the given class.
 */
using solroFen.Studio.Core.Contract.Issues;
using solroFen.Studio.Core.Contract.Issues.Import;
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Web.Import.Results;
using Resources = solroFen.Studio.Web.Import.Resources;

namespace solroFen.Studio.Web.Import.WorkflowItems;

public class AttributeImporter
{
    /// <summary>
    /// Checks run in a fixed order: blank input, then missing class, then the '&gt;' check, then
    /// segment lookup. So a blank string with a null class returns no warning at all.
    /// </summary>
    public NullableImportResult<ComplexAttribute> ImportComplexAttribute(string complexAttributeString, DomainClass? domainClass)
    {
        if (String.IsNullOrWhiteSpace(complexAttributeString))
        {
            return new NullableImportResult<ComplexAttribute>(null);
        }
        if (domainClass == null)
        {
            var warning = new ImportWarning(String.Format(Resources.Translations.MissingDomainClass, complexAttributeString));
            var issuesWarning = new ImportIssue[] { warning };
            return new NullableImportResult<ComplexAttribute>(null, issuesWarning);
        }
        // Any '>' rejects the whole string before splitting, so no partial chain is resolved.
        if (complexAttributeString.Contains('>'))
        {
            var warning = new ImportWarning(String.Format(Resources.Translations.NoSubclassSyntax, complexAttributeString));
            var issuesWarning = new ImportIssue[] { warning };
            return new NullableImportResult<ComplexAttribute>(null, issuesWarning);
        }
        // Names are matched with ==, which is exact and case-sensitive, and FirstOrDefault takes
        // the first of any duplicate names. An empty segment, as in "a..b", is looked up like any
        // other name.
        var attributes = complexAttributeString.Split(".");
        var dc = domainClass;
        var domainAttributes = new DomainAttribute[attributes.Length];
        for (var i = 0; i < attributes.Length; i++)
        {
            // A segment that matches no attribute yields a warning naming the segment and the class
            // it was looked up in.
            var a = dc.Attributes.FirstOrDefault(a => a.Name == attributes[i]);
            if (a == null)
            {
                var warning = new ImportWarning(String.Format(Resources.Translations.DomainAttributeNotFound, attributes[i], dc.Name));
                var issuesWarning = new ImportIssue[] { warning };
                return new NullableImportResult<ComplexAttribute>(null, issuesWarning);
            }
            domainAttributes[i] = a;
            // For "Customer.Name" on class Order, "Customer" is found in Order; if its
            // ReferenceClass is Customer, "Name" is then looked up in Customer. Without a
            // ReferenceClass, the next segment is looked up in the same class again.
            if (a.ReferenceClass != null)
            {
                dc = a.ReferenceClass;
            }
        }

        var complexAttribute = new ComplexAttribute
        {
            Attributes = domainAttributes
        };
        return new NullableImportResult<ComplexAttribute>(complexAttribute);
    }

    /// <summary>
    /// Uses the same lookup as one segment of ImportComplexAttribute, but never follows
    /// ReferenceClass.
    /// </summary>
    public NullableImportResult<DomainAttribute> ImportSimpleAttribute(string simpleAttributeString, DomainClass? domainClass)
    {
        if (String.IsNullOrWhiteSpace(simpleAttributeString))
        {
            return new NullableImportResult<DomainAttribute>(null);
        }
        if (domainClass == null)
        {
            var warning = new ImportWarning(String.Format(Resources.Translations.MissingDomainClass, simpleAttributeString));
            var issuesWarning = new ImportIssue[] { warning };
            return new NullableImportResult<DomainAttribute>(null, issuesWarning);
        }

        var attribute = domainClass.Attributes.FirstOrDefault(a => a.Name == simpleAttributeString);
        if (attribute == null)
        {
            var warning = new ImportWarning(String.Format(Resources.Translations.DomainAttributeNotFound, simpleAttributeString, domainClass.Name));
            var issuesWarning = new ImportIssue[] { warning };
            return new NullableImportResult<DomainAttribute>(null, issuesWarning);
        }

        return new NullableImportResult<DomainAttribute>(attribute);
    }
}
