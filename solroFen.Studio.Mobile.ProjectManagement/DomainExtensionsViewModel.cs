/*
 * Shows a mobile project's class extensions as a read-only node in the solution tree. Each child
 * is a view model resolved from the kernel for one MobileClass. The constructor fills the children
 * once and then keeps them in step with Project.ClassExtensions through its change notifications:
 * removed classes lose their view model, added classes get a new one, and a reset rebuilds the
 * whole list. The node also adds an add-class entry to its context menu.
 */
using solroFen.Studio.Core.Contract.Context;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Menus;
using solroFen.Studio.Core.SolutionExplorer;
using solroFen.Studio.Mobile.ProjectManagement.Properties;
using solroFen.Studio.Mobile.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.Specialized;

namespace solroFen.Studio.Mobile.ProjectManagement
{
    public class DomainExtensionsViewModel : SolutionItemViewModel
    {
        private readonly IApplicationKernel _kernel;

        public DomainExtensionsViewModel(MobileProject project, IApplicationKernel kernel) : base(project)
        {
            _kernel = kernel;

            // Project must be assigned before BuildClassExtensions, which reads
            // Project.ClassExtensions.
            Project = project;

            Icon = "ExtensionIcon";

            BuildClassExtensions();

            // Subscribing after the initial build means the handler only sees later changes, and
            // the weak event manager keeps the collection from holding this view model alive.
            CollectionChangedEventManager.AddHandler(Project.ClassExtensions, Model_ClassExtensionsChanged);
        }

        public override string Id
        {
            // Suffixing the inherited Id makes this node's identifier differ from its base, for
            // example "P" becomes "P.DomainExtensions".
            get => base.Id + ".DomainExtensions";
        }

        public MobileProject Project { get; }

        public override string TypeName => Translations.DomainExtensions;

        public override bool CanBeInspected => false;

        public override bool IsReadonly => true;

        public override bool CanBeDeleted => false;

        protected override List<MenuDefinition> BuildContextMenuInternal()
        {
            var items = base.BuildContextMenuInternal();

            // The added entry's predicate is true only when ctx.SolutionExplorer.Count is exactly
            // 1.
            items.AddRange(new[]
            {
                new MenuDefinition("DomainExtensions.AddClass", Translations.AddClassAccessText, null, "Pit.Studio.Mobile.CreateClassExtension", "ClassExtensionIcon", "0_Add", 0, ctx => ctx.SolutionExplorer.Count == 1, null),
            });

            return items;
        }

        private void BuildClassExtensions()
        {
            // Clearing first lets a Reset rebuild without duplicating children.
            Items.Clear();

            foreach (var classExtension in Project.ClassExtensions)
            {
                BuildClassExtension(classExtension);
            }
        }

        private void BuildClassExtension(MobileClass classExtension, int? index = 0)
        {
            var classExtensionViewModel = _kernel.Resolve<MobileClassViewModel>(classExtension);

            // With the default index of 0, each view model goes first, so a full build of [A, B]
            // yields [B, A].
            Items.Insert(index ?? Items.Count, classExtensionViewModel);
        }

        private void Model_ClassExtensionsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // OldItems and NewItems can be null, so each loop falls back to an empty array.
            foreach (MobileClass mobileClass in e.OldItems?.OfType<MobileClass>() ?? Array.Empty<MobileClass>())
            {
                // Matching is by reference on SolutionItem, and a class with no view model is
                // skipped.
                var model = Items.FirstOrDefault(i => i.SolutionItem == mobileClass);

                if (model != null)
                {
                    Items.Remove(model);
                }
            }

            foreach (MobileClass mobileClass in e.NewItems?.OfType<MobileClass>() ?? Array.Empty<MobileClass>())
            {
                BuildClassExtension(mobileClass);
            }

            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                // Reset arguments carry no item lists, so the children are rebuilt from the
                // project.
                BuildClassExtensions();
            }
        }

        protected override void SetName()
        {
            Name = Translations.DomainExtensions;
        }
    }

}
