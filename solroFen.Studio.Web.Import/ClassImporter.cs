/*
 * Builds the solution's domain model from a JSON front-end config. Every class and attribute named
 * by workflow views, dashboard widgets and main-menu items is looked up in the solution and
 * created if absent. ImportClassesAsync first fetches the external classes into
 * _fetchClassesResult, then walks workflows, dashboards and menus. Each walker funnels into
 * ImportClass, ImportComplexAttribute and ImportDomainAttribute, which reuse existing entries by
 * exact name or else create new ones linked to the fetched external class or attribute of that
 * name. Actions with an endpoint are resolved through RouteImporter, and their default values are
 * imported against the class bound to the target view. Problems become ImportIssue entries that
 * are collected and returned.
 */
using solroFen.Studio.Core.Contract.Extensions;
using solroFen.Studio.Core.Contract.Internal.Classes;
using solroFen.Studio.Core.Contract.Issues.Import;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.Entities.External;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Web.Import.Resources;
using solroFen.Studio.Web.Import.Results;
using solroFen.Studio.Web.Import.WorkflowItems;
using solroFen.Studio.Web.Json;

namespace solroFen.Studio.Web.Import;

public class ClassImporter
{
    /// <summary>
    /// Source of external class metadata; its fetch result is what ImportClass and
    /// ImportDomainAttribute link newly created entries to.
    /// </summary>
    private IExternalClassManager _classManager;
    /// <summary>
    /// Holds the classes fetched by the latest ImportClassesAsync call. ImportClass matches new
    /// classes against it by name, so it has to be replaced before any walker runs.
    /// </summary>
    private FetchClassesResult _fetchClassesResult;
    /// <summary>
    /// Turns an action's endpoint and mode into RouteImportData, whose View supplies the class that
    /// a default value belongs to.
    /// </summary>
    private readonly RouteImporter _routeImporter;

    public ClassImporter(IExternalClassManager classManager,
                         Config config)
    {
        this._classManager = classManager;
        this._fetchClassesResult = new FetchClassesResult(new Exception());
        this._routeImporter = new RouteImporter(config);
    }

    public async Task<ImportIssue[]> ImportClassesAsync(Config jsonConfig,
                                                        Solution solution,
                                                        CancellationToken token,
                                                        IProgress<double> progress = null)
    {
        var issues = new List<ImportIssue>();

        // The fetch must finish before the walks below, because ImportClass reads
        // _fetchClassesResult whenever it creates a class. The token and progress are passed only
        // to the fetch.
        _fetchClassesResult = await _classManager.FetchClassesAsync(solution, token, progress);

        // Workflows, dashboards and menus are walked in this order. Created classes and attributes
        // are added to the solution, so later walks find and reuse what earlier ones made.
        foreach (var workflow in jsonConfig.Workflows)
        {
            issues.AddRange(ImportClassesAndAttributesFromWorkflow(solution, workflow));
        }
        foreach (var dashboard in jsonConfig.Dashboards)
        {
            issues.AddRange(ImportClassesAndAttributesFromDashboard(solution, dashboard));
        }
        // Menus and its Main list are both optional; if either is null, no menu is walked.
        foreach (var menuItem in jsonConfig.Menus?.Main ?? new List<MenuItem>())
        {
            issues.AddRange(ImportClassesAndAttributesOfMenuItem(solution, menuItem));
        }

        return issues.ToArray();
    }

    private ImportIssue[] ImportClassesAndAttributesFromWorkflow(Solution solution,
                                                                 Workflow workflow)
    {
        var issues = new List<ImportIssue>();

        // Each entry's Value is a view; the views are handled independently and their issues
        // concatenated.
        foreach (var view in workflow.Views)
        {
            issues.AddRange(ImportClassesAndAttributesFromView(view.Value, solution));
        }

        return issues.ToArray();
    }

    private ImportIssue[] ImportClassesAndAttributesFromDashboard(Solution solution,
                                                                  Dashboard dashboard)
    {
        var issues = new List<ImportIssue>();

        foreach (var widget in dashboard.Widgets)
        {
            // A widget may carry a chart, a tile group, both or neither; each part that is present
            // is imported.
            if (widget.Chart != null)
            {
                issues.AddRange(ImportClassesAndAttributesFromChart(widget.Chart, solution));
            }
            if (widget.TileGroup != null)
            {
                foreach (var tile in widget.TileGroup.Tiles)
                {
                    issues.AddRange(ImportClassesAndAttributesOfTile(tile, solution));
                }
            }
        }

        return issues.ToArray();
    }

    private ImportIssue[] ImportClassesAndAttributesOfMenuItem(Solution solution,
                                                               MenuItem menuItem)
    {
        var issues = new List<ImportIssue>();

        // Menu items without an endpoint carry nothing to import themselves, but their children are still walked.
        if (menuItem.Action?.Endpoint == null)
        {
            foreach (var childMenuItem in menuItem.Children)
            {
                issues.AddRange(ImportClassesAndAttributesOfMenuItem(solution, childMenuItem));
            }
            return issues.ToArray();
        }

        // The action is resolved with an empty string as the second argument, as for tiles and
        // activators. The resulting route data is handed to every default value so each can find
        // the class bound to the view the action opens.
        var routeImportData = _routeImporter.ImportRouteData(menuItem.Action.Endpoint,
                                                             string.Empty,
                                                             menuItem.Action.Mode);

        foreach (var defaultValue in menuItem.Action.DefaultValues)
        {
            issues.AddRange(ImportClassAndAttributesOfDefaultValue(defaultValue, solution, routeImportData));
        }
        // Children are walked recursively, so nested menus contribute their issues too.
        foreach (var childMenuItem in menuItem.Children)
        {
            issues.AddRange(ImportClassesAndAttributesOfMenuItem(solution, childMenuItem));
        }

        return issues.ToArray();
    }

    private ImportIssue[] ImportClassesAndAttributesFromView(View view,
                                                             Solution solution)
    {
        var issues = new List<ImportIssue>();

        // Only List, Form, TabBar and Wizard views are imported; any other view type yields no
        // issues. Each branch returns early when the view has no binding, because attributes
        // cannot be placed without a bound class.
        if (view is List listView)
        {
            if (string.IsNullOrWhiteSpace(listView.Binding))
            {
                return issues.ToArray();
            }

            var boundClass = ImportClass(listView.Binding, solution);

            // Title, sort field and row activators are resolved against the list's bound class;
            // default values of activators are resolved against the classes of their target views.
            issues.AddRange(ImportTitleAttributes(listView.Topbar?.Title, boundClass));
            issues.AddRange(ImportSortFieldAttribute(listView.SortField, boundClass));
            issues.AddRange(ImportClassesAndAttributesOfActivators(listView,
                                                                   solution,
                                                                   boundClass));
            issues.AddRange(ImportClassesAndAttributesOfBarActivators(listView, solution));

            // Columns without an attribute are skipped. A dotted column attribute can create
            // intermediate attributes and reference classes along its path.
            foreach (var tableHeader in listView.Columns)
            {
                if (tableHeader.Attribute == null)
                {
                    continue;
                }
                var complexAttributeResult = ImportComplexAttribute(tableHeader.Attribute,
                                                                    boundClass);
                issues.AddRange(complexAttributeResult.Issues);

                if (tableHeader.ColorAttribute != null)
                {
                    var complexColorAttributeResult = ImportComplexAttribute(tableHeader.ColorAttribute,
                                                                             boundClass);
                    issues.AddRange(complexColorAttributeResult.Issues);

                    // ImportedAttributes holds only the segments that resolved, so [^2] is the
                    // attribute just before the last one. Its ReferenceClass is the class the
                    // final segment was imported on. Example: 'customer.name' gives [customer,
                    // name], and the catalog columns are then imported on customer's reference
                    // class. This is reached only when the column also has a ColorAttribute.
                    if (complexAttributeResult.ImportedAttributes.Count >= 2 &&
                        complexAttributeResult.ImportedAttributes[^2]
                                              .ReferenceClass is { } referenceClass)
                    {
                        issues.AddRange(ImportCatalogColumnAttributes(tableHeader, referenceClass));
                    }
                }
            }
        }
        else if (view is Form formView)
        {
            if (string.IsNullOrWhiteSpace(formView.Binding))
            {
                return issues.ToArray();
            }

            var boundClass = ImportClass(formView.Binding, solution);

            issues.AddRange(ImportTitleAttributes(formView.Topbar?.Title, boundClass));
            issues.AddRange(ImportClassesAndAttributesOfBarActivators(formView, solution));

            // The rows of all sections are flattened into one sequence and handled like list
            // columns.
            foreach (var formRow in formView.Sections.SelectMany((s) => s.Rows))
            {
                if (formRow.Attribute == null)
                {
                    continue;
                }
                var complexAttributeResult = ImportComplexAttribute(formRow.Attribute,
                                                                    boundClass);
                issues.AddRange(complexAttributeResult.Issues);

                if (formRow.ColorAttribute != null)
                {
                    var complexColorAttributeResult = ImportComplexAttribute(formRow.ColorAttribute,
                                                                             boundClass);
                    issues.AddRange(complexColorAttributeResult.Issues);

                    // The same rule as for list columns applies: catalog columns belong to the
                    // reference class of the second-to-last imported attribute.
                    if (complexAttributeResult.ImportedAttributes.Count >= 2 &&
                        complexAttributeResult.ImportedAttributes[^2]
                                              .ReferenceClass is { } referenceClass)
                    {
                        issues.AddRange(ImportCatalogColumnAttributes(formRow, referenceClass));
                    }
                }
            }
        }
        else if (view is TabBar tabView)
        {
            if (string.IsNullOrWhiteSpace(tabView.Binding))
            {
                return issues.ToArray();
            }

            // For tab views, this branch reads only each tab's attribute, which is imported
            // against the bound class.
            var boundClass = ImportClass(tabView.Binding, solution);

            issues.AddRange(ImportTabAttributes(tabView.Children, boundClass, solution));
        }
        else if (view is Wizard wizardView)
        {
            if (string.IsNullOrWhiteSpace(wizardView.Binding))
            {
                return issues.ToArray();
            }

            var boundClass = ImportClass(wizardView.Binding, solution);

            // Wizard pages are handled like tabs: each page's attribute is imported on the
            // wizard's bound class.
            issues.AddRange(ImportPageAttributes(wizardView.Children, boundClass, solution));
        }

        return issues.ToArray();
    }

    private IEnumerable<ImportIssue> ImportCatalogColumnAttributes(IReferencePickerSource source,
                                                                   DomainClass boundClass)
    {
        var issues = new List<ImportIssue>();

        // A null CatalogColumns list is treated as empty. Each column attribute may be a dotted
        // path starting at the given class.
        foreach (var column in source.CatalogColumns ?? [])
        {
            if (column.Attribute == null)
            {
                continue;
            }

            var complexAttributeResult = ImportComplexAttribute(column.Attribute, boundClass);
            issues.AddRange(complexAttributeResult.Issues);
        }

        return issues;
    }

    private ImportIssue[] ImportClassesAndAttributesFromChart(Chart chart,
                                                              Solution solution)
    {
        var issues = new List<ImportIssue>();

        // Charts without a binding are skipped entirely, including their list header activators.
        if (string.IsNullOrWhiteSpace(chart.Binding))
        {
            return [];
        }
        var boundClass = ImportClass(chart.Binding, solution);

        // Filter, color and both axes are dotted attribute paths on the chart's bound class;
        // ImportChartAttribute ignores empty ones.
        issues.AddRange(ImportChartAttribute(chart.FilterAttribute, boundClass));
        issues.AddRange(ImportChartAttribute(chart.ColorAttribute, boundClass));
        issues.AddRange(ImportChartAttribute(chart.XAxis, boundClass));
        issues.AddRange(ImportChartAttribute(chart.YAxis, boundClass));
        issues.AddRange(ImportClassesAndAttributesOfChartHeader(chart.ListHead, solution));

        return issues.ToArray();
    }

    private ImportIssue[] ImportClassesAndAttributesOfTile(Tile tile,
                                                           Solution solution)
    {
        var issues = new List<ImportIssue>();

        // A tile without an endpoint has no target view, so its default values would have no class
        // to bind to and are skipped.
        if (tile.Action.Endpoint == null)
        {
            return issues.ToArray();
        }

        var routeImportData = _routeImporter.ImportRouteData(tile.Action.Endpoint,
                                                             string.Empty,
                                                             tile.Action.Mode);

        foreach (var defaultValue in tile.Action.DefaultValues)
        {
            issues.AddRange(ImportClassAndAttributesOfDefaultValue(defaultValue, solution, routeImportData));
        }


        return issues.ToArray();
    }

    private ImportIssue[] ImportChartAttribute(string? filterAttribute,
                                               DomainClass boundClass)
    {
        if (string.IsNullOrEmpty(filterAttribute))
        {
            return [];
        }

        var complexAttributeResult = ImportComplexAttribute(filterAttribute, boundClass);

        return complexAttributeResult.Issues.ToArray();
    }

    private ImportIssue[] ImportClassesAndAttributesOfChartHeader(ChartHeader listHead,
                                                                  Solution solution)
    {
        var issues = new List<ImportIssue>();

        // Chart header activators contribute only default values; those without an endpoint are
        // skipped.
        foreach (var activator in listHead.Activators)
        {
            if (activator.Action?.Endpoint == null)
            {
                continue;
            }

            var routeImportData = _routeImporter.ImportRouteData(activator.Action.Endpoint,
                                                                 string.Empty,
                                                                 activator.Action.Mode);

            foreach (var defaultValue in activator.Action?.DefaultValues ?? [])
            {
                issues.AddRange(ImportClassAndAttributesOfDefaultValue(defaultValue, solution, routeImportData));
            }
        }

        return issues.ToArray();
    }

    private ImportIssue[] ImportSortFieldAttribute(string? sortField,
                                                   DomainClass boundClass)
    {
        var issues = new List<ImportIssue>();

        if (string.IsNullOrEmpty(sortField))
        {
            return issues.ToArray();
        }

        // The sort field goes through ImportDomainAttribute directly, so a dotted value is treated
        // as one attribute name on the bound class rather than as a path.
        issues.AddRange(ImportDomainAttribute(sortField, boundClass).Issues);

        return issues.ToArray();
    }

    private ImportIssue[] ImportTitleAttributes(List<TitleElement>? titleElements,
                                                DomainClass boundClass)
    {
        var issues = new List<ImportIssue>();

        if (titleElements == null)
        {
            return [];
        }
        foreach (var titleElement in titleElements)
        {
            // Only elements typed "attribute" name an attribute, and their text is treated as a
            // dotted path; other element types are left alone.
            if (titleElement.Type == "attribute" && titleElement.Text != null)
            {
                issues.AddRange(ImportComplexAttribute(titleElement.Text, boundClass).Issues);
            }
        }

        return issues.ToArray();
    }

    private ImportIssue[] ImportTabAttributes(List<Tab>? children,
                                              DomainClass boundClass,
                                              Solution solution)
    {
        var issues = new List<ImportIssue>();

        if (children == null)
        {
            return [];
        }

        foreach (var tab in children)
        {
            // Tabs without an attribute are skipped; the others are imported as dotted paths on
            // the bound class.
            if (tab.Attribute != null)
            {
                issues.AddRange(ImportComplexAttribute(tab.Attribute, boundClass).Issues);
            }
        }

        return issues.ToArray();
    }

    private ImportIssue[] ImportPageAttributes(List<Page> children,
                                               DomainClass boundClass,
                                               Solution solution)
    {
        var issues = new List<ImportIssue>();

        if (children == null)
        {
            return [];
        }
        foreach (var tab in children)
        {
            if (tab.Attribute != null)
            {
                issues.AddRange(ImportComplexAttribute(tab.Attribute, boundClass).Issues);
            }
        }

        return issues.ToArray();
    }

    private ImportIssue[] ImportClassesAndAttributesOfBarActivators(BarView view,
                                                                    Solution solution)
    {
        var issues = new List<ImportIssue>();

        // Topbar and viewbar are each optional; their activators are merged into one sequence,
        // topbar first.
        var activators = (view.Topbar?.Activators ?? []).Concat(view.Viewbar?.Activators ?? []);

        foreach (var activator in activators)
        {
            if (activator.Action?.Endpoint == null)
            {
                continue;
            }

            var routeImportData = _routeImporter.ImportRouteData(activator.Action.Endpoint,
                                                                 string.Empty,
                                                                 activator.Action.Mode);

            foreach (var defaultValue in activator.Action?.DefaultValues ?? [])
            {
                issues.AddRange(ImportClassAndAttributesOfDefaultValue(defaultValue, solution, routeImportData));
            }
        }

        return issues.ToArray();
    }

    private ImportIssue[] ImportClassesAndAttributesOfActivators(List view,
                                                                 Solution solution,
                                                                 DomainClass boundClass)
    {
        var issues = new List<ImportIssue>();

        foreach (var activator in view.Activators)
        {
            // The handle attribute is imported as a single name on the list's bound class, even
            // when the activator has no endpoint.
            if (activator.Action?.HandleAttribute != null)
            {
                issues.AddRange(ImportDomainAttribute(activator.Action.HandleAttribute, boundClass).Issues);
            }
            if (activator.Action?.Endpoint == null)
            {
                continue;
            }

            var routeImportData = _routeImporter.ImportRouteData(activator.Action.Endpoint,
                                                                 string.Empty,
                                                                 activator.Action.Mode);

            foreach (var defaultValue in activator.Action?.DefaultValues ?? [])
            {
                issues.AddRange(ImportClassAndAttributesOfDefaultValue(defaultValue, solution, routeImportData));
            }
        }

        return issues.ToArray();
    }

    private ImportIssue[] ImportClassAndAttributesOfDefaultValue(DefaultValue defaultValue,
                                                                 Solution solution,
                                                                 RouteImportData? routeImportData)
    {
        var issues = new List<ImportIssue>();
        
        // The default value belongs to the view the action opens, not the view that holds the
        // action. Route data without a databound view, or a view without a binding, leaves nothing
        // to import.
        if (routeImportData?.View is not DataboundView databoundView)
        {
            return issues.ToArray();
        }
        if (databoundView.Binding == null)
        {
            return issues.ToArray();
        }
        if (string.IsNullOrWhiteSpace(defaultValue.Attribute))
        {
            return issues.ToArray();
        }

        // The target view's class is looked up or created like any other bound class.
        var boundClass = ImportClass(databoundView.Binding, solution);

        var domainAttributeResult = ImportDomainAttribute(defaultValue.Attribute, boundClass);
        issues.AddRange(domainAttributeResult.Issues);
        var domainAttribute = domainAttributeResult.Result;

        // A reference attribute names an attribute on the class that the default value's attribute
        // points to. It is imported only when that attribute has a ReferenceClass, whether it
        // already had one or got one from its external attribute. Example: Attribute 'customer'
        // with ReferenceAttribute 'id' imports 'id' on customer's reference class.
        if (domainAttribute != null && domainAttribute.ReferenceClass != null && !string.IsNullOrWhiteSpace(defaultValue.ReferenceAttribute))
        {
            issues.AddRange(ImportDomainAttribute(defaultValue.ReferenceAttribute, domainAttribute.ReferenceClass).Issues);
        }

        return issues.ToArray();
    }

    private DomainClass ImportClass(string className,
                                    Solution solution)
    {
        // Names are compared with ==, so matching is exact and case-sensitive. An existing class
        // is returned untouched, even if it has no ExternalClass.
        var domainClass = solution.Classes.FirstOrDefault((c) => c.Name == className);

        if (domainClass != null)
        {
            return domainClass;
        }

        // A new class is linked to the fetched external class of the same name, or gets a null
        // ExternalClass when none matches. Adding it to the solution lets later calls with the
        // same name reuse it instead of creating duplicates.
        domainClass = new DomainClass(solution)
                      {
                          Name = className,
                          ExternalClass = _fetchClassesResult.Classes.FirstOrDefault((c) => c.Name == className),
                      };
        solution.Classes.Add(domainClass);

        return domainClass;
    }

    /// <summary>
    /// Resolves a dot-separated path by walking reference classes. Example: 'customer.address.city'
    /// on Order imports customer on Order, address on customer's reference class, and city on
    /// address's reference class. Each resolved segment is appended to ImportedAttributes in path
    /// order, and all issues are collected.
    /// </summary>
    private ImportComplexAttributeResult ImportComplexAttribute(string attributeName,
                                                                DomainClass owningClass)
    {
        var importResult = new ImportComplexAttributeResult();
        var referenceClass = owningClass;

        // A name without dots yields one segment, so the loop below does nothing and the name is
        // imported directly on the owning class.
        var attributeNameSegments = attributeName.Split('.');

        foreach (var segment in attributeNameSegments.SkipLast(1))
        {
            var domainAttributeResult = ImportDomainAttribute(segment, referenceClass);

            if (domainAttributeResult.Result != null)
            {
                importResult.ImportedAttributes.Add(domainAttributeResult.Result);
            }

            importResult.Issues.AddRange(domainAttributeResult.Issues);

            // When a segment fails, referenceClass stays as it was, so the next segment is
            // imported on the same class as the failed one.
            var domainAttribute = domainAttributeResult.Result;

            if (domainAttribute != null)
            {
                // if there is no reference class, generate a new one.
                domainAttribute.ReferenceClass ??= GenerateReferenceClass(domainAttribute, referenceClass);
                referenceClass = domainAttribute.ReferenceClass;
            }
        }

        // The last segment is imported on the class the walk has reached, and no reference class
        // is generated for it.
        var lastDomainAttributeResult = ImportDomainAttribute(attributeNameSegments.Last(), referenceClass);
        if (lastDomainAttributeResult.Result != null)
        {
            importResult.ImportedAttributes.Add(lastDomainAttributeResult.Result);
        }
        importResult.Issues.AddRange(lastDomainAttributeResult.Issues);

        return importResult;
    }

    private Results.NullableImportResult<DomainAttribute?> ImportDomainAttribute(string attributeName,
                                                                                 DomainClass owningClass)
    {
        // A '>' marks subclass syntax, which is not supported here. No attribute is created; a
        // warning built from the NoSubclassSyntax text is returned instead.
        if (attributeName.Contains('>'))
        {
            return new NullableImportResult<DomainAttribute?>(null,
                                                              new[]
                                                              {
                                                                  (ImportIssue) new ImportWarning(string.Format(Translations.NoSubclassSyntax,
                                                                                                                attributeName)),
                                                              });
        }

        // Existing attributes are matched by exact name, within the owning class only.
        var domainAttribute = owningClass.Attributes.FirstOrDefault((a) =>
                                                                        a.Name == attributeName);

        if (domainAttribute != null)
        {
            return new NullableImportResult<DomainAttribute?>(domainAttribute);
        }

        // The new attribute is linked to the owning class's external attribute of the same name,
        // when the class has an external class that has such an attribute.
        domainAttribute = new DomainAttribute(owningClass)
                          {
                              Name = attributeName,
                              ExternalAttribute = owningClass.ExternalClass?.Attributes
                                                             .FirstOrDefault((a) =>
                                                                                 a.Name == attributeName)
                          };

        // When the external attribute names a reference class, that class is imported, and created
        // if missing. Dotted paths through this attribute then follow the external model instead
        // of generating a class.
        if (!string.IsNullOrWhiteSpace(domainAttribute.ExternalAttribute?.ReferenceClassName))
        {
            domainAttribute.ReferenceClass = ImportClass(domainAttribute.ExternalAttribute.ReferenceClassName, owningClass.Solution);
        }

        // The attribute is added only after its reference class is set, so it is complete when
        // later lookups find it.
        owningClass.Attributes.Add(domainAttribute);

        return new NullableImportResult<DomainAttribute?>(domainAttribute);
    }

    /// <summary>
    /// Builds a class name from the owning class and the attribute. Example: attribute
    /// 'ref_address' on class 'Customer' drops 'ref_', passes 'address' through Capitalize, and
    /// yields 'Customer_' followed by that result. An attribute without the prefix keeps its whole
    /// name. ImportClass then reuses a class of that name or creates it, so repeated paths map to
    /// the same class.
    /// </summary>
    private DomainClass GenerateReferenceClass(DomainAttribute domainAttribute,
                                               DomainClass owningClass)
    {
        var name = domainAttribute.Name;

        if (name.StartsWith("ref_"))
        {
            name = name[4..];
        }

        name = name.Capitalize();

        name = owningClass.Name + "_" + name;

        return ImportClass(name, owningClass.Solution);
    }
}
