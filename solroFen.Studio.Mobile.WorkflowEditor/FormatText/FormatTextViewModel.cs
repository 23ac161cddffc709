/*
 * Wraps a FormatText action and keeps two collections in step with its model. Strings holds one
 * FormatStringViewModel per model string, in model order. PreviewStrings holds an opening quote,
 * one preview part per string and a closing quote. Edits from the property list and the context
 * menu go through the manager. The resulting changes to Model.Strings arrive as collection events,
 * which update Strings and then rebuild the preview. The strings are also exposed through Items.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using solroFen.Studio.Core.Contract.Selection;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Core.Menus;
using solroFen.Studio.Core.WorkflowEditor;
using solroFen.Studio.Mobile.Contract.Managers;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.WorkflowEditor.Base;
using solroFen.Studio.Mobile.WorkflowEditor.Properties;

namespace solroFen.Studio.Mobile.WorkflowEditor.FormatText
{
    public class FormatTextViewModel : MobileRootWorkflowItemViewModel<Entities.FormatText>
    {
        private readonly IFormatTextManager _manager;

        public ObservableCollection<FormatStringViewModel> Strings { get; } = new ObservableCollection<FormatStringViewModel>();

        public ObservableCollection<PreviewString> PreviewStrings { get; } = new ObservableCollection<PreviewString>();

        public FormatTextViewModel(MobileWorkflowEditorViewModel editor, Entities.FormatText model, IFormatTextManager manager) : base(editor, model)
        {
            _manager = manager;
            // The weak handler keeps Strings following the model collection without the model
            // holding this view model alive; ResetStrings then loads the strings already present.
            CollectionChangedEventManager.AddHandler(model.Strings, Model_StringsChanged);
            ResetStrings();

            ResetPorts();

            // Built last because it reads the Strings just loaded.
            BuildPreview();
        }

        public override string TypeName => Translations.FormatText;

        public override IEnumerable<IWorkflowItemViewModel> Items => base.Items.Concat(Strings);

        public override IEnumerable<IMobileWorkflowItemViewModel> OutputItems => base.OutputItems.Concat([this]);

        /// <summary>
        /// Rebuilds every part on each call. For example, a static "Hi" followed by a string with
        /// no inline value whose first input is Name gives the parts ", Hi, {Name}, ". A non-static
        /// string with no inputs gives "{}".
        /// </summary>
        internal void BuildPreview()
        {
            PreviewStrings.Clear();
            PreviewStrings.Add(new PreviewString(null, "\""));
            foreach (var formatString in Strings)
                PreviewStrings.Add(new PreviewString(formatString, formatString.Model.Inputs.FirstOrDefault()?.Name));
            PreviewStrings.Add(new PreviewString(null, "\""));
        }

        protected override List<MenuDefinition> BuildContextMenuInternal()
        {
            var menus = base.BuildContextMenuInternal();

            menus.AddRange(new[]
            {
                new MenuDefinition("WorkflowEditor.AddNewFormatString", Translations.AddStringAccessText, commandId: "Pit.Studio.Mobile.CreateFormatString", icon: "LabelIcon", group: "0_General")
            });

            return menus;
        }

        protected override List<PropertyDefinition> BuildPropertiesOverride()
        {
            var properties = base.BuildPropertiesOverride();

            properties.AddRange(new[]
            {
                new ListPropertyDefinition(nameof(Strings), Translations.Strings, Translations.StringsDescription, MoveString, CreateStringInternal, RemoveString, "LabelIcon")
            });

            return properties;
        }

        /// <summary>
        /// Discards the returned view model so the method can be handed to the list property as its
        /// create callback.
        /// </summary>
        private void CreateStringInternal()
        {
            CreateString();
        }

        /// <summary>
        /// The manager creates the model string, and Model_StringsChanged adds its view model. The
        /// lookup returns that view model, or null if none was added by then.
        /// </summary>
        internal FormatStringViewModel CreateString()
        {
            var formatString = _manager.CreateString(Model);
            return Strings.FirstOrDefault(s => s.Model == formatString);
        }

        private void MoveString(int oldIndex, int newIndex)
        {
            // Only the model is moved; the resulting Move event then moves the view model at the
            // same indices.
            _manager.MoveString(Model, oldIndex, newIndex);
        }

        private void RemoveString(object formatString)
        {
            // Anything other than a FormatStringViewModel is ignored.
            if (formatString is FormatStringViewModel viewModel)
                _manager.DeleteString(viewModel.Model);
        }

        private void Model_StringsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                // Old items are handled before new ones, so a Replace swaps the view model. A
                // Remove event has no new items, so nothing is inserted for it.
                case NotifyCollectionChangedAction.Add or NotifyCollectionChangedAction.Remove or NotifyCollectionChangedAction.Replace:
                    e.OldItems?.OfType<FormatString>().ToList().ForEach(s => RemoveString(s));
                    e.NewItems?.OfType<FormatString>().ToList().ForEach(s => AddString(s, e.NewStartingIndex));
                    break;
                case NotifyCollectionChangedAction.Move:
                    // The indices match because Strings mirrors the model's order.
                    Strings.Move(e.OldStartingIndex, e.NewStartingIndex);
                    break;
                case NotifyCollectionChangedAction.Reset:
                    ResetStrings();
                    break;
            }

            // The preview is rebuilt after every kind of change, moves included, because part
            // order and content come from Strings.
            BuildPreview();
        }

        private void AddString(FormatString formatString, int? index = null)
        {
            // Passes this view model along with the model string when the editor creates the child
            // view model.
            var vm = Editor.CreateViewModel<FormatStringViewModel>(formatString, this);
            // A null index appends; ResetStrings relies on this to add strings in model order.
            Strings.Insert(index ?? Strings.Count, vm);
        }

        private void RemoveString(FormatString formatString)
        {
            // Matches by model reference; a string with no view model is skipped.
            var vm = Strings.FirstOrDefault(s => s.Model == formatString);

            if (vm != null)
                Strings.Remove(vm);
        }

        private void ResetStrings()
        {
            Strings.Clear();

            foreach (var formatString in Model.Strings)
                AddString(formatString);
        }
    }
}
