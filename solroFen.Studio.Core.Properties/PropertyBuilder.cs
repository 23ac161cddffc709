/*
 * Turns the property definitions that apply to the current selection into one row view model for
 * the property explorer. BuildProperty gets the property type from the first definition, or by
 * walking the property path on the first selected element with reflection. It combines the
 * read-only, interactive and visible flags across all definitions and takes the other settings
 * from the first one. It then picks a list, reference, enum or plain value view model, in that
 * order. It returns null when the property cannot be shown.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Enums;
using solroFen.Studio.Core.Contract.Extensions;
using solroFen.Studio.Core.Contract.Referencing;
using solroFen.Studio.Core.Contract.Selection;
using solroFen.Studio.Core.Entities;

namespace solroFen.Studio.Core.Properties;

public class PropertyBuilder
{
    /// <summary>
    /// Passed only to list view models.
    /// </summary>
    private readonly PropertyExplorerViewModel _explorer;
    private readonly IPropertyTemplateManager _templateManager;

    public PropertyBuilder(PropertyExplorerViewModel explorer, IPropertyTemplateManager templateManager)
    {
        _explorer = explorer;
        _templateManager = templateManager;
    }

    /// <summary>
    /// definitions and selectedElements must both be non-empty, because First() throws on an empty
    /// sequence.
    /// </summary>
    public PropertyViewModel? BuildProperty(IEnumerable<PropertyDefinition> definitions, ISelector selector,
        IEnumerable<IInspectable> selectedElements)
    {
        PropertyDefinition[] propertyDefinitions = definitions.ToArray();
        // An exclusive property is shown only when exactly one definition applies. For example,
        // two selected elements that each supply an exclusive definition give two definitions, and
        // the result is null.
        if (propertyDefinitions.Any(p => p.IsExclusive) && propertyDefinitions.Count() != 1)
        {
            return null;
        }

        var selectedElement = selectedElements.First();
        var propertyDefinition = propertyDefinitions.First();
        // An explicit Type on the definition wins. Reflection on the first selected element is
        // only the fallback, and the other elements are assumed to share its type.
        var propertyType = propertyDefinition.Type ?? GetTypeViaReflection(selectedElement, propertyDefinition);
        if (propertyType == null)
        {
            return null;
        }

        var propertyPath = propertyDefinition.PropertyPath;
        var propertyName = propertyDefinition.Name;
        var description = propertyDefinition.Description;
        var priority = propertyDefinition.Priority;
        var category = new PropertyCategory
        {
            Description = propertyDefinition.Category ?? Resources.Translations.General,
        };

        // The General category is used when Category is null or equals the General text. It gets
        // priority -1, and every other category uses the definition's CategoryPriority.
        category.Priority = category.Description == Resources.Translations.General ? -1 : propertyDefinition.CategoryPriority;
        // The row is enabled only if no definition is read-only. It is interactive or visible only
        // if every definition is.
        var isEnabled = propertyDefinitions.All(p => !p.IsReadOnly);
        var isInteractive = propertyDefinitions.All(p => p.IsInteractive);
        var isVisible = propertyDefinitions.All(p => p.IsVisible);
        var isVertical = propertyDefinition.IsVertical;
        var showLabel = propertyDefinition.ShowLabel;
        var elements = selectedElements.ToArray();
        var icon = propertyDefinition.Icon;
        // A named template takes precedence over lookup by type. The result is used here only to
        // decide whether a list type still falls back to the list view model.
        DataTemplate? template = null;
        if (propertyDefinition.PropertyTemplate != null)
        {
            template = _templateManager.GetTemplate(propertyDefinition.PropertyTemplate!);
        }
        else
        {
            template = _templateManager.GetTemplate(propertyType);
        }

        // A generic IList with no template and exactly one IInspectable type argument, such as
        // List<T> where T is IInspectable, becomes a list view model.
        if (template == null && propertyType.IsAssignableTo(typeof(IList)) && propertyType.IsGenericType)
        {
            var parameterTypes = propertyType.GetGenericArguments();
            if (parameterTypes is { Length: 1 } && parameterTypes[0].IsAssignableTo(typeof(IInspectable)))
            {
                // Lists cannot be edited across several definitions, so a multi-definition list
                // yields null.
                if (propertyDefinitions.Count() != 1)
                {
                    return null;
                }

                // A definition that is not a ListPropertyDefinition falls through to the
                // reference, enum and value checks below.
                if (propertyDefinitions.First() is ListPropertyDefinition childrenPropertyDefinition)
                {
                    return new ListPropertyViewModel(
                        _explorer,
                        selector,
                        _templateManager,
                        propertyPath,
                        propertyName,
                        description,
                        priority,
                        category,
                        propertyType,
                        elements,
                        showLabel,
                        isVertical,
                        isVisible,
                        isEnabled,
                        childrenPropertyDefinition,
                        icon);
                }
            }
        }

        // Reference types are checked before enum wrappers and plain values.
        if (propertyType.IsAssignableTo(typeof(IReference)))
        {
            return new ReferencePropertyViewModel(
                selector,
                _templateManager,
                propertyPath,
                propertyName,
                description,
                priority,
                category,
                propertyType,
                elements,
                showLabel,
                isVertical,
                isVisible,
                isEnabled,
                isInteractive,
                icon);
        }

        // The enum type is only known at runtime, so the generic view model is built through
        // Activator. The argument list must match an EnumPropertyViewModel<> constructor exactly,
        // or CreateInstance throws. A non-generic subtype with no type arguments falls through to
        // the value view model.
        if (propertyType.IsAssignableToGenericType(typeof(EnumViewModel<>)))
        {
            if (propertyType.GetGenericArguments() is { Length: > 0 } genericTypeArguments)
            {
                var enumType = genericTypeArguments[0];
                return Activator.CreateInstance(typeof(EnumPropertyViewModel<>).MakeGenericType(enumType), selector,
                    _templateManager, propertyPath, propertyName, description, priority, category, propertyType,
                    elements, showLabel, isVertical,
                    isVisible,
                    isEnabled, icon) as PropertyViewModel;
            }
        }

        // The default case is the only one that carries min, max, default value and the template
        // name.
        return new ValuePropertyViewModel(selector, _templateManager, propertyPath, propertyName, description,
            priority, category, propertyType, elements, showLabel, isVertical,
            isVisible,
            isEnabled,
            propertyDefinition.MinValue,
            propertyDefinition.MaxValue,
            propertyDefinition.DefaultValue,
            icon,
            propertyDefinition.PropertyTemplate);
    }

    /// <summary>
    /// Walks a dotted path such as "Items[2].Color". It takes Items, indexes element 2 when the
    /// value is an IList, then reads Color. It returns the runtime type of the final value, or,
    /// when that value is null, the declared type of the last property read. A missing property
    /// makes the result null.
    /// </summary>
    private Type? GetTypeViaReflection(IInspectable selectedElement, PropertyDefinition propertyDefinition)
    {
        PropertyInfo? propertyInfo = null;
        object? instance = selectedElement;
        foreach (var part in propertyDefinition.PropertyPath.Split('.'))
        {
            // An indexed part is expected in the form Name[index].
            if (part.EndsWith(']'))
            {
                int start = part.IndexOf('[');
                int end = part.IndexOf(']');
                string name = part[..start];
                string indexString = part[(start + 1)..end];
                // A non-numeric or out-of-range index leaves instance unchanged, so the next part
                // is resolved against the element that holds the list.
                if (int.TryParse(indexString, out var index))
                {
                    propertyInfo =
                        instance?.GetType().GetProperties().FirstOrDefault(p => p.Name == name);
                    if (propertyInfo?.GetValue(instance) is IList list && index >= 0 && index < list.Count)
                    {
                        instance = list[index];
                    }
                }
            }
            else
            {
                propertyInfo = instance?.GetType().GetProperty(part);
                instance = propertyInfo?.GetValue(instance);
            }
        }

        // The runtime type is preferred so that a property declared as an interface or base class
        // reports its concrete class to the checks in BuildProperty.
        var concreteType = instance?.GetType();
        concreteType ??= propertyInfo?.PropertyType;
        if (concreteType == null)
        {
            return null;
        }

        return concreteType;
    }
}
