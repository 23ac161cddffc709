/*
 * Maps a Switch entity to and from SwitchData. Loading copies the common fields, converts each
 * stored case through CaseParser with the new switch as its parent, appends it, and then applies
 * custom properties. Saving copies the same fields, converts each Case back to CaseData and then
 * saves custom properties.
 */
using solroFen.Studio.Core.FileStorage;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.FileStorage.Data;
using solroFen.Studio.Core.Entities.Workflow;


namespace solroFen.Studio.Mobile.FileStorage.Parsing
{
    internal class SwitchParser
    {
        private readonly CaseParser _caseParser = new CaseParser();
        private readonly CustomPropertiesParser _customPropertiesParser = new CustomPropertiesParser();

        public Switch LoadAction(SwitchData actionData, Workflow workflow)
        {
            var switchAction = new Switch(workflow)
            {
                Id = actionData.Id,
                Name = actionData.Name,
                Position = actionData.Position,
                Size = actionData.Size
            };
           
            // Cases are appended in the stored order, so their sequence in the file becomes their
            // sequence in Switch.Cases.
            foreach (CaseData caseData in actionData.Cases)
            {
                Case @case = _caseParser.LoadCase(caseData, switchAction);
                
                switchAction.Cases.Add(@case);
            }
            
            _customPropertiesParser.LoadCustomProperties(switchAction, actionData);

            return switchAction;
        }

        public SwitchData SaveAction(Switch action)
        {
            var actionData = new SwitchData()
            {
                Id = action.Id,
                Name = action.Name,
                Position = action.Position,
                Size = action.Size
            };

            // Saving goes through action.Cases in order, so a load after a save restores the cases
            // in the same order.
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
