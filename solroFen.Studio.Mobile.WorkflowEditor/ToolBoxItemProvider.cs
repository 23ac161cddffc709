/*
 * Builds the toolbox as a fixed list of definitions. Each definition pairs a translated name and
 * description, an icon key and a translated category with a prototype workflow item data object.
 * Every prototype carries its own internal name and a default size: 100 by 0 for the two edge
 * kinds, 120 by 30 for a route, 250 by 150 for the note and most views, 250 by 75 for the tab bar
 * and the wizard, and 150 by 100 for every step. The private Item helper only places its five
 * arguments into a new definition.
 */
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.FileStorage.DataClasses;
using solroFen.Studio.Mobile.FileStorage.Data;
using solroFen.Studio.Mobile.WorkflowEditor.Properties;

namespace solroFen.Studio.Mobile.WorkflowEditor
{
    /// <summary>
    /// Supplies the toolbox entries of the mobile workflow editor: the edges, routes and notes
    /// (Utility), the navigation views, the frequently used and other views, and the steps
    /// (Actions). Dropping an entry adds the item its prototype describes.
    /// </summary>
    internal class ToolBoxItemProvider
    {
        /// <summary>
        /// Returns new prototypes on every call, so each drop gets its own.
        /// </summary>
        internal IEnumerable<ToolboxItemDefinition> CreateToolboxItems()
        {
            // The entries are grouped by category in the order Utility, Navigation, frequently
            // used views, Other and Actions, and are returned in that order. Each edge prototype
            // is a flat segment: Start (0,0) and End (100,0) give a horizontal line of length 100,
            // matching its size of 100 by 0. Some icon keys are shared, for example SwitchIcon by
            // the if step and both switch steps, MessageIcon by the note and the show message
            // step, and FunctionIcon by negate, less and greater. The note prototype names its
            // type with the full Core namespace, which selects that NoteData type.
            return
            [
                Item(Translations.ControlEdge, Translations.ControlEdgeDescription, "EdgeIcon", Translations.Utility, new ControlEdgeData { Name = "ControlEdge", Size = new(100, 0), Start = new(0, 0), End = new(100, 0) }),
                Item(Translations.DataEdge, Translations.DataEdgeDescription, "DataEdgeIcon", Translations.Utility, new DataEdgeData { Name = "DataEdge", Size = new(100, 0), Start = new(0, 0), End = new(100, 0) }),
                Item(Translations.Route, Translations.RouteDescription, "RouteIcon", Translations.Utility, new RouteData { Name = "Route", Size = new(120, 30) }),
                Item(Translations.Note, Translations.NoteDescription, "MessageIcon", Translations.Utility, new Core.FileStorage.DataClasses.NoteData { Name = "Note", Size = new(250, 150) }),
                Item(Translations.TileGroup, Translations.TileGroupDescription, "TileGroupIcon", Translations.Navigation, new TileGroupData { Name = "TileGroup", Size = new(250, 150) }),
                Item(Translations.Menu, Translations.MenuDescription, "MenuIcon", Translations.Navigation, new MenuData { Name = "Menu", Size = new(250, 150) }),
                Item(Translations.List, Translations.ListDescription, "ListIcon", Translations.FrequentlyUsedViews, new ListData { Name = "List", Size = new(250, 150) }),
                Item(Translations.Form, Translations.FormDescription, "FormIcon", Translations.FrequentlyUsedViews, new FormData { Name = "Form", Size = new(250, 150) }),
                Item(Translations.TabBar, Translations.TabBarDescription, "TabBarIcon", Translations.FrequentlyUsedViews, new TabBarData { Name = "TabBar", Size = new(250, 75) }),
                Item(Translations.Wizard, Translations.WizardDescription, "WizardIcon", Translations.FrequentlyUsedViews, new WizardData { Name = "Wizard", Size = new(250, 75) }),
                Item(Translations.Grid, Translations.GridDescription, "GridIcon", Translations.FrequentlyUsedViews, new GridData { Name = "Grid", Size = new(250, 150) }),
                Item(Translations.BarChart, Translations.BarChartDescription, "BarChartIcon", Translations.Other, new BarChartData { Name = "BarChart", Size = new(250, 150) }),
                Item(Translations.DonutChart, Translations.DonutChartDescription, "DonutChartIcon", Translations.Other, new DonutChartData { Name = "DonutChart", Size = new(250, 150) }),
                Item(Translations.Image, Translations.ImageDescription, "ImageIcon", Translations.Other, new ImageData { Name = "Image", Size = new(250, 150) }),
                Item(Translations.TreeView, Translations.TreeViewDescription, "TreeViewIcon", Translations.Other, new TreeViewData { Name = "TreeView", Size = new(250, 150) }),
                Item(Translations.TextView, Translations.TextViewDescription, "TextViewIcon", Translations.Other, new TextViewData { Name = "TextView", Size = new(250, 150) }),
                Item(Translations.SchedulerView, Translations.SchedulerViewDescription, "SchedulerIcon", Translations.Other, new SchedulerViewData { Name = "SchedulerView", Size = new(250, 150) }),
                Item(Translations.If, Translations.IfDescription, "SwitchIcon", Translations.Actions, new IfData { Name = "If", Size = new(150, 100) }),
                Item(Translations.Switch, Translations.SwitchDescription, "SwitchIcon", Translations.Actions, new SwitchData { Name = "Switch", Size = new(150, 100) }),
                Item(Translations.SwitchOnAttribute, Translations.SwitchOnAttributeDescription, "SwitchIcon", Translations.Actions, new SwitchOnAttributeActionData { Name = "SwitchOnAttribute", Size = new(150, 100) }),
                Item(Translations.CreateEntity, Translations.CreateEntityDescription, "NewEntityIcon", Translations.Actions, new CreateEntityData { Name = "CreateEntity", Size = new(150, 100) }),
                Item(Translations.EditEntity, Translations.EditEntityDescription, "EditEntityIcon", Translations.Actions, new EditEntityData { Name = "EditEntity", Size = new(150, 100) }),
                Item(Translations.FindEntity, Translations.FindEntityDescription, "FindEntityIcon", Translations.Actions, new FindEntityData { Name = "FindEntity", Size = new(150, 100) }),
                Item(Translations.AccessEntity, Translations.AccessEntityDescription, "GetEntityIcon", Translations.Actions, new AccessEntityData { Name = "AccessEntity", Size = new(150, 100) }),
                Item(Translations.AccessAttribute, Translations.AccessAttributeDescription, "GetAttributeIcon", Translations.Actions, new AccessAttributeData { Name = "AccessAttribute", Size = new(150, 100) }),
                Item(Translations.EqualsAction, Translations.EqualsActionDescription, "EqualityIcon", Translations.Actions, new EqualsData { Name = "Equals", Size = new(150, 100) }),
                Item(Translations.NegateAction, Translations.NegateActionDescription, "FunctionIcon", Translations.Actions, new NegateData { Name = "Negate", Size = new(150, 100) }),
                Item(Translations.ContainsItemAction, Translations.ContainsItemActionDescription, "ExistsInCollectionIcon", Translations.Actions, new ContainsItemData { Name = "ContainsItem", Size = new(150, 100) }),
                Item(Translations.LessAction, Translations.LessActionDescription, "FunctionIcon", Translations.Actions, new LessData { Name = "Less", Size = new(150, 100) }),
                Item(Translations.GreaterAction, Translations.GreaterActionDescription, "FunctionIcon", Translations.Actions, new GreaterData { Name = "Greater", Size = new(150, 100) }),
                Item(Translations.OrAction, Translations.OrActionDescription, "OrIcon", Translations.Actions, new OrData { Name = "Or", Size = new(150, 100) }),
                Item(Translations.AndAction, Translations.AndActionDescription, "AndIcon", Translations.Actions, new AndData { Name = "And", Size = new(150, 100) }),
                Item(Translations.FieldDynamic, Translations.FieldDynamicDescription, "DynamicIcon", Translations.Actions, new FieldDynamicData { Name = "FieldDynamic", Size = new(150, 100) }),
                Item(Translations.FormatText, Translations.FormatTextDescription, "LabelIcon", Translations.Actions, new FormatTextData { Name = "FormatText", Size = new(150, 100) }),
                Item(Translations.AddFile, Translations.AddFileDescription, "AddFileIcon", Translations.Actions, new AddFileData { Name = "AddFile", Size = new(150, 100) }),
                Item(Translations.SyncDatabase, Translations.SyncDatabaseDescription, "SyncIcon", Translations.Actions, new SyncDatabaseData { Name = "SyncDatabase", Size = new(150, 100) }),
                Item(Translations.ScanCode, Translations.ScanCodeDescription, "ScanCodeIcon", Translations.Actions, new ScanCodeData { Name = "ScanCode", Size = new(150, 100) }),
                Item(Translations.ShowMessage, Translations.ShowMessageDescription, "MessageIcon", Translations.Actions, new ShowMessageData { Name = "ShowMessage", Size = new(150, 100) }),
                Item(Translations.Script, Translations.ScriptDescription, "CodeIcon", Translations.Actions, new ScriptData { Name = "Script", Size = new(150, 100) })
            ];
        }

        /// <summary>
        /// Item is static and keeps no state; each call builds one new definition from its
        /// arguments through an object initializer. The argument order is name, description, icon,
        /// category, prototype, and all four leading ones are strings, so a swapped pair would
        /// still compile but show the wrong text or icon; for example the control edge entry passes
        /// EdgeIcon third and Utility fourth.
        /// </summary>
        private static ToolboxItemDefinition Item(string name, string description, string icon, string category, WorkflowItemData prototype) => new()
        {
            Name = name,
            Description = description,
            Icon = icon,
            Category = category,
            Prototype = prototype
        };
    }
}
