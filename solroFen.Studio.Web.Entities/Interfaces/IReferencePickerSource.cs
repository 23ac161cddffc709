using System.Collections.ObjectModel;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Domain;

namespace solroFen.Studio.Web.Entities.Interfaces;

/// <summary>
/// An item (field or column) whose attribute refers to another class, so that the web client
/// offers a reference picker for it.
/// </summary>
public interface IReferencePickerSource
{
    string Name { get; }

    ComplexAttribute Attribute { get; }

    ComplexAttribute ColorAttribute { get; }

    ObservableCollection<CustomProperty> CustomProperties { get; }
}
