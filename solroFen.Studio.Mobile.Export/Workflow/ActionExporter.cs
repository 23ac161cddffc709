/*
 * Turns every MobileAction found in a set of workflows into its JSON action form, returning them
 * all in one dictionary keyed by workflow and item. ExportActions flattens the items of all
 * workflows, picks an exporter for each item by its runtime type, and stores whatever that
 * exporter returns. The per-type exporters are built once, together with the class, and all share
 * the edge, port and custom-property exporters passed to the constructor, so every action type is
 * exported through the same collaborator instances.
 */
using System.Collections.Generic;
using System.Linq;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.Export.Workflow.Activators;
using AccessAttribute = solroFen.Studio.Mobile.Entities.AccessAttribute;
using AccessEntity = solroFen.Studio.Mobile.Entities.AccessEntity;
using And = solroFen.Studio.Mobile.Entities.And;
using ContainsItem = solroFen.Studio.Mobile.Entities.ContainsItem;
using CreateEntity = solroFen.Studio.Mobile.Entities.CreateEntity;
using Equals = solroFen.Studio.Mobile.Entities.Equals;
using FieldDynamic = solroFen.Studio.Mobile.Entities.FieldDynamic;
using FindEntity = solroFen.Studio.Mobile.Entities.FindEntity;
using FindEntityExporter = solroFen.Studio.Mobile.Export.Workflow.Activators.FindEntityExporter;
using FormatText = solroFen.Studio.Mobile.Entities.FormatText;
using Greater = solroFen.Studio.Mobile.Entities.Greater;
using IfExporter = solroFen.Studio.Mobile.Export.Workflow.Activators.IfExporter;
using EdgeExporter = solroFen.Studio.Mobile.Export.Workflow.EdgeExporter;
using Less = solroFen.Studio.Mobile.Entities.Less;
using Negate = solroFen.Studio.Mobile.Entities.Negate;
using Or = solroFen.Studio.Mobile.Entities.Or;
using Route = solroFen.Studio.Mobile.Entities.Route;
using Script = solroFen.Studio.Mobile.Entities.Script;
using Switch = solroFen.Studio.Mobile.Entities.Switch;
using ScanCode = solroFen.Studio.Mobile.Entities.ScanCode;
using SyncDatabaseExporter = solroFen.Studio.Mobile.Export.Workflow.Activators.SyncDatabaseExporter;

namespace solroFen.Studio.Mobile.Export.Workflow;

/// <summary>
/// Holds one exporter per supported action type; the constructor arguments are captured by the
/// field initializers below, so they must be fully set up before this class is created.
/// </summary>
internal class ActionExporter(EdgeExporter edgeExporter, PortExporter portExporter, CustomPropertyExporter customPropertyExporter)
{
    private readonly IfExporter _ifExporter = new (edgeExporter, portExporter, customPropertyExporter);
    private readonly SwitchExporter _switchExporter = new (edgeExporter, portExporter, customPropertyExporter);
    private readonly SwitchOnAttributeActionExporter _switchOnAttributeActionExporter = new (edgeExporter, portExporter, customPropertyExporter);
    private readonly CreateEntityExporter _createEntityExporter = new (edgeExporter, portExporter, customPropertyExporter);
    private readonly EditEntityExporter _editEntityExporter = new (edgeExporter, portExporter, customPropertyExporter);
    private readonly FindEntityExporter _findEntityExporter = new (edgeExporter, portExporter, customPropertyExporter);
    private readonly AccessEntityExporter _accessEntityExporter = new (edgeExporter, portExporter, customPropertyExporter);
    private readonly AccessAttributeExporter _accessAttributeExporter = new (edgeExporter, portExporter, customPropertyExporter);
    /// <summary>
    /// The comparison and logic exporters, from Equals down to And, are built without the
    /// custom-property exporter.
    /// </summary>
    private readonly EqualsExporter _equalsExporter = new (edgeExporter, portExporter);
    private readonly NegateExporter _negateExporter = new (edgeExporter, portExporter);
    private readonly ContainsItemExporter _containsExporter = new (edgeExporter, portExporter);
    private readonly LessExporter _lessExporter = new (edgeExporter, portExporter);
    private readonly GreaterExporter _greaterExporter = new (edgeExporter, portExporter);
    private readonly OrExporter _orExporter = new (edgeExporter, portExporter);
    private readonly AndExporter _andExporter = new (edgeExporter, portExporter);
    /// <summary>
    /// Built with the port exporter alone, without the edge exporter.
    /// </summary>
    private readonly FieldDynamicExporter _fieldDynamicExporter = new (portExporter);
    private readonly FormatTextExporter _formatTextExporter = new (edgeExporter, portExporter, customPropertyExporter);
    private readonly AddFileExporter _addFileExporter = new (edgeExporter, portExporter, customPropertyExporter);
    private readonly SyncDatabaseExporter _syncDatabaseExporter = new (edgeExporter, portExporter, customPropertyExporter);
    private readonly ScanCodeExporter _scanCodeExporter = new (edgeExporter, portExporter, customPropertyExporter);
    private readonly Activators.ShowMessageExporter _showMessageExporter = new(edgeExporter, portExporter, customPropertyExporter);
    private readonly Activators.ScriptExporter _scriptExporter = new(edgeExporter, portExporter, customPropertyExporter);
    
    /// <summary>
    /// Returns an empty dictionary when no workflow holds a MobileAction; a null array makes
    /// SelectMany throw ArgumentNullException before any item is read.
    /// </summary>
    public Dictionary<string, solroFen.Studio.Mobile.Json.Action> ExportActions(Core.Entities.Workflow.Workflow[] workflows)
    {
        var actions = new Dictionary<string, Json.Action>();
        // SelectMany keeps workflow order and then item order; that order only matters when two
        // items produce the same key.
        foreach (var item in workflows.SelectMany(w => w.Items.OfType<MobileAction>()))
        {
            // The key is the workflow followed by the item text: workflow 'Main' and an item whose
            // ToString gives 'Approve' become 'Main:Approve'. EdgeExporter.ExportEdge builds the
            // same form for an action target, so these keys are what control edges point at.
            string key = $"{item.Workflow}:{item}";
            // Cases are tried top to bottom and the first matching type pattern wins, so a more
            // derived type must sit above its base to reach its own exporter.
            switch (item)
            {
                case If ifItem:
                    // Here and in every case below, assigning through the indexer overwrites, so
                    // when two actions share a key the later one replaces the earlier without
                    // error.
                    actions[key] = _ifExporter.Export(ifItem);
                    break;
                case Switch switchItem:
                    actions[key] = _switchExporter.Export(switchItem);
                    break;
                case SwitchOnAttributeAction switchOn:
                    actions[key] = _switchOnAttributeActionExporter.Export(switchOn);
                    break;
                case CreateEntity cr:
                    actions[key] = _createEntityExporter.Export(cr);
                    break;
                case EditEntity ed:
                    actions[key] = _editEntityExporter.Export(ed);
                    break;
                case FindEntity findEntity:
                    actions[key] = _findEntityExporter.Export(findEntity);
                    break;
                case AccessEntity accessEntity:
                    actions[key] = _accessEntityExporter.Export(accessEntity);
                    break;
                case AccessAttribute accessAttribute:
                    actions[key] = _accessAttributeExporter.Export(accessAttribute);
                    break;
                case Equals eq:
                    actions[key] = _equalsExporter.Export(eq);
                    break;
                case Negate neg:
                    actions[key] = _negateExporter.Export(neg);
                    break;
                case ContainsItem containsItem:
                    actions[key] = _containsExporter.Export(containsItem);
                    break;
                case Less less:
                    actions[key] = _lessExporter.Export(less);
                    break;
                case Greater greater:
                    actions[key] = _greaterExporter.Export(greater);
                    break;
                case Or or:
                    actions[key] = _orExporter.Export(or);
                    break;
                case And and:
                    actions[key] = _andExporter.Export(and);
                    break;
                case FieldDynamic fieldDynamic:
                    actions[key] = _fieldDynamicExporter.Export(fieldDynamic);
                    break;
                case FormatText formatText:
                    actions[key] = _formatTextExporter.Export(formatText);
                    break;
                case AddFile addFile:
                    actions[key] = _addFileExporter.Export(addFile);
                    break;

                case ScanCode scanCode:
                    actions[key] = _scanCodeExporter.Export(scanCode);
                    break;
                case Entities.SyncDatabase syncDatabase:
                    actions[key] = _syncDatabaseExporter.Export(syncDatabase);
                    break;
                case Entities.ShowMessage showMessage:
                    actions[key] = _showMessageExporter.Export(showMessage);
                    break;
                case Entities.Script script:
                    actions[key] = _scriptExporter.Export(script);
                    break;
                // A MobileAction of any type not listed above is skipped and gets no entry in the
                // result.
                default:
                    continue;
            }
        }

        return actions;
    }
}
