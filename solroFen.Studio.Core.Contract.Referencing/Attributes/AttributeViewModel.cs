/*
 * Wraps a DomainAttribute as a node of the attribute tree. It decides whether the node may be
 * selected under the allowed AttributeType flags, whether it can expand into its referenced class,
 * and whether it matches the part of a dotted filter that belongs to its depth in the tree.
 */
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.Entities.External;

namespace solroFen.Studio.Core.Contract.Referencing.Attributes;

public class AttributeViewModel : HierarchyObject<AttributeViewModel>
{
    private readonly AttributeType _allowedAttributeType;
    private readonly bool _isComplex;

    public AttributeViewModel(DomainAttribute attribute, AttributeType allowedAttributeType, bool isComplex)
    {
        Attribute = attribute;
        Name = attribute.Name;
        _allowedAttributeType = allowedAttributeType;
        _isComplex = isComplex;
    }

    public DomainAttribute Attribute { get; }

    public virtual string Icon => Attribute.Icon;

    public override bool IsValid => ComputeIsSelectable();

    /// <summary>
    /// Expansion needs complex mode and a referenced class, and a reference list never expands.
    /// With no external attribute the list check passes, so ReferenceClass alone decides.
    /// </summary>
    public override bool IsExpandable => _isComplex &&
                                         Attribute.ReferenceClass != null &&
                                         Attribute.ExternalAttribute?.AttributeType !=
                                         ExternalAttributeType.ReferenceList;

    /// <summary>
    /// For example, Name Owner with print name Person shows as Owner (Person).
    /// </summary>
    public virtual string DisplayName => Name + " (" + Attribute.ExternalAttributePrintName + ")";

    /// <summary>
    /// The first matching check wins, and an attribute with no external attribute is always
    /// selectable. Other admits every type except Reference and ReferenceList, so with Other set,
    /// Bool, File and DisplayColor pass without their own flags. With only Reference and Boolean
    /// allowed, a ReferenceList attribute gives false.
    /// </summary>
    private bool ComputeIsSelectable()
    {
        if (Attribute.ExternalAttribute == null) return true;
        if (_allowedAttributeType.HasFlag(AttributeType.Reference) &&
            Attribute.ExternalAttributeType == ExternalAttributeType.Reference) return true;
        if (_allowedAttributeType.HasFlag(AttributeType.List) &&
            Attribute.ExternalAttributeType == ExternalAttributeType.ReferenceList) return true;
        if (_allowedAttributeType.HasFlag(AttributeType.Boolean) &&
            Attribute.ExternalAttributeType == ExternalAttributeType.Bool) return true;
        if (_allowedAttributeType.HasFlag(AttributeType.File) &&
            Attribute.ExternalAttributeType == ExternalAttributeType.File) return true;
        if (_allowedAttributeType.HasFlag(AttributeType.DisplayColor) &&
            Attribute.ExternalAttributeType == ExternalAttributeType.DisplayColor) return true;
        if (_allowedAttributeType.HasFlag(AttributeType.Other) &&
            Attribute.ExternalAttributeType != ExternalAttributeType.Reference &&
            Attribute.ExternalAttributeType != ExternalAttributeType.ReferenceList) return true;

        return false;
    }

    /// <summary>
    /// Each dot-separated part of the filter applies to one tree level. For filter Customer.addr, a
    /// top-level item must equal Customer ignoring case because later parts remain, while a
    /// level-one item need only contain addr. Deeper items get an empty part, which every name
    /// contains.
    /// </summary>
    public override bool MatchesFilter(string filter)
    {
        var level = GetLevel();
        var filterForCurrentLevel = GetFilterForCurrentLevel(filter, level);
        var strings = filter.Split(".");
        var hasMoreFilters = strings.Length - 1 > level;
        return hasMoreFilters
            ? Name.Equals(filterForCurrentLevel, StringComparison.OrdinalIgnoreCase)
            : Name.Contains(filterForCurrentLevel, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Counts AttributeViewModel ancestors. The walk stops at the first parent of another type, so
    /// a top-level item is level 0.
    /// </summary>
    private int GetLevel()
    {
        var i = 0;
        var parent = Parent as AttributeViewModel;
        while (parent != null)
        {
            i++;
            parent = parent.Parent as AttributeViewModel;
        }

        return i;
    }

    private string GetFilterForCurrentLevel(string filter, int level)
    {
        var strings = filter.Split('.');
        return strings.Length > level ? strings[level] : string.Empty;
    }
}
