/*
 * Declares the editing operations for wizards placed in a workflow: creating one at a point,
 * binding it to a domain class, and adding, configuring, reordering and deleting its pages.
 */
using solroFen.Studio.Web.Entities;

namespace solroFen.Studio.Web.Contract.Managers
{
    public interface IWizardManager
    {
        public Wizard CreateWizard(Core.Entities.Workflow.Workflow workflow, Core.Contract.Point position);

        public void SetClass(Wizard wizard, Core.Entities.Domain.DomainClass binding);

        public void DeleteWizard(Wizard wizard);

        /// <summary>
        /// Only creation and reordering take the wizard; the other page operations receive just the
        /// page.
        /// </summary>
        public Page CreatePage(Wizard wizard);

        public void Rename(Page page, string text);

        public void SetIcon(Page page, Core.Entities.FontAwesomeIcon icon);

        public void SetMode(Page page, TabMode tabMode);

        public void SetChildList(Page page, Core.Entities.Domain.ComplexAttribute childList);

        public void SetTargetReference(Page page, Core.Entities.Domain.ComplexAttribute targetReference);

        /// <summary>
        /// Pages are addressed by index here rather than by reference.
        /// </summary>
        public void MovePage(Wizard wizard, int oldIndex, int newIndex);

        public void DeletePage(Page page);

    }
}
