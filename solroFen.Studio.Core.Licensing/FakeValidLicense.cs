/*
 * Stub licence manager reporting a licence, with update and release always returning true.
 */
namespace solroFen.Studio.Core.Licensing;

using solroFen.Studio.Core.Contract.Services;

internal class FakeValidLicense : ILicenseManager
{
    public bool HasLicense => true;
    public bool UpdateLicense()
    {
        return true;
    }

    public bool ReleaseLicense()
    {
        return true;
    }
}
