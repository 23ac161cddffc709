/*
 * Describes how each entry of a List is shown: a template type, a color accent driven by an
 * attribute and its cases, an image type, an icon, a checkbox and four labels. The checkbox and
 * labels are created once in the constructor and cannot be replaced. OnChangeObserverSet forwards
 * the template's observer to those five parts.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.Entities.Workflow;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace solroFen.Studio.Mobile.Entities
{
    public class ListTemplate : MobileWorkflowItem
    {
        private ListTemplateType _type;
        private ComplexAttribute _colorAccentAttribute;
        private ImageType _imageType;
        private FontAwesomeIcon _templateIcon;


        public ListTemplate( List list ) : base( list.Workflow )
        {
            List = list;
            // List and Parent both hold the owning list.
            Parent = list;

            // The parts get the fixed names CheckBox and Label1 to Label4. Because their
            // properties have only getters, these instances stay for the whole life of the
            // template.
            TemplateCheckBox = new TemplateCheckBox( this ) { Name = "CheckBox" };
            TemplateLabel1 = new TemplateLabel( this ) { Name = "Label1" };
            TemplateLabel2 = new TemplateLabel( this ) { Name = "Label2" };
            TemplateLabel3 = new TemplateLabel( this ) { Name = "Label3" };
            TemplateLabel4 = new TemplateLabel( this ) { Name = "Label4" };
        }


        public List List { get; }


        public override string Icon => "TemplateIcon";


        public ListTemplateType Type
        {
            get => _type;
            set => SetPersistentProperty( ref _type, value );
        }


        public TemplateCheckBox TemplateCheckBox { get; }


        public ComplexAttribute ColorAccentAttribute
        {
            get => _colorAccentAttribute;
            set => SetPersistentProperty( ref _colorAccentAttribute, value );
        }

        /// <summary>
        /// This observable list has no change handler attached here, so adding or removing cases
        /// does not go through Items_CollectionChanged.
        /// </summary>
        public ObservableCollection<TemplateColorAccentCase> ColorAccentCases { get; } = new ObservableCollection<TemplateColorAccentCase>();

        public ImageType ImageType
        {
            get => _imageType;
            set => SetPersistentProperty( ref _imageType, value );
        }


        public FontAwesomeIcon TemplateIcon
        {
            get => _templateIcon;

            set => SetPersistentProperty( ref _templateIcon, value );
        }


        public TemplateLabel TemplateLabel1 { get; }


        public TemplateLabel TemplateLabel2 { get; }


        public TemplateLabel TemplateLabel3 { get; }


        public TemplateLabel TemplateLabel4 { get; }



        /// <summary>
        /// Only the checkbox and the four labels receive the observer; ColorAccentCases entries are
        /// not touched here.
        /// </summary>
        protected override void OnChangeObserverSet()
        {
            base.OnChangeObserverSet();

            TemplateCheckBox.ChangeObserver = ChangeObserver;
            TemplateLabel1.ChangeObserver = ChangeObserver;
            TemplateLabel2.ChangeObserver = ChangeObserver;
            TemplateLabel3.ChangeObserver = ChangeObserver;
            TemplateLabel4.ChangeObserver = ChangeObserver;
        }
    }
}
