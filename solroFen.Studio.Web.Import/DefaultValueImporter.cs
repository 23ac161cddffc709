/*
 * Builds an export default value from its JSON form, turning attribute names into domain
 * attributes of the class named by sourceClassBinding.
 */
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Json;

using JsonModel = solroFen.Studio.Web.Json.DefaultValue;
using ExportModel = solroFen.Studio.Web.Entities.DefaultValue;

namespace solroFen.Studio.Web.Import;

internal class DefaultValueImporter
{
    internal ExportModel ImportDefaultValue(JsonModel jsonDefaultValue, Solution solution, string sourceClassBinding)
    {
        var defaultValue = new ExportModel { Value = jsonDefaultValue.Value ?? string.Empty };

        var domainClass = solution.Classes.FirstOrDefault(c => c.Name == sourceClassBinding);
        // If no class has that name, the value is returned with only Value set, and a null JSON
        // value becomes an empty string.
        if (domainClass == null) return defaultValue;

        defaultValue.Attribute = domainClass.Attributes.FirstOrDefault(a => a.Name == jsonDefaultValue.Attribute);

        var referenceClass = defaultValue.Attribute?.ReferenceClass;
        // The reference attribute is looked up only on the class that the resolved attribute
        // references, and an unknown name leaves it unset.
        if (referenceClass != null && jsonDefaultValue.ReferenceAttribute != null)
        {
            defaultValue.ReferenceAttribute = referenceClass.Attributes.FirstOrDefault(a => a.Name == jsonDefaultValue.ReferenceAttribute);
        }

        return defaultValue;
    }
}
