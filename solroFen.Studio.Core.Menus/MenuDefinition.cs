/*
 * Describes one menu entry: its id, caption, optional parent and command, group, priority, and a
 * predicate over StudioContext that decides whether the entry is shown right now. Two definitions
 * are equal exactly when their ids match, so the id alone identifies an entry.
 */
using solroFen.Studio.Core.Contract.Commands;
using solroFen.Studio.Core.Contract.Context;

namespace solroFen.Studio.Core.Menus
{
    public class MenuDefinition : System.IEquatable<MenuDefinition>
    {
        public string Id { get; }
        public string Title { get; }
        public string? ParentId { get; }
        public string? CommandId { get; }
        /// <summary>
        /// This can be set after construction, and the menu manager builds the command from it
        /// instead of looking up CommandId.
        /// </summary>
        public CommandDefinition? CommandDefinition { get; set; }
        public object? CommandParameter { get; set; }
        public string? Icon { get; }
        public string Group { get; }
        public int Priority { get; }
        public System.Predicate<StudioContext> When { get; }

        public MenuDefinition(
            string id, 
            string title, 
            string? parentId = null,
            string? commandId = null, 
            string? icon = null,
            string? group = null, 
            int priority = 0,
            System.Predicate<StudioContext>? when = null,
            object? commandParameter = null)
        {
            Id = id;
            Title = title;
            ParentId = parentId;
            CommandId = commandId;
            CommandParameter = commandParameter;
            Icon = icon;
            Priority = priority;
            // A missing group falls into 0_General. Group names order as strings ignoring case, so
            // this group sorts ahead of groups that start with 1_ or higher.
            Group = group ?? "0_General";
            // A missing predicate shows the entry in every context.
            When = when ?? (ctx => true);
        }

        public bool Equals(MenuDefinition? other) => other?.Id == Id;

        /// <summary>
        /// Any object that is not a definition falls back to reference equality.
        /// </summary>
        public override bool Equals(object? obj) => obj switch
        {
            MenuDefinition md => Equals(md),
            _ => base.Equals(obj)
        };
        public override int GetHashCode() => Id.GetHashCode();
    }
}
