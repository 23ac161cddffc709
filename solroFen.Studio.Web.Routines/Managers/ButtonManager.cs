/*
 * Edits the button list of a bar view and records each structural change on the workflow's undo
 * manager. Creation, removal and reordering are done here directly with paired undo units.
 * Property edits and final deletion go through the injected modifier and remover. Create and
 * remove form a cycle: each undo unit calls the opposite private method, which pushes a new unit
 * back, so undo and redo can alternate without limit.
 */
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Contract.Workflow;
using solroFen.Studio.Core.Entities.Undo;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Web.Contract.Managers;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Routines.Properties;

namespace solroFen.Studio.Web.Routines.Managers
{
    internal class ButtonManager : IButtonManager
    {
        private readonly IWorkflowItemModifier _modifier;
        private readonly IWorkflowItemRemover _remover;
        private readonly INamingScopeManager _namingScopeManager;
        private readonly ITypeToNaturalLanguageConverter _typeConverter;
        private readonly IWorkflowLogger _logger;

        public ButtonManager(IWorkflowItemModifier modifier, IWorkflowItemRemover remover, INamingScopeManager namingScopeManager, ITypeToNaturalLanguageConverter typeConverter, IWorkflowLogger logger)
        {
            _modifier = modifier;
            _remover = remover;
            _namingScopeManager = namingScopeManager;
            _typeConverter = typeConverter;
            _logger = logger;
        }

        public Button CreateButton(BarView barView)
        {
            Button button = new(barView);
            barView.Buttons.Add(button);
            button.Name = _namingScopeManager.ApplyNamingScope(button, "Button");

            // The readable type name is computed once and captured by the undo lambda, so later
            // undo and redo steps log the same wording without converting again.
            string typeName = _typeConverter.Convert(barView.GetType());
            barView.Workflow.UndoManager.Add(new UndoUnit(Translations.CreateButton, () => RemoveButton(button, barView, typeName)));
            _logger.Log(barView, $"Created new button '{button}' for {typeName} '{barView}'.");
            return button;
        }

        private void AddButton(Button button, BarView barView, string typeName)
        {
            barView.Buttons.Add(button);
            barView.Workflow.UndoManager.Add(new UndoUnit(Translations.CreateButton, () => RemoveButton(button, barView, typeName)));
            _logger.Log(button, $"Added button '{button}' to {typeName} '{barView}'.");
        }

        /// <summary>
        /// Inverse of AddButton. The closure keeps the Button reference itself, so re-adding
        /// restores the same instance with its name, class and icon. Add places it at the end of
        /// the list, not at its former index.
        /// </summary>
        private void RemoveButton(Button button, BarView barView, string typeName)
        {
            barView.Buttons.Remove(button);
            barView.Workflow.UndoManager.Add(new UndoUnit(Translations.CreateButton, () => AddButton(button, barView, typeName)));
            _logger.Log(button, $"Removed button '{button}' from {typeName} '{barView}'.");
        }

        public void SetButtonName(Button button, string text)
        {
            _modifier.SetValue(button, nameof(button.Name), text);
        }

        public void SetButtonClass(Button button, ButtonClass buttonClass)
        {
            _modifier.SetValue(button, nameof(button.Class), buttonClass);
        }

        public void SetButtonIcon(Button button, FontAwesomeIcon icon)
        {
            _modifier.SetValue(button, nameof(button.ButtonIcon), icon);
        }

        /// <summary>
        /// Equal or out-of-range indices return silently, with no undo entry and no log line. The
        /// undo unit calls this method with the indices swapped. Moving index 0 to 2 in [A,B,C]
        /// gives [B,C,A]. The undo Move(2,0) restores [A,B,C] and registers its own reverse move in
        /// turn.
        /// </summary>
        public void MoveButton(BarView barView, int oldIndex, int newIndex)
        {
            if (oldIndex == newIndex)
                return;
            if (oldIndex < 0 || oldIndex >= barView.Buttons.Count)
                return;
            if (newIndex < 0 || newIndex >= barView.Buttons.Count)
                return;

            string typeName = _typeConverter.Convert(barView.GetType());
            Button button = barView.Buttons[oldIndex];
            barView.Buttons.Move(oldIndex, newIndex);
            barView.Workflow.UndoManager.Add(new UndoUnit(Translations.MoveButton, () => MoveButton(barView, newIndex, oldIndex)));
            _logger.Log(barView, $"Moved button '{button}' in {typeName} '{barView}' from position {oldIndex} to position {newIndex}.");
        }

        public void DeleteButton(Button button)
        {
            _remover.Remove(button);
        }
    }
}
