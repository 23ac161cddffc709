/*
 * Plain record for one attribute: a name that starts empty, plus two optional reference strings,
 * with an id and custom properties inherited from EntityData.
 */
using solroFen.Studio.Core.Contract.Services;

namespace solroFen.Studio.Core.FileStorage.DataClasses;

public class AttributeData : EntityData
{
    public string Name { get; set; } = string.Empty;
    public string? ReferenceClass { get; set; }
    public string? BackReference { get; set; }
}
