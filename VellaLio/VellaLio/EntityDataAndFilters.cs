namespace VellaLio {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="EntityData", Namespace="http://schemas.datacontract.org/2004/07/SolroFen.Model.Userdata")]
    public partial class EntityData : RefObject {
        
        private Attribute[] AttributesField;
        
        private string ClassnameField;
        
        private int FlagsField;
        
        private bool NoPrivilegeField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Attribute[] Attributes {
            get {
                return this.AttributesField;
            }
            set {
                this.AttributesField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Classname {
            get {
                return this.ClassnameField;
            }
            set {
                this.ClassnameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Flags {
            get {
                return this.FlagsField;
            }
            set {
                this.FlagsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool NoPrivilege {
            get {
                return this.NoPrivilegeField;
            }
            set {
                this.NoPrivilegeField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="RefObject", Namespace="http://schemas.datacontract.org/2004/07/SolroFen.Model.Userdata")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EntityListData))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EntityData))]
    public partial class RefObject {
        
        private int HandleField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Handle {
            get {
                return this.HandleField;
            }
            set {
                this.HandleField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="EntityListData", Namespace="http://schemas.datacontract.org/2004/07/SolroFen.Model.Userdata")]
    public partial class EntityListData : RefObject {
        
        private int CurrentSizeField;
        
        private EntityData[] EntityDataArrayField;
        
        private int FullSizeField;
        
        private int LimitSizeField;
        
        private int StartIndexField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int CurrentSize {
            get {
                return this.CurrentSizeField;
            }
            set {
                this.CurrentSizeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public EntityData[] EntityDataArray {
            get {
                return this.EntityDataArrayField;
            }
            set {
                this.EntityDataArrayField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int FullSize {
            get {
                return this.FullSizeField;
            }
            set {
                this.FullSizeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int LimitSize {
            get {
                return this.LimitSizeField;
            }
            set {
                this.LimitSizeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int StartIndex {
            get {
                return this.StartIndexField;
            }
            set {
                this.StartIndexField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="FileInformations", Namespace="http://schemas.datacontract.org/2004/07/WSWeb")]
    public partial class FileInformations {
        
        private string FileExtensionField;
        
        private string FileNameWithoutExtensionField;
        
        private string FilePathField;
        
        private string FullFileNameField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FileExtension {
            get {
                return this.FileExtensionField;
            }
            set {
                this.FileExtensionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FileNameWithoutExtension {
            get {
                return this.FileNameWithoutExtensionField;
            }
            set {
                this.FileNameWithoutExtensionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FilePath {
            get {
                return this.FilePathField;
            }
            set {
                this.FilePathField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FullFileName {
            get {
                return this.FullFileNameField;
            }
            set {
                this.FullFileNameField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="EntityListAggregationRequest", Namespace="http://schemas.datacontract.org/2004/07/SolroFen.Model.Aggregation")]
    public partial class EntityListAggregationRequest {
        
        private EntityAggregationDescriptor[] AggregationDescriptorListField;
        
        private string ClassnameField;
        
        private BaseFilter[] FilterListField;
        
        private string[] GroupByDescriptorListField;
        
        private Sorting[] SortingListField;
        
        private string SqlConditionField;
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public EntityAggregationDescriptor[] AggregationDescriptorList {
            get {
                return this.AggregationDescriptorListField;
            }
            set {
                this.AggregationDescriptorListField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string Classname {
            get {
                return this.ClassnameField;
            }
            set {
                this.ClassnameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public BaseFilter[] FilterList {
            get {
                return this.FilterListField;
            }
            set {
                this.FilterListField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string[] GroupByDescriptorList {
            get {
                return this.GroupByDescriptorListField;
            }
            set {
                this.GroupByDescriptorListField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Sorting[] SortingList {
            get {
                return this.SortingListField;
            }
            set {
                this.SortingListField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SqlCondition {
            get {
                return this.SqlConditionField;
            }
            set {
                this.SqlConditionField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="EntityAggregationDescriptor", Namespace="http://schemas.datacontract.org/2004/07/SolroFen.Model.Aggregation")]
    public partial class EntityAggregationDescriptor {
        
        private EntityAggregationDescriptor.AGGREGATIONFUNCTION AggregationFunctionField;
        
        private string AttributeNameField;
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public EntityAggregationDescriptor.AGGREGATIONFUNCTION AggregationFunction {
            get {
                return this.AggregationFunctionField;
            }
            set {
                this.AggregationFunctionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string AttributeName {
            get {
                return this.AttributeNameField;
            }
            set {
                this.AttributeNameField = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
        [System.Runtime.Serialization.DataContractAttribute(Name="EntityAggregationDescriptor.AGGREGATIONFUNCTION", Namespace="http://schemas.datacontract.org/2004/07/SolroFen.Model.Aggregation")]
        public enum AGGREGATIONFUNCTION {
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            eSum = 0,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            eAvg = 1,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            eMax = 3,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            eMin = 4,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            eCount = 8,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            eGroup = 9,
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="BaseFilter", Namespace="http://schemas.datacontract.org/2004/07/SolroFen.Model.Filter")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SimpleClassFilter))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ServerFileFilter))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ExtendedFilter))]
    public partial class BaseFilter {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ExtendedFilter", Namespace="http://schemas.datacontract.org/2004/07/SolroFen.Model.Filter")]
    public partial class ExtendedFilter : BaseFilter {
        
        private string EntityClassnameField;
        
        private EntityFilter[] EntityFilterListField;
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string EntityClassname {
            get {
                return this.EntityClassnameField;
            }
            set {
                this.EntityClassnameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public EntityFilter[] EntityFilterList {
            get {
                return this.EntityFilterListField;
            }
            set {
                this.EntityFilterListField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="EntityFilter", Namespace="http://schemas.datacontract.org/2004/07/SolroFen.Model.Filter")]
    public partial class EntityFilter {
        
        private AttributeFilter[] AttributeFilterListField;
        
        private string EntityClassnameField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public AttributeFilter[] AttributeFilterList {
            get {
                return this.AttributeFilterListField;
            }
            set {
                this.AttributeFilterListField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string EntityClassname {
            get {
                return this.EntityClassnameField;
            }
            set {
                this.EntityClassnameField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="AttributeFilter", Namespace="http://schemas.datacontract.org/2004/07/SolroFen.Model.Filter")]
    public partial class AttributeFilter {
        
        private string AttributenameField;
        
        private ValueFilter[] ValueFilterListField;
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string Attributename {
            get {
                return this.AttributenameField;
            }
            set {
                this.AttributenameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public ValueFilter[] ValueFilterList {
            get {
                return this.ValueFilterListField;
            }
            set {
                this.ValueFilterListField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ValueFilter", Namespace="http://schemas.datacontract.org/2004/07/SolroFen.Model.Filter")]
    public partial class ValueFilter {
        
        private EntityFilter SubEntityFilterField;
        
        private ValueFilter[] SubValueFilterListField;
        
        private FilterCondition ValueFilterConditionField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public EntityFilter SubEntityFilter {
            get {
                return this.SubEntityFilterField;
            }
            set {
                this.SubEntityFilterField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ValueFilter[] SubValueFilterList {
            get {
                return this.SubValueFilterListField;
            }
            set {
                this.SubValueFilterListField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public FilterCondition ValueFilterCondition {
            get {
                return this.ValueFilterConditionField;
            }
            set {
                this.ValueFilterConditionField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="FilterCondition", Namespace="http://schemas.datacontract.org/2004/07/SolroFen.Model.Filter")]
    public partial class FilterCondition : NamedValueEx {
        
        private ClassAttribute FilterAttributeAliasField;
        
        private ClassAttribute FilterAttributeAlias2Field;
        
        private FilterCondition.FILTERJOIN FilterJoinField;
        
        private FilterCondition.FILTEROPERATOR FilterOperatorField;
        
        private bool IsNotField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ClassAttribute FilterAttributeAlias {
            get {
                return this.FilterAttributeAliasField;
            }
            set {
                this.FilterAttributeAliasField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ClassAttribute FilterAttributeAlias2 {
            get {
                return this.FilterAttributeAlias2Field;
            }
            set {
                this.FilterAttributeAlias2Field = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public FilterCondition.FILTERJOIN FilterJoin {
            get {
                return this.FilterJoinField;
            }
            set {
                this.FilterJoinField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public FilterCondition.FILTEROPERATOR FilterOperator {
            get {
                return this.FilterOperatorField;
            }
            set {
                this.FilterOperatorField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsNot {
            get {
                return this.IsNotField;
            }
            set {
                this.IsNotField = value;
            }
        }


        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
        [System.Runtime.Serialization.DataContractAttribute(Name="FilterCondition.FILTERJOIN", Namespace="http://schemas.datacontract.org/2004/07/SolroFen.Model.Filter")]
        public enum FILTERJOIN {
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            eNewSelection = 0,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            eAnd = 1,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            eOr = 2,
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
        [System.Runtime.Serialization.DataContractAttribute(Name="FilterCondition.FILTEROPERATOR", Namespace="http://schemas.datacontract.org/2004/07/SolroFen.Model.Filter")]
        public enum FILTEROPERATOR {
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            IsNull = 0,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Equal = 1,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Greater = 2,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            GreaterEqual = 3,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Less = 4,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            LessEqual = 5,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Interval = 6,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Like = 7,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            BeginsWith = 11,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            EndsWith = 12,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Contains = 13,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            BeginsWithExactText = 27,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            EndsWithExactText = 28,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            ContainsExactText = 29,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            EntityReference = 8,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            FilterReference = 9,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            AndGroup = 10,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            OrGroup = 15,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            ContainedIn = 14,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Duplicate = 16,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            AllFilterReference = 20,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            EqualFilterReference = 21,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            IntervalFilterReference = 22,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            GreaterFilterReference = 23,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            GreaterEqualFilterReference = 24,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            LessFilterReference = 25,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            LessEqualFilterReference = 26,
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="SimpleClassFilter", Namespace="http://schemas.datacontract.org/2004/07/SolroFen.Model.Filter")]
    public partial class SimpleClassFilter : BaseFilter {
        
        private string ClassnameField;
        
        private FilterCondition[] FilterConditionsField;
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string Classname {
            get {
                return this.ClassnameField;
            }
            set {
                this.ClassnameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public FilterCondition[] FilterConditions {
            get {
                return this.FilterConditionsField;
            }
            set {
                this.FilterConditionsField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ServerFileFilter", Namespace="http://schemas.datacontract.org/2004/07/SolroFen.Model.Filter")]
    public partial class ServerFileFilter : BaseFilter {
        
        private int ActualEntityHandleField;
        
        private NamedValueEx[] FilterParameterValuesField;
        
        private string ServerFileField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ActualEntityHandle {
            get {
                return this.ActualEntityHandleField;
            }
            set {
                this.ActualEntityHandleField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public NamedValueEx[] FilterParameterValues {
            get {
                return this.FilterParameterValuesField;
            }
            set {
                this.FilterParameterValuesField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string ServerFile {
            get {
                return this.ServerFileField;
            }
            set {
                this.ServerFileField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="Sorting", Namespace="http://schemas.datacontract.org/2004/07/SolroFen.Model.Filter")]
    public partial class Sorting {
        
        private string ComplexAttributeNameField;
        
        private Sorting.SORTINGDIRECTION SortingDirectionField;
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string ComplexAttributeName {
            get {
                return this.ComplexAttributeNameField;
            }
            set {
                this.ComplexAttributeNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public Sorting.SORTINGDIRECTION SortingDirection {
            get {
                return this.SortingDirectionField;
            }
            set {
                this.SortingDirectionField = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
        [System.Runtime.Serialization.DataContractAttribute(Name="Sorting.SORTINGDIRECTION", Namespace="http://schemas.datacontract.org/2004/07/SolroFen.Model.Filter")]
        public enum SORTINGDIRECTION {
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            eAscending = 0,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            eDescending = 1,
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="PslFilterList", Namespace="http://schemas.datacontract.org/2004/07/SolroFen.Model.Filter")]
    public partial class PslFilterList {
        
        private PslFilterList.ERRORTYPE ErrorField;
        
        private PslFilter[] PslFiltersField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public PslFilterList.ERRORTYPE Error {
            get {
                return this.ErrorField;
            }
            set {
                this.ErrorField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public PslFilter[] PslFilters {
            get {
                return this.PslFiltersField;
            }
            set {
                this.PslFiltersField = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
        [System.Runtime.Serialization.DataContractAttribute(Name="PslFilterList.ERRORTYPE", Namespace="http://schemas.datacontract.org/2004/07/SolroFen.Model.Filter")]
        public enum ERRORTYPE {
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            eNONE = 0,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            eUNKNOWNCONTEXT = 1,
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="PslFilter", Namespace="http://schemas.datacontract.org/2004/07/SolroFen.Model.Filter")]
    public partial class PslFilter {
        
        private string ClassNameField;
        
        private string DisplayNameField;
        
        private string FilterNameField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ClassName {
            get {
                return this.ClassNameField;
            }
            set {
                this.ClassNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DisplayName {
            get {
                return this.DisplayNameField;
            }
            set {
                this.DisplayNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FilterName {
            get {
                return this.FilterNameField;
            }
            set {
                this.FilterNameField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="PslControlDescriptorList", Namespace="http://schemas.datacontract.org/2004/07/SolroFen.Model.Filter")]
    public partial class PslControlDescriptorList {
        
        private PslControlDescriptorList.ERRORTYPE ErrorField;
        
        private PslControlDescriptor[] PslControlDescriptorsField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public PslControlDescriptorList.ERRORTYPE Error {
            get {
                return this.ErrorField;
            }
            set {
                this.ErrorField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public PslControlDescriptor[] PslControlDescriptors {
            get {
                return this.PslControlDescriptorsField;
            }
            set {
                this.PslControlDescriptorsField = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
        [System.Runtime.Serialization.DataContractAttribute(Name="PslControlDescriptorList.ERRORTYPE", Namespace="http://schemas.datacontract.org/2004/07/SolroFen.Model.Filter")]
        public enum ERRORTYPE {
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            eNONE = 0,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            eUNKNOWNFILTER = 1,
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="PslControlDescriptor", Namespace="http://schemas.datacontract.org/2004/07/SolroFen.Model.Filter")]
    public partial class PslControlDescriptor {
        
        private NamedRectangle ButtonRectField;
        
        private Rectangle ControlRectField;
        
        private NamedRectangle GroupBoxRectField;
        
        private string HelpTextField;
        
        private NamedRectangle LabelRectField;
        
        private string NameField;
        
        private bool NeededField;
        
        private string ParentNameField;
        
        private PslControlDescriptor.SHOWMODE ShowModeField;
        
        private string TypeField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public NamedRectangle ButtonRect {
            get {
                return this.ButtonRectField;
            }
            set {
                this.ButtonRectField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Rectangle ControlRect {
            get {
                return this.ControlRectField;
            }
            set {
                this.ControlRectField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public NamedRectangle GroupBoxRect {
            get {
                return this.GroupBoxRectField;
            }
            set {
                this.GroupBoxRectField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string HelpText {
            get {
                return this.HelpTextField;
            }
            set {
                this.HelpTextField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public NamedRectangle LabelRect {
            get {
                return this.LabelRectField;
            }
            set {
                this.LabelRectField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Name {
            get {
                return this.NameField;
            }
            set {
                this.NameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool Needed {
            get {
                return this.NeededField;
            }
            set {
                this.NeededField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ParentName {
            get {
                return this.ParentNameField;
            }
            set {
                this.ParentNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public PslControlDescriptor.SHOWMODE ShowMode {
            get {
                return this.ShowModeField;
            }
            set {
                this.ShowModeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Type {
            get {
                return this.TypeField;
            }
            set {
                this.TypeField = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
        [System.Runtime.Serialization.DataContractAttribute(Name="PslControlDescriptor.SHOWMODE", Namespace="http://schemas.datacontract.org/2004/07/SolroFen.Model.Filter")]
        public enum SHOWMODE {
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            eSearch = 1,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            eQuicksearch = 2,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            eBoth = 3,
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="PslControlList", Namespace="http://schemas.datacontract.org/2004/07/SolroFen.Model.Filter")]
    public partial class PslControlList {
        
        private int EntitylistHandleField;
        
        private PslControlList.ERRORTYPE ErrorField;
        
        private PslControl[] PslControlsField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int EntitylistHandle {
            get {
                return this.EntitylistHandleField;
            }
            set {
                this.EntitylistHandleField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public PslControlList.ERRORTYPE Error {
            get {
                return this.ErrorField;
            }
            set {
                this.ErrorField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public PslControl[] PslControls {
            get {
                return this.PslControlsField;
            }
            set {
                this.PslControlsField = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
        [System.Runtime.Serialization.DataContractAttribute(Name="PslControlList.ERRORTYPE", Namespace="http://schemas.datacontract.org/2004/07/SolroFen.Model.Filter")]
        public enum ERRORTYPE {
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            eNONE = 0,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            eUNKNOWNCONTROL = 1,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            eBADTEXT = 2,
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="PslControl", Namespace="http://schemas.datacontract.org/2004/07/SolroFen.Model.Filter")]
    public partial class PslControl {
        
        private bool EnabledField;
        
        private string NameField;
        
        private string[] PslComboTextsField;
        
        private string ValueField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool Enabled {
            get {
                return this.EnabledField;
            }
            set {
                this.EnabledField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Name {
            get {
                return this.NameField;
            }
            set {
                this.NameField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string[] PslComboTexts {
            get {
                return this.PslComboTextsField;
            }
            set {
                this.PslComboTextsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Value {
            get {
                return this.ValueField;
            }
            set {
                this.ValueField = value;
            }
        }
    }
}
