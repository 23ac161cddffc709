/*
 * List item template: thumbnail flag, checkboxes, icons, label formats and label styles keyed by
 * string, and optional colour accents.
 */
using Newtonsoft.Json.Linq;

namespace solroFen.Studio.Mobile.Json;

public class Template
{
    public string? Id { get; set; }
    public bool UseThumbnail { get; set; }
    public TemplateCheckBox[]? CheckBoxes { get; set; }
    /// <summary>
    /// JRaw holds each icon as a raw JSON fragment, written back out as it was read.
    /// </summary>
    public Dictionary<string, JRaw> Icons { get; set; } = new Dictionary<string, JRaw>();
    public Dictionary<string, string> LabelFormats { get; set; } = new ();
    public Dictionary<string, TemplateLabelStyle> LabelStyles { get; set; } = new Dictionary<string, TemplateLabelStyle>();
    public TemplateColorAccentDefinitionReferences? ColorAccents { get; set; }
}
