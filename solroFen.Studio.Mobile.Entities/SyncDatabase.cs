using solroFen.Studio.Core.Entities.Workflow;

namespace solroFen.Studio.Mobile.Entities;

/// <summary>
/// Represents an variant of the SQL command, tailored towards mobile app usage.
/// </summary>
public class SyncDatabase : MobileAction
{
    /// <summary>
    /// Adds no ports, so Inputs and Outputs stay as MobileAction leaves them.
    /// </summary>
    public SyncDatabase(Core.Entities.Workflow.Workflow workflow) : base(workflow)
    {
    }

    public override string Icon => "SyncDatabaseIcon";
}
