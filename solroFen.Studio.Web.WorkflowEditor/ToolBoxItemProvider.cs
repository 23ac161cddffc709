/*
 * Builds the fixed catalogue of toolbox entries for the web workflow editor. Each entry pairs
 * localized name, description and category text with an icon key and a prototype data object that
 * carries a default name and size. The entries fall into Utility, Basic and Advanced categories.
 * The list, form, tab bar and wizard prototypes each start with one child element. Every call
 * builds new definitions and new prototype objects, so no prototype instance is shared between two
 * calls.
 */
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.FileStorage.DataClasses;
using solroFen.Studio.Web.FileStorage.DataClasses;
using solroFen.Studio.Web.WorkflowEditor.Properties;

namespace solroFen.Studio.Web.WorkflowEditor;

/// <summary>
/// Has no state; its only member builds the catalogue.
/// </summary>
internal class ToolBoxItemProvider
{
    /// <summary>
    /// Returns the definitions in the order they are written. Categories are not grouped: the
    /// Utility entries come first, then Basic, then Advanced, and the Utility note comes last.
    /// </summary>
    internal IEnumerable<ToolboxItemDefinition> CreateToolboxItems()
    {
        // The collection expression makes a new list each time. The Advanced views all default to
        // a 100 by 30 size. Containers such as list and form start at 300 by 200, tab bar and
        // wizard at 300 by 50, and the note at 250 by 150.
        return
        [
            new ToolboxItemDefinition
            {
                // Name, Description and Category come from the Translations resources and can
                // change with the UI culture. Icon keys and prototype names are fixed strings that
                // do not. For the edge prototype, the size of 100 by 0 matches the segment from
                // Start (0,0) to End (100,0): the width is the horizontal distance and the height
                // is the vertical offset, which is zero.
                Name = Translations.Edge,
                Description = Translations.EdgeDescription,
                Icon = "EdgeIcon",
                Category = Translations.Utility,
                Prototype = new WebEdgeData
                {
                    Name = "Edge",
                    Size = new Core.Contract.Size(100, 0),
                    Start = new(0, 0),
                    End = new(100, 0)
                }
            },
            new ToolboxItemDefinition
            {
                Name = Translations.Route,
                Description = Translations.RouteDescription,
                Icon = "RouteIcon",
                Category = Translations.Utility,
                Prototype = new RouteData
                {
                    Name = "Route",
                    Size = new Core.Contract.Size(120, 30)
                }
            },
            new ToolboxItemDefinition
            {
                Name = Translations.Action,
                Description = Translations.ActionDescription,
                Icon = "ActionIcon",
                Category = Translations.Utility,
                Prototype = new ActionData
                {
                    Name = "Action",
                    Size = new Core.Contract.Size(120, 30)
                }
            },
            new ToolboxItemDefinition
            {
                Name = Translations.ContextMenu,
                Description = Translations.ContextMenuDescription,
                Icon = "ContextMenuIcon",
                Category = Translations.Utility,
                Prototype = new ContextMenuData
                {
                    Name = "ContextMenu",
                    Size = new Core.Contract.Size(120, 100)
                }
            },
            new ToolboxItemDefinition
            {
                Name = Translations.List,
                Description = Translations.ListDescription,
                Icon = "TableViewIcon",
                Category = Translations.Basic,
                Prototype = new ListData
                {
                    Name = "List",
                    Size = new Core.Contract.Size(300, 200),
                    Columns =
                    [
                        new ColumnData
                        {
                            // The list prototype has exactly one column, labelled "Column".
                            Label = "Column"
                        }
                    ]
                }
            },
            new ToolboxItemDefinition
            {
                Name = Translations.Form,
                Description = Translations.FormDescription,
                Icon = "FormIcon",
                Category = Translations.Basic,
                Prototype = new FormData
                {
                    Name = "Form",
                    Size = new Core.Contract.Size(300, 200),
                    Sections =
                    [
                        new SectionData
                        {
                            // The form prototype nests two levels: one section named "Section"
                            // holding one field named "InputField".
                            Name = "Section",
                            Fields =
                            [
                                new FieldData
                                {
                                    // The only field in the prototype's only section.
                                    Name = "InputField"
                                }
                            ]
                        }
                    ]
                }
            },
            new ToolboxItemDefinition
            {
                Name = Translations.TabBar,
                Description = Translations.TabBarDescription,
                Icon = "TabBarIcon",
                Category = Translations.Basic,
                Prototype = new TabBarData
                {
                    Name = "TabBar",
                    Size = new Core.Contract.Size(300, 50),
                    Tabs =
                    [
                        new TabData
                        {
                            // The tab bar prototype has exactly one tab, named "Tab".
                            Name = "Tab"
                        }
                    ]
                }
            },
            new ToolboxItemDefinition
            {
                Name = Translations.Wizard,
                Description = Translations.WizardDescription,
                Icon = "WizardIcon",
                Category = Translations.Basic,
                Prototype = new Web.FileStorage.DataClasses.WizardData
                {
                    Name = "Wizard",
                    Size = new Core.Contract.Size(300, 50),
                    Pages =
                    [
                        new PageData
                        {
                            // The wizard prototype has one page named "Page". Its type is written
                            // with its namespace, which fixes it to the
                            // Web.FileStorage.DataClasses type whatever the using directives bring
                            // in.
                            Name = "Page"
                        }
                    ]
                }
            },
            new ToolboxItemDefinition
            {
                Name = Translations.KanbanView,
                Description = Translations.KanbanViewDescription,
                Icon = "KanbanIcon",
                Category = Translations.Advanced,
                Prototype = new KanbanViewData
                {
                    Name = "KanbanBoard",
                    Size = new Core.Contract.Size(100, 30)
                }
            },
            new ToolboxItemDefinition
            {
                Name = Translations.GanttView,
                Description = Translations.GanttViewDescription,
                Icon = "GanttIcon",
                Category = Translations.Advanced,
                Prototype = new GanttViewData
                {
                    Name = "GanttChart",
                    Size = new Core.Contract.Size(100, 30)
                }
            },
            new ToolboxItemDefinition
            {
                Name = Translations.MatrixView,
                Description = Translations.MatrixViewDescription,
                Icon = "MatrixIcon",
                Category = Translations.Advanced,
                Prototype = new MatrixViewData
                {
                    Name = "EntityMatrix",
                    Size = new Core.Contract.Size(100, 30)
                }
            },
            new ToolboxItemDefinition
            {
                Name = Translations.TimelineView,
                Description = Translations.TimelineViewDescription,
                Icon = "TimelineIcon",
                Category = Translations.Advanced,
                Prototype = new TimelineViewData
                {
                    Name = "Timeline",
                    Size = new Core.Contract.Size(100, 30)
                }
            },
            new ToolboxItemDefinition
            {
                Name = Translations.SchedulerView,
                Description = Translations.SchedulerViewDescription,
                Icon = "SchedulerIcon",
                Category = Translations.Advanced,
                Prototype = new SchedulerViewData
                {
                    Name = "Scheduler",
                    Size = new Core.Contract.Size(100, 30)
                }
            },
            new ToolboxItemDefinition
            {
                Name = Translations.RecurrenceView,
                Description = Translations.RecurrenceViewDescription,
                Icon = "RecurrenceIcon",
                Category = Translations.Advanced,
                Prototype = new RecurrenceViewData
                {
                    Name = "RecurrenceEditor",
                    Size = new Core.Contract.Size(100, 30)
                }
            },
            new ToolboxItemDefinition
            {
                Name = Translations.Note,
                Description = Translations.NoteDescription,
                Icon = "MessageIcon",
                Category = Translations.Utility,
                Prototype = new NoteData
                {
                    Name = "Note",
                    Size = new Core.Contract.Size(250, 150)
                }
            }
        ];
    }
}
