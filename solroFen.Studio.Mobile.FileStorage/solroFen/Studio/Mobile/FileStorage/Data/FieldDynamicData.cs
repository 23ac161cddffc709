using solroFen.Studio.Core.FileStorage.DataClasses;

namespace solroFen.Studio.Mobile.FileStorage.Data;

/// <summary>
/// A dynamic field step stores only the shared item fields.
/// </summary>
public class FieldDynamicData : WorkflowItemData
{
}
