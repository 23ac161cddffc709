/*
 * Stored form: title elements and buttons start null, while sections start as an empty list.
 */
namespace solroFen.Studio.Web.FileStorage.DataClasses;

public class FormData : DataboundViewData
{
    public List<TitleElementData> Title { get; set; } = null;
    
    public List<SectionData> Sections { get; set; } = new();

    public List<ButtonData> Buttons { get; set; } = null;
}
