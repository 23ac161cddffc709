/*
 * Stub licence manager reporting no licence, with update and release always returning false.
 */
namespace solroFen.Studio.Core.Licensing;

using solroFen.Studio.Core.Contract.Services;

internal class FakeInvalidLicense : ILicenseManager
{
    public bool HasLicense => false;

    public bool ReleaseLicense()
    {
        return false;
    }

    public bool UpdateLicense()
    {
        return false;
    }
}
