/*
 * Domain item whose only addition is the UserIcon tree icon.
 */
namespace solroFen.Studio.Core.Entities;

public class UserRole : Domain.DomainItem
{
    public override string Icon => "UserIcon";
}
