/*
 * Remote class description listing its base classes and its attributes, always shown with the
 * class icon.
 */
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;

namespace solroFen.Studio.Core.Entities.Classes;

public class RemoteClass : RemoteObject
{
    public List<RemoteClass> BaseClasses { get; } = [];

    public override string Icon => "ClassIcon";

    public ObservableCollection<RemoteAttribute> Attributes { get; set; } = [];
}
