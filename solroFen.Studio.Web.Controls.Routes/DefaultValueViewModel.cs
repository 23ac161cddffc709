/*
 * Edits one DefaultValue entity in the inspector, exposing its name, value, attribute and
 * reference attribute plus the list of property rows to show. Two Reference<DomainAttribute>
 * objects mirror the entity's Attribute and ReferenceAttribute, and change handlers copy edits in
 * both directions. The attributes offered come from the domain class bound to the data-bound view
 * that the parent's endpoint leads to, found by workflow and view name or by following a web edge
 * from the route owner. Choosing a new attribute clears the reference attribute and rebuilds the
 * rows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.Referencing;
using solroFen.Studio.Core.Contract.Referencing.Attributes;
using solroFen.Studio.Core.Contract.Selection;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.Core.Entities.Workflow;
using solroFen.Studio.Web.Contract;
using solroFen.Studio.Web.Entities;
using WebEndpoint = solroFen.Studio.Web.Entities.Endpoint;
using Translations = solroFen.Studio.Web.Controls.Properties.Translations;

namespace solroFen.Studio.Web.Controls.Routes
{
    public class DefaultValueViewModel : ObservableObject, IInspectable
    {
        #region Members

        private readonly Project _project;
        private readonly IDefaultValuePropertyPresenter _parent;
        private readonly IWebWorkflowRepository _workflowRepository;
        /// <summary>
        /// Starts empty so Properties is never null before BuildProperties runs.
        /// </summary>
        private PropertyDefinition[] _properties = Array.Empty<PropertyDefinition>();
        #endregion

        public DefaultValueViewModel(DefaultValue defaultValue, IDefaultValuePropertyPresenter parent, Project project, IWebWorkflowRepository workflowRepository)
        {
            DefaultValue = defaultValue;
            _parent = parent;
            _project = project;
            _workflowRepository = workflowRepository;

            // Attribute is created first, and BuildProperties reads Attribute.ReferencedItem, so
            // both references must exist before the property list is built.
            Attribute = InitializeAttribute();
            ReferenceAttribute = InitializeReferenceAttribute();
            // An empty property name subscribes this handler to changes of every property of the
            // entity.
            PropertyChangedEventManager.AddHandler(defaultValue, DefaultValue_PropertyChanged, string.Empty);

            BuildProperties();
        }

        #region Properties

        public DefaultValue DefaultValue { get; }
        public string Name
        {
            get => DefaultValue.Name;
            set => DefaultValue.Name = value;
        }
        public string TypeName => Translations.TypeNameDefaultValue;

        public string Icon => "DefaultValueIcon";
        public Entity Entity => DefaultValue;

        public PropertyDefinition[] Properties
        {
            get => _properties;
            private set => SetProperty(ref _properties, value);
        }

        public Reference<DomainAttribute> Attribute { get; }
        public Reference<DomainAttribute> ReferenceAttribute { get; }

        public string Value
        {
            get => DefaultValue.Value;
            set => DefaultValue.Value = value;
        }

        #endregion

        #region Methods

        private Reference<DomainAttribute> InitializeAttribute()
        {
            var reference = new Reference<DomainAttribute>(
                new AttributeSelector(() => GetEndpointBinding()?.Attributes ?? Enumerable.Empty<DomainAttribute>(), AttributeType.All, null, false).SelectDomainAttribute, null)
            {
                // The initial value is set before the handler is attached, so loading the existing
                // attribute does not write back to the entity or clear the reference attribute.
                ReferencedItem = DefaultValue.Attribute
            };
            PropertyChangedEventManager.AddHandler(reference, Attribute_PropertyChanged, "ReferencedItem");
            return reference;
        }

        private Reference<DomainAttribute> InitializeReferenceAttribute()
        {
            // The candidates are read lazily from whatever attribute is currently chosen, so they
            // follow later changes to Attribute without rebuilding this reference.
            var reference = new Reference<DomainAttribute>(
                new AttributeSelector(() => Attribute.ReferencedItem?.ReferenceClass?.Attributes ?? Enumerable.Empty<DomainAttribute>(), AttributeType.All, null, false).SelectDomainAttribute, null)
            {
                ReferencedItem = DefaultValue.ReferenceAttribute
            };
            PropertyChangedEventManager.AddHandler(reference, ReferenceAttribute_PropertyChanged, "ReferencedItem");
            return reference;
        }

        /// <summary>
        /// Example: an attribute whose ReferenceClass is set gives the rows Attribute,
        /// ReferenceAttribute and Value; with no attribute or no reference class only Attribute and
        /// Value remain.
        /// </summary>
        public void BuildProperties()
        {
            var properties = new List<PropertyDefinition>
            {
                new PropertyDefinition(nameof(Attribute), Translations.Attribute, Translations.AttributeDescription, "AttributeIcon")
            };
            if (Attribute?.ReferencedItem?.ReferenceClass != null)
            {
                properties.Add(new PropertyDefinition(nameof(ReferenceAttribute), Translations.ReferenceAttribute, Translations.ReferenceAttributeDescription, "AttributeIcon"));
            }
            properties.Add(new PropertyDefinition(nameof(Value), Translations.Value, Translations.ValueDescription, "PropertiesIcon"));

            Properties = properties.ToArray();
        }

        /// <summary>
        /// An endpoint set on the parent takes priority; with none, only a route owner that is a
        /// Route is resolved through its outgoing edge, and anything else yields null, so no
        /// attributes are offered.
        /// </summary>
        private DomainClass GetEndpointBinding()
        {
            var route = _parent.Endpoint.ReferencedItem;
            if (route == null)
            {
                if (_parent.RouteOwner is Route edge)
                {
                    return GetEndpointBindingByEdge(edge);
                }

                return null;
            }
            return GetEndpointBindingByRoute(route);
        }

        private DomainClass GetEndpointBindingByRoute(WebEndpoint route)
        {
            // An empty workflow or view name leaves nothing to look up.
            if (route.WorkflowName == string.Empty || route.ViewName == string.Empty)
            {
                return null;
            }

            // A workflow already open in an editor of this project is used before any file is
            // loaded.
            var workflow = _project.Solution.Workspace.Editors
                .OfType<WorkflowEditor>()
                .Where(e => e.File.Project.Id == _project.Id)
                .Select(e => e.Workflow)
                .FirstOrDefault(w => w != null && w.Name == route.WorkflowName);
            if (workflow == null)
            {
                // Falls back to a project file ending in .swf whose name without extension equals
                // the endpoint's workflow name.
                var workflowFile = _project.AllItems
                    .OfType<FileAsset>()
                    .FirstOrDefault(i => i.Name.EndsWith(".swf", StringComparison.OrdinalIgnoreCase) && i.NameWithoutExtension == route.WorkflowName);
                if (workflowFile == null)
                {
                    return null;
                }
                // Loads the workflow synchronously, blocking the caller until the repository
                // finishes.
                workflow = Task.Run(async () => await _workflowRepository.LoadWorkflowAsync(workflowFile)).Result;
            }

            if (workflow != null)
            {
                // The first item with the view name counts; if it is not a DataboundView there is
                // no binding.
                if (workflow.Items.FirstOrDefault(i => i.Name == route.ViewName) is DataboundView view)
                {
                    return view.Binding;
                }
            }

            return null;
        }

        private DomainClass GetEndpointBindingByEdge(Route route)
        {
            // Only the first web edge starting at this route is followed, and its end item must be
            // a data-bound view.
            var edge = route.Workflow.AllItems.OfType<WebEdge>().FirstOrDefault(t => t.StartItem == route);
            if (edge?.EndItem is DataboundView view)
            {
                return view.Binding;
            }

            return null;
        }

        #endregion

        #region Event-Handling-Methods

        /// <summary>
        /// Name changes are not forwarded; only Value, Attribute and ReferenceAttribute are
        /// mirrored into this view model.
        /// </summary>
        private void DefaultValue_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(solroFen.Studio.Web.Entities.DefaultValue.Value):
                    RaisePropertyChanged(nameof(Value));
                    break;
                case nameof(solroFen.Studio.Web.Entities.DefaultValue.Attribute):
                    Attribute.ReferencedItem = DefaultValue.Attribute;
                    break;
                case nameof(solroFen.Studio.Web.Entities.DefaultValue.ReferenceAttribute):
                    ReferenceAttribute.ReferencedItem = DefaultValue.ReferenceAttribute;
                    break;
            }
        }

        private void Attribute_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            DefaultValue.Attribute = Attribute.ReferencedItem;
            // The old reference attribute belongs to the previous attribute's reference class, so
            // it is cleared and the rows rebuilt to show or hide the reference attribute row.
            ReferenceAttribute.ReferencedItem = null;
            BuildProperties();
        }

        private void ReferenceAttribute_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            DefaultValue.ReferenceAttribute = ReferenceAttribute.ReferencedItem;
        }

        #endregion
    }
}
