/*
 * Reports every switch-on-attribute action as error MWF0023 and offers a Fix delegate that
 * rebuilds it as an attribute access item followed by a general switch. The delegate places the
 * two new items on either side of the old one, copies the cases and moves control and data edges
 * through the injected managers. It then removes the old action, all inside one undo group.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Contract;
using solroFen.Studio.Mobile.Contract.Managers;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.Validation.Properties;

namespace solroFen.Studio.Mobile.Validation.Workflow
{
    [Obsolete("This class is deprecated since version 2.7. It will be removed in Version 2.13.")]
    internal class AttributeSwitchObsoleteAnalyzer : Analyzer<SwitchOnAttributeAction>
    {
        private readonly IAccessAttributeManager _accessAttributeManager;
        private readonly ISwitchManager _switchManager;
        private readonly IControlEdgeManager _controlEdgeManager;
        private readonly IDataEdgeManager _dataEdgeManager;
        private readonly IMobileWorkflowItemRemover _remover;

        public AttributeSwitchObsoleteAnalyzer(IAccessAttributeManager accessAttributeManager, ISwitchManager switchManager,
            IControlEdgeManager controlEdgeManager, IDataEdgeManager dataEdgeManager, IMobileWorkflowItemRemover remover)
        {
            _accessAttributeManager = accessAttributeManager;
            _switchManager = switchManager;
            _controlEdgeManager = controlEdgeManager;
            _dataEdgeManager = dataEdgeManager;
            _remover = remover;
        }

        public override string Id => "MWF0023";
        public override Severity Severity => Severity.Error;

        public override string PropertyName => nameof(SwitchOnAttributeAction.Name);

        protected override async Task<ValidationResult> EvaluateAsync(SwitchOnAttributeAction target, EntityCache context)
        {
            await Task.Yield();
            // No condition is tested, so every SwitchOnAttributeAction that reaches this analyzer
            // is reported.
            return new ValidationResult(Id)
            {
                Message = Translations.AttributeSwitchObsoleteMessage,
                PropertyMessage = Translations.AttributeSwitchObsoletePropertyMessage
            };
        }

        public override Action<SwitchOnAttributeAction> Fix => target =>
        {
            // x is the gap between the two new items; with the target at X=200 and width 100, the
            // access item goes to 200-50-25=125 and the switch to 200+50+25=275, both at the
            // target's Y.
            double x = 50;
            var startPosition = new Point
            {
                X = target.Position.X - target.Size.Width / 2 - x / 2,
                Y = target.Position.Y
            };
            var switchPosition = new Point
            {
                X = target.Position.X + target.Size.Width / 2 + x / 2,
                Y = target.Position.Y
            };

            // The group opens before anything is created so that undoing it reverts the whole
            // conversion; FinishGroup at the end closes it with the conversion label.
            target.Workflow.UndoManager.StartGroup();

            var attributeAccess = _accessAttributeManager.CreateAccessAttribute(target.Workflow, startPosition);
            _accessAttributeManager.SetClass(attributeAccess, target.Class);
            _accessAttributeManager.SetAttribute(attributeAccess, target.Attribute);

            var sw = _switchManager.CreateSwitch(target.Workflow, switchPosition);
            // Default cases reuse the default case the new switch already holds, which First
            // requires to exist; every other case gets a new case with the old value.
            foreach (var @case in target.Cases)
            {
                if (@case.IsDefault)
                {
                    var newDefault = sw.Cases.First(c => c.IsDefault);
                    if (@case.OutgoingControlEdge != null)
                    {
                        // Only the start of the existing edge is moved, so the branch keeps
                        // leading to the same item.
                        _controlEdgeManager.SetStartItem(@case.OutgoingControlEdge, newDefault);
                    }
                    continue;
                }
                var newCase = _switchManager.CreateCase(sw);
                _switchManager.SetValue(newCase, @case.Value);
                if (@case.OutgoingControlEdge != null)
                {
                    _controlEdgeManager.SetStartItem(@case.OutgoingControlEdge, newCase);
                }
            }

            // The access item feeds the switch: a control edge joins them, and its "attribute"
            // output is wired to the switch's "value" input.
            _controlEdgeManager.CreateEdge(attributeAccess, sw);
            var attributeAccessOutput = attributeAccess.Outputs.First(o => o.Name == "attribute");
            var switchInput = sw.Inputs.First(i => i.Name == "value");
            _dataEdgeManager.CreateDataEdge(attributeAccessOutput, switchInput);

            // ToList takes a snapshot of the incoming edges before each one is pointed at the
            // access item, so the loop does not run over a collection the re-pointing may change.
            target.IncomingControlEdges.ToList().ForEach(e => _controlEdgeManager.SetEndItem(e, attributeAccess));
            var switchEntityInput = target.Inputs.First(i => i.Name == "entity");
            var attributeAccessEntityInput = attributeAccess.Inputs.First(i => i.Name == "entity");
            switchEntityInput.IncomingDataEdges.ToList().ForEach(e => _dataEdgeManager.SetEndPort(e, attributeAccessEntityInput));

            // Removal comes after every edge has been moved off the target.
            _remover.Remove(target);

            target.Workflow.UndoManager.FinishGroup(Translations.ConvertAttributeSwitch);
        };
    }
}
