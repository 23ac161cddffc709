using solroFen.Studio.Core.Entities.Domain;

namespace solroFen.Studio.Mobile.Entities.Interfaces;

/// <summary>
/// A tab of a tab bar or a page of a wizard; either can show the entities of a child list.
/// </summary>
public interface ITab
{
    ComplexAttribute ChildList { get; }
}
