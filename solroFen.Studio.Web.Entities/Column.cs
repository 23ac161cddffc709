/*
 * A list column bound to a complex attribute, with a searchable flag and an optional color
 * attribute. It belongs to the List passed in and shares that list's workflow.
 */
using System.Collections.ObjectModel;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Web.Entities.Interfaces;

namespace solroFen.Studio.Web.Entities
{
    public class Column : WebWorkflowItem, IReferencePickerSource
    {
        /// <summary>
        /// Set once in the constructor and read-only afterwards.
        /// </summary>
        public List List { get; }

        public Column(List listView) : base(listView.Workflow)
        {
            List = listView;
        }

        public override string Icon => "ColumnIcon";

        private ComplexAttribute _attribute;
        private bool _isSearchable;
        private ComplexAttribute _colorAttribute;

        public ComplexAttribute Attribute
        {
            get => _attribute;
            set => SetPersistentProperty(ref _attribute, value);
        }

        public bool IsSearchable
        {
            get => _isSearchable;
            set => SetPersistentProperty(ref _isSearchable, value);
        }

        public ComplexAttribute ColorAttribute
        {
            get => _colorAttribute;
            set => SetPersistentProperty(ref _colorAttribute, value);
        }

        /// <summary>
        /// The explicit interface implementation exposes the inherited CustomProperties to
        /// IReferencePickerSource callers without adding a new public member.
        /// </summary>
        ObservableCollection<CustomProperty> IReferencePickerSource.CustomProperties => CustomProperties;
    }
}
