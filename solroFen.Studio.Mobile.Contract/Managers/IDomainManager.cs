/*
 * Defines creating mobile extensions for a project's classes and for a class extension's
 * attributes, and removing them; each removal returns a bool.
 */
using solroFen.Studio.Mobile.Entities;

namespace solroFen.Studio.Mobile.Contract.Managers;

public interface IDomainManager
{
    void CreateClassExtensions(MobileProject? project);
    void CreateAttributeExtensions(MobileClass? classExtension);

    bool RemoveAttributeExtension(MobileAttribute? mobileAttribute);
    bool RemoveClassExtension(MobileClass? classExtension);
}
