/*
 * Maps a SwitchOnAttributeAction to and from SwitchOnAttributeActionData. Besides the common
 * fields, it resolves the bound class and a complex attribute against the workflow's solution. It
 * then rebuilds the list of cases one by one through CaseParser and finally handles custom
 * properties. Saving takes the same steps in the other direction, writing class, attribute and
 * each case into the record.
 */
using solroFen.Studio.Core.FileStorage;
using solroFen.Studio.Core.FileStorage.Parsing;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.FileStorage.Data;
using solroFen.Studio.Core.Entities.Workflow;


namespace solroFen.Studio.Mobile.FileStorage.Parsing
{
    [System.Obsolete("This class is deprecated since version 2.7. It will be removed in Version 2.13.")]
    internal class SwitchOnAttributeActionParser
    {
        private readonly ClassParser _bindingParser = new ClassParser();
        private readonly AttributeParser _attributeParser = new AttributeParser();
        private readonly CaseParser _caseParser = new CaseParser();
        private readonly CustomPropertiesParser _customPropertiesParser = new CustomPropertiesParser();

        public SwitchOnAttributeAction LoadAction(SwitchOnAttributeActionData actionData, Workflow workflow)
        {
            // Class and Attribute are both looked up in workflow.Solution. The attribute lookup is
            // given null as its third argument rather than the loaded class.
            var switchAction = new SwitchOnAttributeAction(workflow)
            {
                Id = actionData.Id,
                Name = actionData.Name,
                Position = actionData.Position,
                Size = actionData.Size,
                Class = _bindingParser.LoadClass(actionData.Class, workflow.Solution),
                Attribute = _attributeParser.LoadComplexAttribute(actionData.Attribute, workflow.Solution, null)
            };

            // Cases are loaded in record order. Each one is given the switch being built, so a
            // case is tied to its parent before it is added to Cases.
            foreach (CaseData caseData in actionData.Cases)
            {
                Case @case = _caseParser.LoadCase(caseData, switchAction);
                
                switchAction.Cases.Add(@case);
            }
            
            _customPropertiesParser.LoadCustomProperties(switchAction, actionData);

            return switchAction;
        }

        public SwitchOnAttributeActionData SaveAction(SwitchOnAttributeAction action)
        {
            var actionData = new SwitchOnAttributeActionData()
            {
                Id = action.Id,
                Name = action.Name,
                Position = action.Position,
                Size = action.Size,
                Class = _bindingParser.SaveClass(action.Class),
                Attribute = _attributeParser.SaveComplexAttribute(action.Attribute)
            };

            // Cases are written in the action's list order, so a save and reload keeps their
            // sequence.
            foreach(Case @case in action.Cases) 
            {
                CaseData caseData = _caseParser.SaveCase(@case);
                actionData.Cases.Add(caseData);
            }

            _customPropertiesParser.SaveCustomProperties(action, actionData);

            return actionData;
        }
    }
}
