/*
 * Wraps an external attribute as a hierarchy node: its name is taken at construction, and search
 * filters match case-insensitively against that name combined with the attribute's print name.
 */
using System;
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Entities.External;

namespace solroFen.Studio.Core.DomainExplorer.AddAttribute;

public class ExternalAttributeViewModel : HierarchyObject<ExternalAttributeViewModel>
{
    public ExternalAttributeViewModel(ExternalAttribute externalAttribute)
    {
        ExternalAttribute = externalAttribute;
        Name = ExternalAttribute.Name;
    }

    public ExternalAttribute ExternalAttribute { get; }

    public string DisplayName => $"{Name} ({ExternalAttribute.PrintName})";

    /// <summary>
    /// A filter can hit either part, so "abc" matches "Foo (ABCD)".
    /// </summary>
    public override bool MatchesFilter(string filter) =>
        DisplayName.Contains(filter, StringComparison.OrdinalIgnoreCase);
}
