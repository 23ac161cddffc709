using System.Collections.Generic;
using System.Linq;
using solroFen.Studio.Core.Contract.Controls;
using solroFen.Studio.Core.Contract.Selection;
using solroFen.Studio.Core.Menus;
using solroFen.Studio.Web.Contract.Managers;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.WorkflowEditor.Properties;
using solroFen.Studio.Web.WorkflowEditor.Strategies;
using solroFen.Studio.Web.WorkflowEditor.WorkflowItems.Button;

namespace solroFen.Studio.Web.WorkflowEditor.WorkflowItems.Base
{
    /// <summary>
    /// Base for databound views that carry toolbar buttons. Every create, move and delete goes
    /// through the button manager, and the strategy's Buttons reflect the result.
    /// </summary>
    public abstract class BarViewViewModel : DataboundViewViewModel
    {
        private readonly IButtonManager _manager;

        public BarViewViewModel(WebWorkflowEditorViewModel editor, BarView view, IButtonManager manager)
            : base(editor, view)
        {
            _manager = manager;
            BarView = view;
            // BarView is assigned before this call so it is already set when the view model is
            // handed to the strategy.
            ViewBarStrategy = editor.Factory.CreateViewBarStrategy(this);
        }

        public BarView BarView { get; }
        public ViewBarStrategy ViewBarStrategy { get; }

        /// <summary>
        /// Until ViewBarStrategy is assigned, only the base items are listed; after that the bar's
        /// buttons follow the base items.
        /// </summary>
        public override IEnumerable<WorkflowItemViewModel> Items =>
            ViewBarStrategy == null ? base.Items : base.Items.Concat(ViewBarStrategy.Buttons);

        protected override List<PropertyDefinition> BuildPropertiesOverride()
        {
            var pd = base.BuildPropertiesOverride();
            // Edits the strategy's button list in the property grid. Reordering, adding and
            // removing are all routed to the manager through the three callbacks.
            pd.Add(new ListPropertyDefinition(
                "ViewBarStrategy.Buttons",
                Translations.ViewBarButtons,
                Translations.ViewBarButtonsDescription,
                MoveButton,
                CreateAndSelectButton,
                RemoveButton,
                "ButtonIcon",
                Translations.Header,
                100,
                10,
                false)
            {
                Items = new List<PropertyDefinition>
                {
                    new PropertyDefinition("Heading", Translations.ButtonName, Translations.ButtonNameDescription)
                }
            });
            return pd;
        }

        protected override List<MenuDefinition> BuildContextMenuInternal()
        {
            var menu = base.BuildContextMenuInternal();
            // The button entry is appended after the base view's own context menu entries.
            menu.AddRange(new[] {
                    new MenuDefinition("BarView.CreateButton", Translations.CreateButtonAccessText, null, "Pit.Studio.Web.CreateViewButton", "ButtonIcon", "0_General")
            });
            return menu;
        }

        private void MoveButton(int oldIndex, int newIndex)
        {
            _manager.MoveButton(BarView, oldIndex, newIndex);
        }

        private void CreateAndSelectButton()
        {
            var buttonViewModel = CreateButton();
            if (buttonViewModel != null)
            {
                Editor.Select(buttonViewModel);
            }
        }
        /// <summary>
        /// Returns the view model the strategy holds for the new button, or null if none matches;
        /// in that case the caller selects nothing.
        /// </summary>
        internal ButtonViewModel? CreateButton()
        {
            var button = _manager.CreateButton(BarView);
            return ViewBarStrategy.Buttons.FirstOrDefault(b => b.Button == button);
        }

        /// <summary>
        /// Items that are not button view models are ignored.
        /// </summary>
        private void RemoveButton(object? button)
        {
            if (button is ButtonViewModel buttonViewModel)
            {
                _manager.DeleteButton(buttonViewModel.Button);
            }
        }
    }
}
