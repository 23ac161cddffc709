/*
 * One stored default value: attribute, reference attribute and value strings, all empty by
 * default.
 */
namespace solroFen.Studio.Web.FileStorage.DataClasses;

public class DefaultValueData
{
    public string Attribute { get; set; } = string.Empty;
    
    public string ReferenceAttribute { get; set; } = string.Empty;

    public string Value { get; set; } = string.Empty;
}
