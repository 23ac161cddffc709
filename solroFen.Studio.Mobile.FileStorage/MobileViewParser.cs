/*
 * Copies the fields that every mobile view shares between a MobileView entity and its
 * MobileViewData record: id, name, title, position, size, and the scan, list and create
 * capabilities. ListViewParser calls it first and then adds its own fields. Both methods fill an
 * object they are given instead of creating one.
 */
using solroFen.Studio.Core.FileStorage.Parsing;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.FileStorage.Data;

namespace solroFen.Studio.Mobile.FileStorage.Parsing
{
    internal class MobileViewParser
    {
        private readonly CapabilityParser _capabilityParser = new CapabilityParser();
        internal void LoadMobileView(MobileView view, MobileViewData viewData)
        {
            view.Id = viewData.Id;
            // A null name or title in the record becomes an empty string, so a null saved value
            // comes back empty after one load and save.
            view.Name = viewData.Name ?? string.Empty;
            view.Title = viewData.Title ?? string.Empty;
            view.Position = viewData.Position;
            view.Size = viewData.Size;
            // Entity and record use different names for the same capability: Scanning with Scan,
            // EntryPoints with List, ObjectCreation with Create.
            view.Scanning = _capabilityParser.LoadCapability(viewData.Scan, view, "Scan");
            view.EntryPoints = _capabilityParser.LoadCapability(viewData.List, view, "List");
            view.ObjectCreation = _capabilityParser.LoadCapability(viewData.Create, view, "Create");
        }
        internal void SaveMobileView(MobileView view, MobileViewData viewData)
        {
            viewData.Id = view.Id;
            viewData.Name = view.Name;
            viewData.Title = view.Title;
            viewData.Position = view.Position;
            viewData.Size = view.Size;
            viewData.Scan = _capabilityParser.SaveCapability(view.Scanning);
            viewData.List = _capabilityParser.SaveCapability(view.EntryPoints);
            viewData.Create = _capabilityParser.SaveCapability(view.ObjectCreation);
        }
    }
}
