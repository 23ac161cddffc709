/*
 * Converts mobile workflow actions between their stored data records and their live entities, with
 * one parser class per action kind and a LoadAction/SaveAction pair that copies Id, Name, Position
 * and Size across. Parsers for actions that refer to a class hand that field to ClassParser, which
 * resolves it against the workflow's solution on load. Actions with nested items (setters, format
 * strings) load or save each child through a helper, preserving list order, before custom
 * properties are copied. Custom properties are always handled last, after the entity and its
 * children exist. Endpoints are mapped separately and pass null through unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Core.FileStorage;
using solroFen.Studio.Core.FileStorage.DataClasses;
using solroFen.Studio.Core.FileStorage.Parsing;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.Entities.Properties;
using solroFen.Studio.Mobile.FileStorage.Data;

namespace solroFen.Studio.Mobile.FileStorage.Parsing;

/// <summary>
/// Maps an edit-entity action together with its target class and its ordered list of setters.
/// </summary>
internal class EditEntityParser
{
    /// <summary>
    /// Despite its name this is a ClassParser; it resolves and serializes the action's Class
    /// reference.
    /// </summary>
    private readonly ClassParser _bindingParser = new();
    private readonly SetterParser _setterParser = new();
    private readonly CustomPropertiesParser _customPropertiesParser = new();

    /// <summary>
    /// Builds the entity first so each setter can be created with the action as its parent, then
    /// adds the setters and finally the custom properties.
    /// </summary>
    internal EditEntity LoadAction(EditEntityData actionData, Core.Entities.Workflow.Workflow workflow)
    {
        var editEntityAction = new EditEntity(workflow)
                               {
                                   Id = actionData.Id,
                                   Name = actionData.Name,
                                   Position = actionData.Position,
                                   Size = actionData.Size,
                                   Class = _bindingParser.LoadClass(actionData.Class, workflow.Solution)
                               };

        // A missing setter list in stored data is treated as empty, so older or sparse records
        // load with no setters instead of failing.
        var setterData = actionData.Setters ?? new List<SetterData>();
        foreach (var setter in setterData)
        {
            // Each setter is parsed against the already constructed action and appended in stored
            // order, keeping the setter sequence stable across a save and load cycle.
            var loadSetter = _setterParser.LoadSetter(setter, editEntityAction);
            editEntityAction.Setters.Add(loadSetter);
        }

        _customPropertiesParser.LoadCustomProperties(editEntityAction, actionData);

        return editEntityAction;
    }

    /// <summary>
    /// Inverse of LoadAction: copies the shared fields, serializes the class reference, then each
    /// setter in order.
    /// </summary>
    internal EditEntityData SaveAction(EditEntity action)
    {
        var actionData = new EditEntityData
                         {
                             Id = action.Id,
                             Name = action.Name,
                             Position = action.Position,
                             Size = action.Size,
                             Class = _bindingParser.SaveClass(action.Class)
                         };

        // A fresh list is always assigned, so the saved record never has a null Setters list even
        // when the action has no setters.
        actionData.Setters = new List<SetterData>();
        foreach (var setter in action.Setters)
        {
            var saveSetter = _setterParser.SaveSetter(setter);
            actionData.Setters.Add(saveSetter);
        }

        _customPropertiesParser.SaveCustomProperties(action, actionData);

        return actionData;
    }
}


/// <summary>
/// Translates between stored endpoint records and endpoint entities, renaming ViewName to ItemName
/// and IsView to PointsToView.
/// </summary>
internal class EndpointParser
{
    /// <summary>
    /// Returns null for null input so callers can pass an optional endpoint straight through.
    /// </summary>
    internal Endpoint? LoadEndpoint(EndpointData? endpointData)
    {
        if (endpointData is null)
        {
            return null;
        }

        return new Endpoint
               {
                   WorkflowName = endpointData.WorkflowName,
                   ItemName = endpointData.ViewName,
                   PointsToView = endpointData.IsView
               };
    }

    /// <summary>
    /// Mirror of LoadEndpoint; a null endpoint saves as null rather than as an empty record.
    /// </summary>
    internal EndpointData? SaveEndpoint(Endpoint? endpoint)
    {
        if (endpoint is null)
        {
            return null;
        }

        return new EndpointData
               {
                   WorkflowName = endpoint.WorkflowName,
                   ViewName = endpoint.ItemName,
                   IsView = endpoint.PointsToView
               };
    }
}

/// <summary>
/// Maps an equals action using only the four shared fields; no other data is read or written.
/// </summary>
internal class EqualsParser
{
    private readonly CustomPropertiesParser _customPropertiesParser = new();

    /// <summary>
    /// The workflow is passed to the constructor, so the action is tied to it; custom properties
    /// are not loaded here.
    /// </summary>
    internal Entities.Equals LoadAction(EqualsData actionData, Core.Entities.Workflow.Workflow workflow)
    {
        var equalsAction = new Entities.Equals(workflow)
                           {
                               Id = actionData.Id,
                               Name = actionData.Name,
                               Position = actionData.Position,
                               Size = actionData.Size
                           };

        return equalsAction;
    }

    /// <summary>
    /// Writes only Id, Name, Position and Size, matching what LoadAction restores.
    /// </summary>
    internal EqualsData SaveAction(Entities.Equals action)
    {
        var actionData = new EqualsData
                         {
                             Id = action.Id,
                             Name = action.Name,
                             Position = action.Position,
                             Size = action.Size
                         };

        return actionData;
    }
}

/// <summary>
/// Maps a dynamic-field action using only Id, Name, Position and Size, with no class reference or
/// custom properties.
/// </summary>
internal class FieldDynamicParser
{
    internal FieldDynamic LoadAction(FieldDynamicData actionData, Core.Entities.Workflow.Workflow workflow)
    {
        var fieldDynamicAction = new FieldDynamic(workflow)
                                 {
                                     Id = actionData.Id,
                                     Name = actionData.Name,
                                     Position = actionData.Position,
                                     Size = actionData.Size
                                 };

        return fieldDynamicAction;
    }

    internal FieldDynamicData SaveAction(FieldDynamic action)
    {
        var actionData = new FieldDynamicData
                         {
                             Id = action.Id,
                             Name = action.Name,
                             Position = action.Position,
                             Size = action.Size
                         };

        return actionData;
    }
}


/// <summary>
/// Obsolete class, to be removed in Version 2.12
/// </summary>
[Obsolete("This class is deprecated since version 2.6. It will be removed in Version 2.12. Use the new class FindEntityParser instead.")]
internal class FindEntityActionParser
{
    /// <summary>
    /// Resolves the action's Class reference against the workflow's solution.
    /// </summary>
    private readonly ClassParser _classParser = new();
    private readonly CustomPropertiesParser _customPropertiesParser = new();

    /// <summary>
    /// Load-only mapping from the older FindEntityActionData record to the same FindEntity entity
    /// that FindEntityParser produces; there is no save counterpart here.
    /// </summary>
    public FindEntity LoadAction(FindEntityActionData actionData, Core.Entities.Workflow.Workflow workflow)
    {
        var findEntityAction = new FindEntity(workflow)
                               {
                                   Id = actionData.Id,
                                   Name = actionData.Name,
                                   Position = actionData.Position,
                                   Size = actionData.Size,
                                   Class = _classParser.LoadClass(actionData.Class, workflow.Solution)
                               };

        _customPropertiesParser.LoadCustomProperties(findEntityAction, actionData);

        return findEntityAction;
    }
}


/// <summary>
/// Maps a find-entity action, its target class and its custom properties in both directions.
/// </summary>
internal class FindEntityParser
{
    private readonly ClassParser _classParser = new();
    private readonly CustomPropertiesParser _customPropertiesParser = new();

    /// <summary>
    /// Class is resolved through workflow.Solution during construction, then custom properties are
    /// applied to the finished entity.
    /// </summary>
    public FindEntity LoadAction(FindEntityData actionData, Core.Entities.Workflow.Workflow workflow)
    {
        var findEntityAction = new FindEntity(workflow)
                               {
                                   Id = actionData.Id,
                                   Name = actionData.Name,
                                   Position = actionData.Position,
                                   Size = actionData.Size,
                                   Class = _classParser.LoadClass(actionData.Class, workflow.Solution)
                               };

        _customPropertiesParser.LoadCustomProperties(findEntityAction, actionData);

        return findEntityAction;
    }

    /// <summary>
    /// Serializes the class reference through ClassParser so it can be resolved again by
    /// LoadAction.
    /// </summary>
    public FindEntityData SaveAction(FindEntity action)
    {
        var actionData = new FindEntityData
                         {
                             Id = action.Id,
                             Name = action.Name,
                             Position = action.Position,
                             Size = action.Size,
                             Class = _classParser.SaveClass(action.Class)
                         };

        _customPropertiesParser.SaveCustomProperties(action, actionData);

        return actionData;
    }
}

/// <summary>
/// Obsolete class, to be removed in Version 2.12
/// </summary>
[Obsolete("This class is deprecated since version 2.6. It will be removed in Version 2.12. Use the new class FormatTextParser instead.")]
internal class FormatTextActionParser
{
    /// <summary>
    /// Supplies names for format-string inputs that were stored without one.
    /// </summary>
    private readonly INameGenerator _nameGenerator;
    private readonly CustomPropertiesParser _customPropertiesParser = new();

    public FormatTextActionParser(INameGenerator nameGenerator)
    {
        _nameGenerator = nameGenerator;
    }

    /// <summary>
    /// Reads the older record shape; strings and their inputs are loaded the same way as in
    /// FormatTextParser.LoadAction.
    /// </summary>
    internal FormatText LoadAction(FormatTextActionData actionData, Core.Entities.Workflow.Workflow workflow)
    {
        var formatTextAction = new FormatText(workflow)
                               {
                                   Id = actionData.Id,
                                   Name = actionData.Name,
                                   Position = actionData.Position,
                                   Size = actionData.Size,
                               };

        foreach (var stringData in actionData.Strings)
        {
            // Uses the stored input name if present, otherwise asks the generator for a name based
            // on "in" that avoids every input name added so far in this loop.
            var inputName = stringData.Input ?? _nameGenerator.GenerateUniqueNameAlwaysUsingNumbers("in", formatTextAction.Inputs.Select(i => i.Name));
            var formatString = LoadString(stringData, formatTextAction);
            formatTextAction.Strings.Add(formatString);
            formatTextAction.Inputs.Add(new Input(formatString, inputName, Translations.FormatStringInputDescription));
        }

        _customPropertiesParser.LoadCustomProperties(formatTextAction, actionData);

        return formatTextAction;
    }

    /// <summary>
    /// Creates one format string owned by the given action and applies its custom properties.
    /// </summary>
    internal FormatString LoadString(FormatStringData stringData, FormatText action)
    {
        var formatString = new FormatString(action)
                           {
                               Id = stringData.Id,
                               Name = stringData.Name,
                               InlineValue = stringData.InlineValue
                           };

        _customPropertiesParser.LoadCustomProperties(formatString, stringData);

        return formatString;
    }
}

/// <summary>
/// Maps a format-text action and its ordered format strings, each paired with a named input on the
/// action.
/// </summary>
internal class FormatTextParser
{
    /// <summary>
    /// Supplies names for format-string inputs that were stored without one.
    /// </summary>
    private readonly INameGenerator _nameGenerator;
    private readonly CustomPropertiesParser _customPropertiesParser = new();

    public FormatTextParser(INameGenerator nameGenerator)
    {
        _nameGenerator = nameGenerator;
    }

    /// <summary>
    /// The action must exist before the loop so each string can be created with it as owner and so
    /// generated input names can be checked against its Inputs.
    /// </summary>
    internal FormatText LoadAction(FormatTextData actionData, Core.Entities.Workflow.Workflow workflow)
    {
        var formatTextAction = new FormatText(workflow)
                               {
                                   Id = actionData.Id,
                                   Name = actionData.Name,
                                   Position = actionData.Position,
                                   Size = actionData.Size,
                               };

        // Strings is iterated directly, so the stored record must carry a non-null list.
        foreach (var stringData in actionData.Strings)
        {
            // A stored Input name wins; when it is null the generator is given "in" plus all input
            // names already on the action, so generated names do not repeat earlier ones.
            var inputName = stringData.Input ?? _nameGenerator.GenerateUniqueNameAlwaysUsingNumbers("in", formatTextAction.Inputs.Select(i => i.Name));
            var formatString = LoadString(stringData, formatTextAction);
            formatTextAction.Strings.Add(formatString);
            // The input is added right after its string, which keeps Strings and Inputs in the
            // same order and makes this name visible when the next iteration generates one.
            formatTextAction.Inputs.Add(new Input(formatString, inputName, Translations.FormatStringInputDescription));
        }

        // Action-level custom properties are applied only after all strings and inputs are in
        // place.
        _customPropertiesParser.LoadCustomProperties(formatTextAction, actionData);

        return formatTextAction;
    }

    /// <summary>
    /// Copies Id, Name and InlineValue onto a new string owned by the action, then its custom
    /// properties.
    /// </summary>
    internal FormatString LoadString(FormatStringData stringData, FormatText action)
    {
        var formatString = new FormatString(action)
                           {
                               Id = stringData.Id,
                               Name = stringData.Name,
                               InlineValue = stringData.InlineValue
                           };

        _customPropertiesParser.LoadCustomProperties(formatString, stringData);

        return formatString;
    }

    /// <summary>
    /// Writes the shared fields, then each format string in order through SaveString, then the
    /// action's custom properties.
    /// </summary>
    internal FormatTextData SaveAction(FormatText formatStringAction)
    {
        var formatStringActionData = new FormatTextData
                                     {
                                         Id = formatStringAction.Id,
                                         Name = formatStringAction.Name,
                                         Position = formatStringAction.Position,
                                         Size = formatStringAction.Size,
                                     };

        foreach (var formatString in formatStringAction.Strings)
        {
            formatStringActionData.Strings.Add(SaveString(formatString));
        }

        _customPropertiesParser.SaveCustomProperties(formatStringAction, formatStringActionData);

        return formatStringActionData;
    }

    /// <summary>
    /// Stores only the first input's name, or null when the string has no inputs, in which case
    /// loading generates a fresh name.
    /// </summary>
    internal FormatStringData SaveString(FormatString formatString)
    {
        var formatStringData = new FormatStringData
                               {
                                   Id = formatString.Id,
                                   Name = formatString.Name,
                                   Input = formatString.Inputs.FirstOrDefault()?.Name,
                                   InlineValue = formatString.InlineValue
                               };

        _customPropertiesParser.SaveCustomProperties(formatString, formatStringData);

        return formatStringData;
    }
}
