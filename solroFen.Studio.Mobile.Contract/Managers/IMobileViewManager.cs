/*
 * Declares setters for a mobile view's title and for switching a single capability on or off.
 */
using solroFen.Studio.Mobile.Entities;

namespace solroFen.Studio.Mobile.Contract.Managers;

public interface IMobileViewManager
{
    void SetTitle(MobileView mobileView, string value);
    void SetCapabilityEnabled(Capability capability, bool enabled);
}
