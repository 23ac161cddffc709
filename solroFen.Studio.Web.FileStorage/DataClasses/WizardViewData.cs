/*
 * Older wizard view. It is shaped like WizardData, and each use triggers an obsolete warning that
 * names it.
 */
using Newtonsoft.Json;

namespace solroFen.Studio.Web.FileStorage.DataClasses;

[Obsolete("This class is deprecated since version 2.5. It will be removed in Version 2.11. Use the new class " + nameof(WizardData) + " instead.")]
public class WizardViewData : DataboundViewData
{
    // data
    public List<PageData> Pages { get; set; } = new();
}
