/*
 * Holds the issues and attributes produced by a complex attribute import; both lists start empty.
 */
using solroFen.Studio.Core.Contract.Issues.Import;
using solroFen.Studio.Core.Entities.Domain;

namespace solroFen.Studio.Web.Import;

internal class ImportComplexAttributeResult
{
    public List<ImportIssue> Issues { get; set; } = [];

    public List<DomainAttribute> ImportedAttributes { get; set; } = [];
}
