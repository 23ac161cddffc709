/*
 * Finds route owners in Reference or Catalog mode whose default values still sit in a
 * 'defaultValues' custom property as a JSON array, and moves them into the owner's typed
 * DefaultValues collection. EvaluateAsync only reports an information issue. Fix first locates the
 * DataboundView whose binding supplies the attribute names, taken either from a route's outgoing
 * item or from a workflow loaded through the repository. It then converts each array entry into a
 * DefaultValue, keeps any default that already exists, and removes the custom property once the
 * whole array has been walked.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using solroFen.Studio.Core.Contract.Extensions;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Classes;
using solroFen.Studio.Core.Entities.Issues;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Web.Contract;
using solroFen.Studio.Web.Entities;
using solroFen.Studio.Web.Validation.Properties;
using Newtonsoft.Json.Linq;
using solroFen.Studio.Core.Entities.SolutionItems;

namespace solroFen.Studio.Web.Validation.Workflow
{
    internal class CustomPropertyDefaultValuesObsoleteRule : ValidationRule<EditorEntity>
    {
        /// <summary>
        /// Workflow Repository.
        /// </summary>
        private IWebWorkflowRepository _workflowRepository;

        /// <summary>
        /// Initializes the <see cref="CustomPropertyDefaultValuesObsoleteRule"/> class.
        /// </summary>
        public CustomPropertyDefaultValuesObsoleteRule(IWebWorkflowRepository repository)
        {
            _workflowRepository = repository;
        }

        public override string Id =>"SWF0039";
        public override Severity Severity => Severity.Information;

        public override string PropertyName => "defaultValues";

        protected override async Task<solroFen.Studio.Core.Entities.Issues.ValidationResult> EvaluateAsync(EditorEntity target, ValidationContext context)
        {
            await Task.Yield();
            var routeOwner = target as IRouteOwner;

            // A target that is not a route owner, or whose mode is neither Reference nor Catalog,
            // is never flagged.
            if (routeOwner == null || routeOwner.RouteMode is not (RouteMode.Reference or RouteMode.Catalog))
            {
                return solroFen.Studio.Core.Entities.Issues.ValidationResult.ValidResult;
            }

            var cp = target.CustomProperties.FirstOrDefault(cp => cp.Name == PropertyName);
            if (cp == null)
            {
                return solroFen.Studio.Core.Entities.Issues.ValidationResult.ValidResult;
            }
            var value = cp.Value as string;
            if (value == null)
            {
                return solroFen.Studio.Core.Entities.Issues.ValidationResult.ValidResult;
            }

            //write helper message
            try
            {
                // The array is not inspected here; parsing only confirms the JSON shape, and a
                // malformed string falls to the catch and leaves the rule silent.
                var array = JArray.Parse(value);

                return new solroFen.Studio.Core.Entities.Issues.ValidationResult("")
                {
                    Message = String.Format(
                        Translations.CustomPropertyCanBeRemoved,
                        target.Name, PropertyName),
                    PropertyMessage = String.Format(
                        Translations.CustomPropertyIsObsolete,
                        PropertyName
                    )
                };
            }
            catch (Exception)
            {
                //value n/a
                return solroFen.Studio.Core.Entities.Issues.ValidationResult.ValidResult;
            }
        }

        /// <summary>
        /// This async lambda is stored as an Action, so its caller regains control at the first
        /// await and the rest, including the property removal, finishes later. Unlike
        /// EvaluateAsync, it does not check the route mode.
        /// </summary>
        public override Action<EditorEntity> Fix => async (target) => 
        { 
            var routeOwner = target as IRouteOwner;
            DataboundView view = null;
            if (routeOwner == null)
            {
                return;
            }

            var cp = target.CustomProperties.FirstOrDefault(cp => cp.Name == PropertyName);
            if (cp == null)
            {
                return;
            }
            var value = cp.Value;
            var stringValue = value as string;
            if (stringValue == null)
            {
                return;
            }

            // A route with no endpoint takes its view directly from its outgoing item. If that
            // item is not a DataboundView, view stays null and Fix stops below.
            if (routeOwner is Route entityRoute && entityRoute.Endpoint == null)
            {
                view = entityRoute.OutgoingItem as DataboundView;
            }
            else
            {
                var endpoint = routeOwner.Endpoint;
                if (endpoint == null)
                {
                    return;
                }

                // The first file asset in the project whose id ends in ".swf", ignoring case, is
                // taken as the workflow to search; any later such files are not consulted.
                var file = target.Project.AllItems.OfType<FileAsset>().FirstOrDefault(f => f.Id.EndsWith(".swf",
                    StringComparison.OrdinalIgnoreCase));
                if (file == null)
                {
                    return;
                }

                var workflow = await _workflowRepository.LoadWorkflowAsync(file);

                if (workflow == null)
                {
                    return;
                }

                // The view is matched by exact name against the endpoint's ViewName.
                view = workflow.Items
                    .OfType<DataboundView>()
                    .FirstOrDefault(v => v.Name == endpoint.ViewName);
            }

            // Without a binding there is nothing to resolve attribute names against, so Fix
            // returns and the custom property stays in place.
            if (view?.Binding == null)
            {
                return;
            }

            try
            {
                // Each element should be an object with "attribute", "referenceAttribute" and
                // "value" keys; any other token is skipped.
                foreach (var token in JArray.Parse(stringValue))
                {
                    if (token is not JObject e)
                    {
                        continue;
                    }

                    var attributeName = e.Value<string>("attribute");
                    var referenceAttributeName = e.Value<string>("referenceAttribute");
                    // A missing "value" becomes an empty string, while missing names stay null.
                    // That lets an entry without "referenceAttribute" match an existing default
                    // whose ReferenceAttribute is null.
                    var v = e.Value<string>("value") ?? string.Empty;
                    
                    //don't alter existing default values
                    if (!routeOwner.DefaultValues.Any(d => d.Attribute?.Name== attributeName && d.ReferenceAttribute?.Name == referenceAttributeName))
                    {
                        // For example, {"attribute":"Status","value":"Open"} with no existing
                        // Status default adds a DefaultValue for the binding's Status attribute,
                        // with a null reference attribute and the value "Open". A later entry
                        // naming Status again is then skipped.
                        var attribute = view.Binding.Attributes.FirstOrDefault(a => a.Name == attributeName);
                        // Looked up in the attribute's reference class. If the class or the name
                        // is absent, this stays null and the default is still added without it.
                        var referenceAttribute = attribute?.ReferenceClass?.Attributes.FirstOrDefault(a =>
                            a.Name == referenceAttributeName);
                        
                        // Entries naming attributes that are not in the binding are dropped, yet
                        // the custom property is still removed after the loop.
                        if (attribute != null)
                        {
                            var defaultValue = new DefaultValue
                            {
                                Attribute = attribute,
                                ReferenceAttribute = referenceAttribute,
                                Value = v
                            };

                            // Adding to the collection inside the loop makes later duplicate
                            // entries see this default in the existence check above.
                            routeOwner.DefaultValues.Add(defaultValue);
                        }
                    }
                }

                // Remove custom property after migration
                target.CustomProperties.Remove(cp);
            }
            catch (Exception) {}
        };
    }
}
