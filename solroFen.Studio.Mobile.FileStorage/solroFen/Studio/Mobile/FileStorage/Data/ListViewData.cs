/*
 * Holds a legacy list view's settings: binding, mode, ordering, search capability and a template
 * with icon, image type, check box and four labels.
 */
namespace solroFen.Studio.Mobile.FileStorage.Data;

/// <summary>
/// The list as stored before version 2.5 (read by ListViewParser); it has no color accents.
/// </summary>
public class ListViewData : MobileViewData
{
    public string? Binding { get; set; }
    public int Mode { get; set; }
    public string? OrderByRaw { get; set; }
    /// <summary>
    /// Search is created with the record, like the inherited capabilities, so it is not null after
    /// construction.
    /// </summary>
    public CapabilityData Search { get; set; } = new();
    public int Template { get; set; }
    public string? TemplateIcon { get; set; }
    public string? TemplateIconFont { get; set; }
    public int ImageType { get; set; }
    public TemplateCheckBoxData TemplateCheckBox { get; set; } = new();
    public TemplateLabelData TemplateLabel1 { get; set; } = new();
    public TemplateLabelData TemplateLabel2 { get; set; } = new();
    public TemplateLabelData TemplateLabel3 { get; set; } = new();
    public TemplateLabelData TemplateLabel4 { get; set; } = new();
}
