/*
 * Builds the defaults map, keyed by domain class name, with one JSON class entry for each class
 * extension that has a domain class and is not excluded from the project.
 */
using System.Collections.Generic;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.Export.Workflow;
using solroFen.Studio.Mobile.Json;

namespace solroFen.Studio.Mobile.Export;

internal class DefaultsExporter
{
    private readonly AttributeExporter _attributeExporter;
    private readonly CustomPropertyExporter _customPropertyExporter;

    public DefaultsExporter(AttributeExporter attributeExporter, CustomPropertyExporter customPropertyExporter)
    {
        _attributeExporter = attributeExporter;
        _customPropertyExporter = customPropertyExporter;
    }

    internal Dictionary<string, Json.MobileClass> ExportDefaults(MobileProject project)
    {
        var jsonDefaults = new Dictionary<string, Json.MobileClass>();

        foreach (var mobileClass in project.ClassExtensions)
        {
            if (mobileClass.DomainClass is null || mobileClass.ExcludeFromProject)
            {
                continue;
            }

            Json.MobileClass jsonMobileClass = new()
            {
                DisplayName = mobileClass.Title
            };

            // Stored before the thumbnail and custom properties are filled in. A later extension
            // with the same domain class name replaces the earlier entry.
            jsonDefaults[mobileClass.DomainClass.Name] = jsonMobileClass;

            if (mobileClass.Thumbnail != null)
            {
                // The exported attribute text is prefixed with "this:".
                jsonMobileClass.Thumbnail = "this:" + _attributeExporter.Export(mobileClass.Thumbnail);
            }

            // Runs last, so a custom property whose name matches a public property of the JSON
            // class replaces the value set above.
            _customPropertyExporter.ExportCustomProperties(mobileClass.DomainClass, jsonMobileClass);
        }

        return jsonDefaults;
    }
}
