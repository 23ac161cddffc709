/*
 * Maps capabilities of a mobile view to and from their data records.
 */
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.FileStorage.Data;

namespace solroFen.Studio.Mobile.FileStorage.Parsing;

internal class CapabilityParser
{
    /// <summary>
    /// A null or empty stored name falls back to defaultName; for example, Name "" with default
    /// "Cam" gives "Cam".
    /// </summary>
    internal Capability LoadCapability(CapabilityData capabilityData, MobileView mobileView, string defaultName)
    {
        return new Capability(mobileView)
        {
            Id = capabilityData.Id,
            Name = string.IsNullOrEmpty(capabilityData.Name) ? defaultName : capabilityData.Name,
            IsEnabled = capabilityData.IsEnabled
        };
    }

    /// <summary>
    /// Writes whatever name the entity holds, so a defaulted name is persisted from then on.
    /// </summary>
    internal CapabilityData SaveCapability(Capability capability)
    {
        return new CapabilityData
        {
            Id = capability.Id,
            Name = capability.Name,
            IsEnabled = capability.IsEnabled
        };
    }
}
