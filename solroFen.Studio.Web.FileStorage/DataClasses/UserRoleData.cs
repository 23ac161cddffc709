/*
 * Names a user role. Menu items refer to roles through this type.
 */
using solroFen.Studio.Core.FileStorage.DataClasses;

namespace solroFen.Studio.Web.FileStorage.DataClasses;

public class UserRoleData : EntityData
{
    // data
    public string Name { get; set; } = string.Empty;
}
