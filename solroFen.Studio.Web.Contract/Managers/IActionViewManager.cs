/*
 * Manages action views in a workflow: one is created at a position, then given an action mode, an
 * address and a class formula, and later deleted.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Web.Entities;

namespace solroFen.Studio.Web.Contract.Managers;

public interface IActionViewManager
{
    /// <summary>
    /// Returns the new view so the caller can pass it straight to the setters below.
    /// </summary>
    ActionView CreateAction(Workflow workflow, Point position);

    void SetActionMode(ActionView action,ActionMode actionMode);

    void SetAddress(ActionView action, string value);

    void SetClassFormula(ActionView action, string value);

    void DeleteAction(ActionView actionView);
}
