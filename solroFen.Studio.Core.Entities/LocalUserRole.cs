/*
 * Local user role entity, displayed with the user icon.
 */
using solroFen.Studio.Core.Entities.Classes;

namespace solroFen.Studio.Core.Entities;

public class LocalUserRole : LocalObject
{
    public override string Icon => "UserIcon";
}
