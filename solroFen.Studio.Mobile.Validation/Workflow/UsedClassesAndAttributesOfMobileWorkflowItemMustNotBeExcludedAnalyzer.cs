/*
 * Uses reflection to check a mobile workflow item's public properties that are typed as a domain
 * class, domain attribute or complex attribute, and reports an error if the referenced class or
 * attribute is excluded from the item's mobile project. Each check helper searches the project's
 * class extensions. An attribute counts as excluded when its owning class is excluded or when its
 * own attribute extension is excluded, and a complex attribute counts as excluded when any of its
 * parts is. The helper that finds an exclusion stores the property name in DynamicPropertyName,
 * which PropertyName returns, and evaluation stops at that first hit.
 */
using System.Reflection;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.Validation.Properties;

namespace solroFen.Studio.Mobile.Validation.Workflow;

/// <summary>
/// An analyzer that checks if DomainClasses and attributes of the MobileWorkflowItem are excluded and raises an error.
/// </summary>
internal class UsedClassesAndAttributesOfMobileWorkflowItemMustNotBeExcludedAnalyzer
  : Analyzer<MobileWorkflowItem>
{
  /// <summary>
  /// Starts empty and is written only by a check helper that finds an exclusion, so after a valid
  /// evaluation it keeps whatever name an earlier run left.
  /// </summary>
  private string DynamicPropertyName { get; set; } = string.Empty;

  /// <inheritdoc/>
  public override string Id => "MWF0026";

  /// <inheritdoc/>
  public override Severity Severity => Severity.Error;

  /// <inheritdoc/>
  public override string PropertyName => DynamicPropertyName;

  /// <inheritdoc/>
  protected override async Task<ValidationResult> EvaluateAsync(MobileWorkflowItem target, EntityCache context)
  {
    // Yields once so the reflection work runs as a continuation instead of synchronously inside
    // the caller.
    await Task.Yield();

    // GetProperties does not guarantee an order, so when several properties reference excluded
    // items, which one is reported can vary.
    PropertyInfo[] properties = target.GetType().GetProperties();

    foreach (PropertyInfo property in properties)
    {
      // The type match is exact, so a property declared with a subtype of these three types is not
      // examined.
      if (property.PropertyType == typeof(Core.Entities.Domain.DomainClass)
          || property.PropertyType == typeof(Core.Entities.Domain.DomainAttribute)
          || property.PropertyType == typeof(Core.Entities.Domain.ComplexAttribute))
      {
        // A null value matches none of the patterns below and is skipped.
        object? value = property.GetValue(target);

        if (value is DomainClass domainClass)
        {
          // Returning here means the remaining properties are not checked once one error is found.
          ValidationResult? validationResult = CheckDomainClass(target.MobileProject, domainClass, property.Name);
          if (validationResult != null)
          {
            return validationResult;
          }
        }

        if (value is Core.Entities.Domain.DomainAttribute domainAttribute)
        {
          ValidationResult? validationResult = CheckDomainAttribute(target.MobileProject, domainAttribute, property.Name);
          if (validationResult != null)
          {
            return validationResult;
          }
        }

        if (value is Core.Entities.Domain.ComplexAttribute complexAttribute)
        {
          ValidationResult? validationResult = CheckComplexAttribute(target.MobileProject, complexAttribute, property.Name);
          if (validationResult != null)
          {
            return validationResult;
          }
        }
      }
    }

    return ValidationResult.ValidResult;
  }

  private ValidationResult? CheckDomainClass(MobileProject project, DomainClass domainClass, string propertyName)
  {
    // The class counts as excluded only when an extension for this exact class has
    // ExcludeFromProject set, so an extension without the flag does not trigger the error.
    if (project.ClassExtensions.Any(c => c.DomainClass == domainClass && c.ExcludeFromProject))
    {
      DynamicPropertyName = propertyName;
      return new ValidationResult("")
      {
        Message = string.Format(Translations.SelectedClassIsExcludedMessage, domainClass.Name),
        PropertyMessage = Translations.SelectedClassIsExcludedPropertyMessage,
      };
    }

    return null;
  }

  private ValidationResult? CheckDomainAttribute(MobileProject project, Core.Entities.Domain.DomainAttribute domainAttribute, string propertyName)
  {
    // The second test searches the attribute extensions of every class extension, not only the
    // extension of the owning class.
    if (project.ClassExtensions.Any(c => c.DomainClass == domainAttribute.OwningClass && c.ExcludeFromProject)
        || project.ClassExtensions.Any(c => c.Attributes.Any(a => a.DomainAttribute == domainAttribute && a.ExcludeFromProject)))
    {
      DynamicPropertyName = propertyName;
      return new ValidationResult("")
      {
        Message = string.Format(Translations.SelectedAttributeIsExcludedMessage, domainAttribute.Name),
        PropertyMessage = Translations.SelectedAttributeIsExcludedPropertyMessage,
      };
    }

    return null;
  }

  private ValidationResult? CheckComplexAttribute(MobileProject project, Core.Entities.Domain.ComplexAttribute complexAttribute, string propertyName)
  {
    // Parts are tested in order and the first excluded part is named together with the complex
    // attribute. An empty parts list yields null.
    foreach (Core.Entities.Domain.DomainAttribute attributePart in complexAttribute.Attributes)
    {
      if (project.ClassExtensions.Any(c => c.DomainClass == attributePart.OwningClass && c.ExcludeFromProject)
          || project.ClassExtensions.Any(c => c.Attributes.Any(a => a.DomainAttribute == attributePart && a.ExcludeFromProject)))
      {
        DynamicPropertyName = propertyName;
        return new ValidationResult("")
        {
          Message = string.Format(
              Translations.SelectedComplexAttributeIsExcludedMessage,
              attributePart.Name,
              complexAttribute.Name),
          PropertyMessage = string.Format(
              Translations.SelectedComplexAttributeIsExcludedPropertyMessage,
              attributePart.Name),
        };
      }
    }

    return null;
  }
}
