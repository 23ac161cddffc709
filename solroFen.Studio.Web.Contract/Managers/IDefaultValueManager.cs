/*
 * Adds and removes default values on any IRouteOwner; removal needs the owner passed alongside the
 * value.
 */
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Entities.Interfaces;

namespace solroFen.Studio.Web.Contract.Managers;

public interface IDefaultValueManager
{
    DefaultValue Create(IRouteOwner parent);

    void Remove(DefaultValue defaultValue, IRouteOwner parent);
}
