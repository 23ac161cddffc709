/*
 * Flags a "defaultValues" custom property on entities that own a route in autocomplete or
 * dynamic-search mode, provided its string value parses as a JSON array. The fix moves that array
 * into the owner's built-in default values. To get the attributes to bind, the fix needs a
 * databound view. It uses the route's outgoing item when the route has no endpoint. Otherwise it
 * uses the view named by the endpoint, found in the first .swf workflow that the repository loads.
 * The custom property is removed only after every array entry has been processed without an
 * exception.
 */
using Newtonsoft.Json.Linq;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Web.Contract;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Entities.Interfaces;
using solroFen.Studio.Web.Validation.Properties;

namespace solroFen.Studio.Web.Validation.Workflow
{
    /// <summary>
    /// Represents an analyzer that checks whether a custom property is not only obsolete but unnecessary as well since the product contains support for the corresponding feature as well.
    /// Fires SWF0035.
    /// </summary>
    internal class CustomPropertyDefaultValuesObsoleteAnalyzer : Analyzer<EditorEntity>
    {
        // Local fields ------------------------------

        private readonly IWebWorkflowRepository _repository;

        // Constructors ------------------------------

        /// <summary>
        /// Initializes a new instance of the <see cref="CustomPropertyDefaultValuesObsoleteAnalyzer" /> class.
        /// </summary>
        /// <param name="repository">The repository used to load workflows.</param>
        public CustomPropertyDefaultValuesObsoleteAnalyzer(IWebWorkflowRepository repository)
        {
            _repository = repository;
        }

        // Public properties ------------------------------

        public override string Id => "SWF0035";
        public override Severity Severity => Severity.Warning;
        public override string PropertyName => "defaultValues";

        /// <summary>
        /// Creates a <see cref="ValidationResult" /> from the specified target entity, based on the analyzer's internal evaluation logic.
        /// </summary>
        /// <param name="target">The target entity to analyze.</param>
        /// <param name="context">The cache for already analyzed entities.</param>
        /// <returns>
        /// The validation result.
        /// </returns>
        protected override async Task<ValidationResult> EvaluateAsync(EditorEntity target, EntityCache context)
        {
            // Yields first, so the rest of the check runs as a continuation instead of
            // synchronously inside the caller's call.
            await Task.Yield();

            // Entities that do not own a route are never flagged, whatever custom properties they
            // carry.
            if (target is not IRouteOwner owner) return ValidationResult.ValidResult;

            switch (owner.RouteMode)
            {
                case RouteMode.AutoComplete:
                case RouteMode.DynamicSearch:
                    // Matches the exact name "defaultValues" and looks only at the first such
                    // property.
                    var cp = target.CustomProperties.FirstOrDefault(cp => cp.Name == PropertyName);
                    if (cp == null) return ValidationResult.ValidResult;
                    // Null or non-string values pass without a warning.
                    if (cp.Value is not string value) return ValidationResult.ValidResult;

                    try
                    {
                        // Parsing serves only as a test: any array, even "[]", is flagged, while
                        // an object such as "{}" or malformed text throws and counts as valid.
                        JArray.Parse(value);
                        return new ValidationResult(String.Empty)
                        {
                            Message = String.Format(Translations.CustomPropertyCanBeRemoved, target.Name, PropertyName),
                            PropertyMessage = String.Format(Translations.CustomPropertyIsObsolete, PropertyName)
                        };
                    }
                    catch (Exception)
                    {
                        return ValidationResult.ValidResult;
                    }

                default:
                    return ValidationResult.ValidResult;
            }
        }

        /// <summary>
        /// Gets a value that defines the default fix for the validation issue, and null if there is no available fix.
        /// </summary>
        /// <value>The default fix for the validation issue.</value>
        public override Action<EditorEntity> Fix
        {
            get
            {
                // Because Action cannot return a task, everything after the repository await
                // finishes after the caller's call has already returned.
                return async target =>
                {
                    DataboundView view = null;
                    if (target is IRouteOwner owner)
                    {
                        var cp = target.CustomProperties.FirstOrDefault(cp => cp.Name == PropertyName);
                        if (cp == null) return;
                        var rawValue = cp.Value;
                        if (rawValue is not string value) return;

                        // A route without an endpoint uses its outgoing item; if that item is not
                        // a DataboundView, view stays null and nothing changes.
                        if (owner is Route route && route.Endpoint == null)
                        {
                            view = route.OutgoingItem as DataboundView;
                        }
                        else
                        {
                            var endpoint = owner.Endpoint;
                            if (endpoint == null) return;

                            // Takes the first file asset whose Id ends in ".swf", ignoring case,
                            // so "Main.SWF" matches too.
                            var asset = target.Project.AllItems.OfType<FileAsset>().FirstOrDefault(f => f.Id.EndsWith(".swf", StringComparison.OrdinalIgnoreCase));
                            if (asset == null) return;

                            var workflow = await _repository.LoadWorkflowAsync(asset);
                            if (workflow == null) return;

                            // The view must match the endpoint's ViewName exactly; no match leaves
                            // the property untouched.
                            view = workflow.Items.OfType<DataboundView>().FirstOrDefault(v => v.Name == endpoint.ViewName);
                        }

                        // Without a view binding there are no attributes to resolve, so the custom
                        // property is kept.
                        if (view?.Binding != null)
                        {
                            try
                            {
                                foreach (var jToken in JArray.Parse(value))
                                {
                                    // Array elements that are not objects, such as bare strings or
                                    // numbers, are skipped.
                                    if (jToken is JObject jObject)
                                    {
                                        var attributeName = jObject.Value<string>("attribute");
                                        var referenceAttributeName = jObject.Value<string>("referenceAttribute");
                                        // A missing "value" becomes an empty string, while a
                                        // missing attribute name stays null and will not match any
                                        // bound attribute.
                                        var singleValue = jObject.Value<string>("value") ?? String.Empty;

                                        // Pairs are compared by name. For example,
                                        // {"attribute":"Status"} is skipped when the owner already
                                        // has a default for Status with no reference attribute.
                                        if (!owner.DefaultValues.Any(d => d.Attribute?.Name == attributeName && d.ReferenceAttribute?.Name == referenceAttributeName))
                                        {
                                            var attribute = view.Binding.Attributes.FirstOrDefault(a => a.Name == attributeName) ?? null;
                                            // The reference attribute is null when the attribute
                                            // has no reference class or no matching name; the
                                            // default is still added with a null reference.
                                            var referenceAttribute = attribute?.ReferenceClass?.Attributes.FirstOrDefault(a => a.Name == referenceAttributeName);

                                            // Entries naming an unknown attribute are dropped
                                            // silently, yet the property is still removed
                                            // afterwards.
                                            if (attribute != null)
                                            {
                                                var defaultValue = new DefaultValue
                                                {
                                                    Attribute = attribute,
                                                    ReferenceAttribute = referenceAttribute,
                                                    Value = singleValue
                                                };
                                                owner.DefaultValues.Add(defaultValue);
                                            }
                                        }
                                    }
                                }

                                // Reached only when parsing and every addition succeed; an
                                // exception keeps the property and any defaults already added.
                                target.CustomProperties.Remove(cp);
                            }
                            catch (Exception) { } // ignore deserialization issues
                        }
                    }
                };
            }
        }
    }
}
