/*
 * Declares a wizard's life cycle, its domain class binding and whether its progress is hidden,
 * together with the editing of its pages.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Entities;

namespace solroFen.Studio.Mobile.Contract.Managers;

public interface IWizardManager
{
    // Creation and deletion
    Wizard CreateWizard(Workflow workflow, Point position);
    void SetClass(Wizard wizard, DomainClass binding);
    void SetHideProgress(Wizard wizard, bool value);
    void DeleteWizard(Wizard wizard);

    // Page
    Page CreatePage(Wizard wizard);
    void RenamePage(Page page, string text);
    /// <summary>
    /// Pages take the same TabMode type as the tabs of a tab bar, and SetChildList mirrors the tab
    /// operation of the same name.
    /// </summary>
    void SetMode(Page page, TabMode tabMode);
    void SetChildList(Page page, ComplexAttribute childList);
    void MovePage(Wizard wizard, int oldIndex, int newIndex);
    void DeletePage(Page page);
}
