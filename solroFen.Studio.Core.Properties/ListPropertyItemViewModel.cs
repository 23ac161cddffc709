using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Selection;

namespace solroFen.Studio.Core.Properties
{
    /// <summary>
    /// One entry of a list property. Its Items are the entry's own properties, built from the
    /// definitions the list property definition gives for its entries.
    /// </summary>
    public class ListPropertyItemViewModel : HierarchyObject<PropertyViewModel>
    {
        public ListPropertyItemViewModel(PropertyExplorerViewModel explorer, ListPropertyViewModel list,
            IInspectable inspectable, IPropertyTemplateManager templateManager, ISelector selector,
            IEnumerable<PropertyDefinition> definitions)
        {
            List = list;
            Inspectable = inspectable;
            Name = inspectable.Name;

            var builder = new PropertyBuilder(explorer, templateManager);
            foreach (var definition in definitions)
            {
                // A property that cannot be shown for this entry is left out.
                if (builder.BuildProperty([definition], selector, [inspectable]) is { } property)
                {
                    Items.Add(property);
                }
            }
        }

        public ListPropertyViewModel List { get; }

        public IInspectable Inspectable { get; }

        public void CleanUp()
        {
            foreach (var property in Items)
            {
                property.CleanUp();
            }
        }
    }
}
