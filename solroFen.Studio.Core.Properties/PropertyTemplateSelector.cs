/*
 * Chooses the DataTemplate for each property row in the inspector. Value rows try a template
 * registered under their template id, then one registered for their type; reference rows try a
 * type template, then the dictionary's ReferenceTemplate; enum rows use EnumTemplate and list rows
 * use ListTemplate from the same dictionary. An unmatched item, or a branch whose lookups all
 * return null, falls through to the base selector.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Extensions;
using System;
using System.Windows;
using System.Windows.Controls;

namespace solroFen.Studio.Core.Properties
{
    public class PropertyTemplateSelector : DataTemplateSelector
    {
        private readonly IPropertyTemplateManager _manager;

        public PropertyTemplateSelector()
        {
            // Resolved once per selector. When Kernel is null the field holds null, so each
            // _manager?. lookup below yields null and only the dictionary templates can be chosen.
            _manager = WPFHelper.Kernel?.Resolve<IPropertyTemplateManager>()!;
        }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // Built anew on every call from PropertyTemplates.xaml, with the class's namespace
            // used as the assembly name in the pack URI.
            ResourceDictionary res = new ResourceDictionary
            {
                Source = new Uri($@"pack://application:,,,/{typeof(PropertyTemplateSelector).Namespace};component/PropertyTemplates.xaml")
            };

            // Value rows never use a dictionary template; if neither override matches they go to
            // the base selector.
            if (item is ValuePropertyViewModel valueProp)
            {
                // First try overrides based on template id
                if (valueProp.PropertyTemplateId != null)
                {
                    DataTemplate? overrideTemplate = _manager?.GetTemplate(valueProp.PropertyTemplateId);

                    if (overrideTemplate != null)
                    {
                        return overrideTemplate;
                    }
                }

                // Then try overrides based on type
                DataTemplate? template = _manager?.GetTemplate(valueProp.Type);

                if (template != null)
                {
                    return template;
                }
            }
            else if (item is ReferencePropertyViewModel referenceProp)
            {
                DataTemplate? template = _manager?.GetTemplate(referenceProp.Type);

                if (template != null)
                {
                    return template;
                }

                DataTemplate? referenceTemplate = res["ReferenceTemplate"] as DataTemplate;

                if (referenceTemplate != null)
                {
                    return referenceTemplate;
                }
            }
            else if (item != null && item.GetType().IsAssignableToGenericType(typeof(EnumPropertyViewModel<>)))
            {
                // Tested only after the value and reference checks. The open generic
                // EnumPropertyViewModel<> cannot be matched with is, so the item's runtime type is
                // checked against it instead.
                DataTemplate? template = res["EnumTemplate"] as DataTemplate;

                if (template != null)
                {
                    return template;
                }
            }
            else if (item is ListPropertyViewModel)
            {
                DataTemplate? template = res["ListTemplate"] as DataTemplate;

                if (template != null)
                {
                    return template;
                }
            }

            return base.SelectTemplate(item, container);
        }
    }
}
