/*
 * Keeps a table of project types keyed by id, each pairing a manager and a presenter resolved from
 * the kernel. It finds the handler for a project path by matching that path's file extension.
 * Registration and removal change the table, and lookups scan it in enumeration order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using solroFen.Studio.Core.Contract.ExtensionPoints;
using solroFen.Studio.Core.Contract.FileSystem;
using solroFen.Studio.Core.Contract.Internal.Services;
using solroFen.Studio.Core.Contract.Presentation;
using solroFen.Studio.Core.Contract.Services;

namespace solroFen.Studio.Core.ProjectManagement
{
    public class ProjectRegistry : IProjectRegistry, IProjectRegistryInternal
    {
        /// <summary>
        /// Keys use the default case-sensitive comparer, so "A" and "a" are separate ids.
        /// </summary>
        private readonly Dictionary<string, ProjectRegistryEntry> _registry = new();
        private readonly IFileSystem _fileSystem;
        private readonly IApplicationKernel _kernel;

        public ProjectRegistry(IApplicationKernel kernel, IFileSystem fileSystem)
        {
            _kernel = kernel;
            _fileSystem = fileSystem;
        }

        public void RegisterProject<TProjectManager, TProjectPresenter>(string id)
            where TProjectManager : class, IProjectManager
            where TProjectPresenter : class, IProjectPresenter
        {
            // A repeated id is ignored: the first registration stays and the kernel is not asked
            // to resolve anything.
            if (_registry.ContainsKey(id))
            {
                return;
            }

            var manager = _kernel.Resolve<TProjectManager>();
            var presenter = _kernel.Resolve<TProjectPresenter>();

            _registry.Add(id, new ProjectRegistryEntry
            {
                Id = id,
                Manager = manager,
                Presenter = presenter
            });
        }

        public void UnregisterProject(string id)
        {
            // Removing an id that is not present leaves the table unchanged.
            _registry.Remove(id);
        }

        public IEnumerable<ProjectRegistryEntry> GetAllProjects()
        {
            // Copies the values into a new collection, so later registrations or removals do not
            // change what the caller holds.
            return [.. _registry.Values];
        }

        public IProjectManager? GetProjectManagerForProject(string projectId)
        {
            var fileExtension = _fileSystem.GetFileExtension(projectId);

            // Returns the first manager whose extension matches case-insensitively, or null when
            // none does; for example, an extension read as PROJ matches a manager reporting proj.
            return _registry.Values.Select(v => v.Manager).FirstOrDefault(m => m.FileExtension.Equals(fileExtension, StringComparison.OrdinalIgnoreCase));
        }

        public IProjectPresenter? GetProjectPresenterForProject(string projectId)
        {
            var fileExtension = _fileSystem.GetFileExtension(projectId);

            // Searched separately from the manager lookup, so when entries share an extension the
            // presenter may come from a different entry than the manager.
            return _registry.Values.Select(v => v.Presenter).FirstOrDefault(p => p.FileExtension.Equals(fileExtension, StringComparison.OrdinalIgnoreCase));
        }
    }
}
