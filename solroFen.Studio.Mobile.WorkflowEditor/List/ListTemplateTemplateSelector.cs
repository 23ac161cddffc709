/*
 * Chooses how list-template options are drawn: an item wrapped as EnumItem<ListTemplateType> gets
 * the DataTemplate whose key in ListTemplates.xaml matches its value. Any other item, or a
 * resource that isn't a DataTemplate, falls back to the base selector's choice.
 */
using solroFen.Studio.Core.Contract.Enums;
using solroFen.Studio.Mobile.Entities;

namespace solroFen.Studio.Mobile.WorkflowEditor.List;

using System;
using System.Windows;
using System.Windows.Controls;

/// <summary>
/// Selects the appropriate DataTemplate for a list item based on its ListTemplateType.
/// </summary>
internal class ListTemplateTemplateSelector : DataTemplateSelector
{
    /// <summary>
    /// Returns the DataTemplate associated with the item's ListTemplateType from ListTemplates.xaml.
    /// </summary>
    public override DataTemplate SelectTemplate(object item, DependencyObject container)
    {
        if (item is EnumItem<ListTemplateType> enumItem)
        {
            // The dictionary is rebuilt from its pack URI on every call, not cached between items.
            var dict = new ResourceDictionary { Source = new Uri("pack://application:,,,/solroFen.Studio.Mobile.WorkflowEditor;component/List/ListTemplates.xaml") };

            // Keys match the enum names exactly. An unlisted value, such as a newly added enum
            // member, uses the "Basic" template.
            return enumItem.Value switch
            {
                ListTemplateType.Basic => (dict["Basic"] as DataTemplate) ?? base.SelectTemplate(item, container),
                ListTemplateType.Normal => (dict["Normal"] as DataTemplate) ?? base.SelectTemplate(item, container),
                ListTemplateType.EmphasizedTitle => (dict["EmphasizedTitle"] as DataTemplate) ?? base.SelectTemplate(item, container),
                ListTemplateType.Vertical => (dict["Vertical"] as DataTemplate) ?? base.SelectTemplate(item, container),
                _ => (dict["Basic"] as DataTemplate) ?? base.SelectTemplate(item, container)
            };
        }

        return base.SelectTemplate(item, container);
    }
}
