/*
 * Obsolete stored form, still read by WorkflowItemParser alongside FormData. Title and buttons
 * start null, while sections start as an empty list.
 */
namespace solroFen.Studio.Web.FileStorage.DataClasses;

using System.Collections.Generic;

[Obsolete("This class is deprecated since version 2.5. It will be removed in Version 2.11. Use the new class FormData instead.")]
public class DetailViewData : DataboundViewData
{
    public List<TitleElementData> Title { get; set; } = null;

    public List<SectionData> Sections { get; set; } = new List<SectionData>();

    public List<ButtonData> Buttons { get; set; } = null;
}
