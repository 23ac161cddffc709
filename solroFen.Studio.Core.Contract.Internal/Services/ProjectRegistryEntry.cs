/*
 * Registry record tying a project identifier to its manager and presenter; all three are required,
 * so each must be set when the record is created.
 */
using solroFen.Studio.Core.Contract.Presentation;
using solroFen.Studio.Core.Contract.Services;

namespace solroFen.Studio.Core.Contract.Internal.Services
{
    public class ProjectRegistryEntry
    {
        public required string Id { get; set; }
        public required IProjectManager Manager { get; set; }
        public required IProjectPresenter Presenter { get; set; }
    }
}
