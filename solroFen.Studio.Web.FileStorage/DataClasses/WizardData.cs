/*
 * Databound view holding an ordered list of pages, which starts empty.
 */
namespace solroFen.Studio.Web.FileStorage.DataClasses;

public class WizardData : DataboundViewData
{
    // data
    public List<PageData> Pages { get; set; } = new();
}
