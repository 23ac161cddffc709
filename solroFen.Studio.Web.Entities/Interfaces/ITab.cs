using System.Collections.ObjectModel;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Domain;

namespace solroFen.Studio.Web.Entities.Interfaces;

/// <summary>
/// A tab of a tab bar or a page of a wizard.
/// </summary>
public interface ITab
{
    string Name { get; }

    TabMode Mode { get; }

    /// <summary>
    /// The list attribute whose entities the tab shows in list mode.
    /// </summary>
    ComplexAttribute ChildList { get; }

    ComplexAttribute TargetReference { get; }

    ObservableCollection<CustomProperty> CustomProperties { get; }
}
