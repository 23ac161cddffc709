using solroFen.Studio.Core.Contract.Presentation;
using solroFen.Studio.Core.Contract.Referencing;
using solroFen.Studio.Core.Entities.Domain;

namespace solroFen.Studio.Core.DomainExplorer;

/// <summary>
/// Lets the user pick a domain class or attribute from the given ones in the choose wizard; a
/// canceled wizard selects nothing.
/// </summary>
public class DomainPresenter : IDomainPresenter
{
  public IEnumerable<DomainClass> PresentClassesForSelection(IEnumerable<DomainClass> classes) => Select(classes);

  public IEnumerable<DomainAttribute> PresentAttributesForSelection(IEnumerable<DomainAttribute> unusedAttributes) => Select(unusedAttributes);

  private static IEnumerable<T> Select<T>(IEnumerable<T> items) where T : Entities.Entity =>
    new EntitySelector<T>(() => items).SelectEntity(null).Result.OfType<T>();
}
