/*
 * One attribute of a contract class: data type, referenced class, sync and change flags, default
 * value, size limits and a change handler name.
 */
using System.ComponentModel;
using Newtonsoft.Json;

namespace solroFen.Studio.Mobile.Json;

public class ContractAttribute : ExtensibleEntity
{
    /// <summary>
    /// Excluded from JSON, so after reading it stays empty until code sets it.
    /// </summary>
    [JsonIgnore]
    public string Name { get; set; } = string.Empty;
    public string? PitAttributeName { get; set; }
    public string? ReferenceClassName { get; set; }
    public string? ListReferenceAttribute { get; set; }
    /// <summary>
    /// Matches the initializer; Newtonsoft uses this only when DefaultValueHandling asks for it.
    /// </summary>
    [DefaultValue("string")]
    public string DataType { get; set; } = "string";
    public bool Changeable { get; set; } = true;
    public bool PreventFromSync { get; set; } = false;
    public bool PreventForGetAttributeValue { get; set; }
    public object? DefaultValue { get; set; }
    public bool Temporary { get; set; }
    public bool Nullable { get; set; }
    /// <summary>
    /// Null for types that have no length or precision.
    /// </summary>
    public int? Length { get; set; }
    public int? Precision { get; set; }
    public string? DataSemantic { get; set; }
    [JsonProperty("onchanged")]
    public string OnChanged { get; set; } = null;
}
