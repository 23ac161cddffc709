/*
 * Converts an action view on a workflow canvas to and from its stored data form. Both directions
 * copy the id, name, mode, address, class formula, position and size field by field, and only then
 * pass both objects to a CustomPropertiesParser. Load and save mirror each other, so a field added
 * to one direction needs the matching line in the other.
 */
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Core.FileStorage;
using solroFen.Studio.Core.FileStorage.DataClasses;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Core.FileStorage.Parsing;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.FileStorage.DataClasses;

namespace solroFen.Studio.Web.FileStorage.Parsing;

internal class ActionViewParser
   {
	   private readonly CustomPropertiesParser _customPropertiesParser = new();
	   
      internal ActionView LoadAction(ActionData actionData, Workflow workflow)
      {
         // ActionMode is stored as a plain int, and the cast does not check it, so a number with
         // no matching enum member still loads as an unnamed ActionMode value.
         var result = new ActionView(workflow)
                      {
                         Id = actionData.Id,
                         Name = actionData.Name,
                         ActionMode = (ActionMode)actionData.ActionMode,
                         Address = actionData.Address,
                         ClassFormula = actionData.ClassFormula,
                         Position = actionData.Position,
                         Size = actionData.Size
                      };

         // Custom properties are applied last, after the view has been fully built from the data.
         _customPropertiesParser.LoadCustomProperties(result, actionData);

         return result;
      }

      internal ActionData SaveAction(ActionView actionView)
      {
         var result = new ActionData
                      {
                         Id = actionView.Id,
                         Name = actionView.Name,
                         ActionMode = (int)actionView.ActionMode,
                         Address = actionView.Address,
                         ClassFormula = actionView.ClassFormula,
                         Position = actionView.Position,
                         Size = actionView.Size
                      };

         _customPropertiesParser.SaveCustomProperties(actionView, result);
         return result;
      }
   }
