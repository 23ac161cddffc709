using System.Windows.Controls;
using solroFen.Studio.Core.Contract.Enums;

namespace solroFen.Studio.Core.Properties;

/// <summary>Bietet die Viewmodelbasis für Eigenschaften mit Enumerationen.</summary>
/// <param name="factory">Gibt an, wie ein <see cref="EnumItem{T}"/>-Objekt erstellt werden soll.</param>
/// <param name="filter">Gibt an, welche Werte berücksichtigt werden sollen und welche nicht.</param>
/// <typeparam name="T">Der Typ der Enumeration.</typeparam>
class PropertyEnumViewModel<T>(Func<T, EnumItem<T>>? factory = null, Predicate<T>? filter = null, DataTemplateSelector? selector = null) : EnumViewModel<T>(factory, filter, selector) where T : struct, Enum;
