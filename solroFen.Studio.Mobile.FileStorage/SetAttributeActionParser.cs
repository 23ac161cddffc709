/*
 * Reads a SetAttributeActionData record into an EditEntity action. The entity class is resolved
 * against the workflow's solution first. Each SetterData is then turned into a Setter by
 * SetterParser and appended, and custom properties are applied last. There is no save direction,
 * and the Obsolete attribute names EditEntityParser instead.
 */
using System.Collections.Generic;
using solroFen.Studio.Core.FileStorage;
using solroFen.Studio.Core.FileStorage.Parsing;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.FileStorage.Data;
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.Entities.Workflow;

namespace solroFen.Studio.Mobile.FileStorage.Parsing
{
    
    [System.Obsolete("This class is deprecated since version 2.6. It will be removed in Version 2.12. Use the new class " + nameof(EditEntityParser) + " instead.")]
    internal class SetAttributeActionParser
    {
        private readonly ClassParser _bindingParser = new ClassParser();
        private readonly SetterParser _setterParser = new SetterParser();
        private readonly CustomPropertiesParser _customPropertiesParser = new CustomPropertiesParser();

        internal EditEntity LoadAction(SetAttributeActionData actionData, Workflow workflow)
        {
            // Class is assigned inside the initializer, before any setter is loaded. SetterParser
            // resolves each setter's attribute through action.Class, so the class must already be
            // set at that point.
            var setAttributeAction = new EditEntity(workflow)
                                        {
                                            Id = actionData.Id,
                                            Name = actionData.Name,
                                            Position = actionData.Position,
                                            Size = actionData.Size,
                                            Class = _bindingParser.LoadClass(actionData.Class, workflow.Solution)
                                        };

            // A missing Setters list is treated as empty, which yields an action with no setters.
            foreach (SetterData setterData in actionData.Setters ?? new List<SetterData>())
            {
                Setter setter = _setterParser.LoadSetter(setterData, setAttributeAction);
                setAttributeAction.Setters.Add(setter);
            }

            _customPropertiesParser.LoadCustomProperties(setAttributeAction, actionData);

            return setAttributeAction;
        }
    }
}
