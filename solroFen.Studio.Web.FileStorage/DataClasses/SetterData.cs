/*
 * Describes one value assignment. None of its three strings has an initializer, so each stays null
 * until assigned.
 */
using solroFen.Studio.Core.FileStorage.DataClasses;

namespace solroFen.Studio.Web.FileStorage.DataClasses;

public class SetterData : WorkflowItemData
{
    // data
    public string Attribute { get; set; }

    public string ReferenceAttribute { get; set; }

    public string Value { get; set; }
}
