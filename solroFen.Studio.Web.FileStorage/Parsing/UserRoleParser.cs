/*
 * Copies a user role's Id and Name between UserRoleData and UserRole in both directions, with no
 * lookups or validation.
 */
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Web.FileStorage.DataClasses;

namespace solroFen.Studio.Web.FileStorage.Parsing;

internal class UserRoleParser
{
    internal UserRole LoadUserRole(UserRoleData userRoleData)
    {
        return new UserRole { Id = userRoleData.Id, Name = userRoleData.Name };
    }

    internal UserRoleData SaveUserRole(UserRole userRole)
    {
        return new UserRoleData { Id = userRole.Id, Name = userRole.Name };
    }
}
