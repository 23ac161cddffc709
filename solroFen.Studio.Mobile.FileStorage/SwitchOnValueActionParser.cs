/*
 * Reads a SwitchOnValueActionData record into a Switch entity. The common fields are copied, each
 * CaseData becomes a Case via CaseParser and is appended in order, and custom properties come
 * last. It only loads. The Obsolete attribute names SwitchParser, which builds the same Switch
 * type.
 */
using solroFen.Studio.Core.FileStorage;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.FileStorage.Data;
using solroFen.Studio.Core.Entities.Workflow;

namespace solroFen.Studio.Mobile.FileStorage.Parsing
{
    [System.Obsolete("This class is deprecated since version 2.7. It will be removed in Version 2.13. Use the new class "+nameof(SwitchParser)+" instead.")]
    internal class SwitchOnValueActionParser
    {
        private readonly CaseParser _caseParser = new CaseParser();
        private readonly CustomPropertiesParser _customPropertiesParser = new CustomPropertiesParser();

        public Switch LoadAction(SwitchOnValueActionData actionData, Workflow workflow)
        {
            var switchAction = new Switch(workflow)
            {
                Id = actionData.Id,
                Name = actionData.Name,
                Position = actionData.Position,
                Size = actionData.Size
            };
           
            foreach (CaseData caseData in actionData.Cases)
            {
                // CaseParser receives the switch under construction, so each case is created with
                // its parent switch already known.
                Case @case = _caseParser.LoadCase(caseData, switchAction);
                
                switchAction.Cases.Add(@case);
            }
            
            _customPropertiesParser.LoadCustomProperties(switchAction, actionData);

            return switchAction;
        }
    }
}
