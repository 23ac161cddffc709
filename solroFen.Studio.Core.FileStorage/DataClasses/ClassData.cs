/*
 * Plain record for one class: a name and its attribute records, both starting empty rather than
 * null.
 */
namespace solroFen.Studio.Core.FileStorage.DataClasses;

public class ClassData : EntityData
{
    public ClassData()
    {
        // Assigns a fresh GUID string as Id, so each new instance starts with a distinct id.
        Id = Guid.NewGuid().ToString();
    }


    public string Name { get; set; } = string.Empty;
    public List<AttributeData> Attributes { get; set; } = new();
}
