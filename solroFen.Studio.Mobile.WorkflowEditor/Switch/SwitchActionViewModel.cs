/*
 * Mirrors a switch action's model cases as a collection of case view models and keeps that
 * collection in sync as the model's case list changes. Each case view model is created through the
 * editor and attached to this switch as its parent. Cases are appended after the base items in
 * both Items and OutputItems. After any model change, the cases are updated first and
 * ResetControlOutputs runs afterwards.
 */
using solroFen.Studio.Mobile.Entities;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using solroFen.Studio.Mobile.WorkflowEditor.Base;
using solroFen.Studio.Core.WorkflowEditor;

using System.Collections.Generic;
using System.Linq;

using System;

namespace solroFen.Studio.Mobile.WorkflowEditor.Switch
{
    public abstract class SwitchActionViewModel<T> : MobileRootWorkflowItemViewModel<T>, ISwitchActionViewModel where T : SwitchAction
    {
        public ObservableCollection<CaseViewModel> Cases { get; } = new ObservableCollection<CaseViewModel>();
        
        public SwitchActionViewModel(MobileWorkflowEditorViewModel editor, T model)
            : base(editor, model)
        {
            // Subscribes before the initial fill, so any model change from this point on is
            // mirrored.
            CollectionChangedEventManager.AddHandler(model.Cases, Model_CasesChanged);

            ResetCases();
            ResetPorts();
        }

        public override IEnumerable<IWorkflowItemViewModel> Items => base.Items.Concat(Cases);

        public override IEnumerable<IMobileWorkflowItemViewModel> OutputItems => base.OutputItems.Concat(Cases);

        
        private void Model_CasesChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                case NotifyCollectionChangedAction.Remove:
                case NotifyCollectionChangedAction.Replace:
                    // Old items are removed before new ones are inserted, so a Replace at index 2
                    // takes out the old case and puts its replacement back at index 2.
                    e.OldItems?.OfType<Case>().ToList().ForEach(s =>
                    {
                        RemoveCase(s);
                    });
                    e.NewItems?.OfType<Case>().ToList().ForEach(s =>
                    {
                        AddCase(s, e.NewStartingIndex);
                    });
                    break;
                case NotifyCollectionChangedAction.Move:
                    // Model indices are reused directly, which holds only while Cases matches the
                    // model's order one to one.
                    Cases.Move(e.OldStartingIndex, e.NewStartingIndex);
                    break;
                case NotifyCollectionChangedAction.Reset:
                    ResetCases();
                    break;

            }

            ResetControlOutputs();
        }

        private void ResetCases()
        {
            this.Cases.Clear();
            foreach (var _case in Model.Cases)
            {
                AddCase(_case);
            }
        }
        private void AddCase(Case switchCase, int? index = null)
        {
            CaseViewModel output = Editor.CreateViewModel<CaseViewModel>(switchCase, this);
            // With no index given, the case is appended at the end.
            this.Cases.Insert(index ?? Cases.Count, output);
        }

        private void RemoveCase(Case switchCase)
        {
            var output = Cases.FirstOrDefault(c => c.Model == switchCase);
            // If no case view model wraps this model case, nothing is removed.
            if (output != null)
            {
                this.Cases.Remove(output);
            }
        }
    }
}
