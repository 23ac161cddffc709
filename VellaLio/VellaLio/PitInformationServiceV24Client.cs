namespace VellaLio {
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="NamedRectangle", Namespace="http://schemas.datacontract.org/2004/07/SolroFen.Model.Drawing")]
    public partial class NamedRectangle : object {
        
        private string NameField;
        
        private Rectangle RectangleField;
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string Name {
            get {
                return this.NameField;
            }
            set {
                this.NameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public Rectangle Rectangle {
            get {
                return this.RectangleField;
            }
            set {
                this.RectangleField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Rectangle", Namespace="http://schemas.datacontract.org/2004/07/SolroFen.Model.Drawing")]
    public partial class Rectangle : object {
        
        private int BottomField;
        
        private int LeftField;
        
        private int RightField;
        
        private int TopField;
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public int Bottom {
            get {
                return this.BottomField;
            }
            set {
                this.BottomField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public int Left {
            get {
                return this.LeftField;
            }
            set {
                this.LeftField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public int Right {
            get {
                return this.RightField;
            }
            set {
                this.RightField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public int Top {
            get {
                return this.TopField;
            }
            set {
                this.TopField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="EntityDescriptor", Namespace="http://schemas.datacontract.org/2004/07/SolroFen.Model.Metadata")]
    public partial class EntityDescriptor : object {
        
        private AttributeDescriptor[] AttributeDescriptorsField;
        
        private string[] BaseClassnamesField;
        
        private string ClassnameField;
        
        private int FlagsField;
        
        private string PluralPrintnameField;
        
        private string PrintnameField;
        
        private string RootnameField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public AttributeDescriptor[] AttributeDescriptors {
            get {
                return this.AttributeDescriptorsField;
            }
            set {
                this.AttributeDescriptorsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string[] BaseClassnames {
            get {
                return this.BaseClassnamesField;
            }
            set {
                this.BaseClassnamesField = value;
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
        public string PluralPrintname {
            get {
                return this.PluralPrintnameField;
            }
            set {
                this.PluralPrintnameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Printname {
            get {
                return this.PrintnameField;
            }
            set {
                this.PrintnameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string Rootname {
            get {
                return this.RootnameField;
            }
            set {
                this.RootnameField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="AttributeDescriptor", Namespace="http://schemas.datacontract.org/2004/07/SolroFen.Model.Metadata")]
    public partial class AttributeDescriptor : object {
        
        private bool CanSelectDefaultValuesOnlyField;
        
        private string ColumnnameField;
        
        private AttributeDescriptor.DATASEMANTICVALUE DataSemanticField;
        
        private AttributeDescriptor.DATATYPEVALUE DataTypeField;
        
        private NamedValueEx[] DefaultValuesField;
        
        private string FkBaseTypeClassNameField;
        
        private string FkForeignEntityNameField;
        
        private string FkForeignKeyAttributeNameField;
        
        private string FkForeignKeyClassNameField;
        
        private int FlagsField;
        
        private string HelpTextField;
        
        private int LengthField;
        
        private string NameField;
        
        private int PrecisionField;
        
        private string PrintnameField;
        
        private string UnitnameField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool CanSelectDefaultValuesOnly {
            get {
                return this.CanSelectDefaultValuesOnlyField;
            }
            set {
                this.CanSelectDefaultValuesOnlyField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Columnname {
            get {
                return this.ColumnnameField;
            }
            set {
                this.ColumnnameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public AttributeDescriptor.DATASEMANTICVALUE DataSemantic {
            get {
                return this.DataSemanticField;
            }
            set {
                this.DataSemanticField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public AttributeDescriptor.DATATYPEVALUE DataType {
            get {
                return this.DataTypeField;
            }
            set {
                this.DataTypeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public NamedValueEx[] DefaultValues {
            get {
                return this.DefaultValuesField;
            }
            set {
                this.DefaultValuesField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FkBaseTypeClassName {
            get {
                return this.FkBaseTypeClassNameField;
            }
            set {
                this.FkBaseTypeClassNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string FkForeignEntityName {
            get {
                return this.FkForeignEntityNameField;
            }
            set {
                this.FkForeignEntityNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string FkForeignKeyAttributeName {
            get {
                return this.FkForeignKeyAttributeNameField;
            }
            set {
                this.FkForeignKeyAttributeNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string FkForeignKeyClassName {
            get {
                return this.FkForeignKeyClassNameField;
            }
            set {
                this.FkForeignKeyClassNameField = value;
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
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string HelpText {
            get {
                return this.HelpTextField;
            }
            set {
                this.HelpTextField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Length {
            get {
                return this.LengthField;
            }
            set {
                this.LengthField = value;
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
        public int Precision {
            get {
                return this.PrecisionField;
            }
            set {
                this.PrecisionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Printname {
            get {
                return this.PrintnameField;
            }
            set {
                this.PrintnameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string Unitname {
            get {
                return this.UnitnameField;
            }
            set {
                this.UnitnameField = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
        [System.Runtime.Serialization.DataContractAttribute(Name="AttributeDescriptor.DATASEMANTICVALUE", Namespace="http://schemas.datacontract.org/2004/07/SolroFen.Model.Metadata")]
        public enum DATASEMANTICVALUE {
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Unknown = 0,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Void = 1,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            String = 2,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Integer = 3,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Float = 4,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            DateTime_YMDhms = 5,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            DateTime_YMDhm = 6,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            DateTime_YMD = 7,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            DateTime_YM = 8,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            DateTime_MD = 9,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            DateTime_MDhms = 10,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            DateTime_MDhm = 11,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            DateTime_hms = 12,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            DateTime_hm = 13,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Entity = 14,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            EntityList = 15,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Unit = 16,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            File = 17,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Id = 18,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Hirachykey = 19,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Hirachyentitylist = 20,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Classname = 21,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            CreatedByUser = 22,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            CreatedAtTime = 23,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            LastModifiedByUser = 24,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            LastModifiedAtTime = 25,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Type = 26,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            TypeReference = 27,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Mandant = 28,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Timestamp = 29,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Auto = 30,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            AutoEdit = 31,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            MandantList = 32,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            UsergroupList = 33,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Privilege = 34,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Metadata = 35,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            DisplayName = 36,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            InfoText = 37,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Boolean = 38,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            RichText = 39,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            InternationalString = 40,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            RedundantString = 41,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            LocaleString = 42,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            DisplayColor = 43,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Blob = 44,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Clob = 45,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            DeletedFlag = 46,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            HistoryDateFrom = 47,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            HistoryDateTo = 48,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            ReferenceToHistorySource = 49,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            HistoryObjectId = 50,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            WeakReference = 51,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            eUnTypedVoidReference = 52,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            eActivatePrivilegeFlag = 53,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Poly = 54,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            IntegerInString = 55,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            FloatInString = 56,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            CurrencySet_TCS = 57,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            CurrencySet_TC = 58,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            DisplayCurrencyAmount = 59,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            DisplayCurrencyCode = 60,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            SystemCurrencyAmount = 61,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            SystemCurrencyCode = 62,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            SystemCurrencyRate = 63,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            ContextCurrencyAmount = 64,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            ContextCurrencyCode = 65,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            ContextCurrencyRate = 66,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            TransactionCurrencyAmount = 67,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            TransactionCurrencyCode = 68,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            UnusedDecimal = 69,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            TypedVoidReference = 70,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            CurrencySet_TCC = 71,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            ContextCurrency2Amount = 72,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            ContextCurrency2Code = 73,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            ContextCurrency2Rate = 74,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            DateTime_Y = 75,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            SlaveLastModifiedAtTime = 76,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            SlaveCreatedAtTime = 77,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            LastModifiedBySlave = 78,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            CreatedBySlave = 79,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            CreatedBySessionUserId = 80,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            LastModifiedBySessionUserId = 81,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Scope = 82,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            ScopeList = 83,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            eCreatedByRepresenterUser = 84,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            eLastModifiedByRepresenterUser = 85,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            eCreatedBySystem = 86,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            eLastModifiedBySystem = 87,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            eIdName = 88,
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
        [System.Runtime.Serialization.DataContractAttribute(Name="AttributeDescriptor.DATATYPEVALUE", Namespace="http://schemas.datacontract.org/2004/07/SolroFen.Model.Metadata")]
        public enum DATATYPEVALUE {
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Void = -1,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Unknown = 0,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Integer = 1,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Float = 2,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            String = 3,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Time = 4,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Date = 6,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            EntityId = 7,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Entity = 8,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            EntityList = 9,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Blob = 10,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            Clob = 11,
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ClassnameAttributename", Namespace="http://schemas.datacontract.org/2004/07/SolroFen.Model.Metadata")]
    public partial class ClassnameAttributename : object {
        
        private string AttributenameField;
        
        private string ClassnameField;
        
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
        public string Classname {
            get {
                return this.ClassnameField;
            }
            set {
                this.ClassnameField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ComplexAttributeDescriptor", Namespace="http://schemas.datacontract.org/2004/07/SolroFen.Model.Metadata")]
    public partial class ComplexAttributeDescriptor : object {
        
        private AttributeDescriptor[] AttributeDescriptorListField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public AttributeDescriptor[] AttributeDescriptorList {
            get {
                return this.AttributeDescriptorListField;
            }
            set {
                this.AttributeDescriptorListField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ClientGroup", Namespace="http://schemas.datacontract.org/2004/07/SolroFen.Model.Metadata")]
    public partial class ClientGroup : object {
        
        private ClientGroup[] ClientGroupsField;
        
        private Client[] ClientsField;
        
        private string NameField;
        
        private string PrintnameField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ClientGroup[] ClientGroups {
            get {
                return this.ClientGroupsField;
            }
            set {
                this.ClientGroupsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Client[] Clients {
            get {
                return this.ClientsField;
            }
            set {
                this.ClientsField = value;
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
        public string Printname {
            get {
                return this.PrintnameField;
            }
            set {
                this.PrintnameField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ScopeGroup", Namespace="http://schemas.datacontract.org/2004/07/SolroFen.Model.Metadata")]
    public partial class ScopeGroup : object {
        
        private string NameField;
        
        private string PrintnameField;
        
        private ScopeGroup[] ScopeGroupsField;
        
        private Scope[] ScopesField;
        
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
        public string Printname {
            get {
                return this.PrintnameField;
            }
            set {
                this.PrintnameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ScopeGroup[] ScopeGroups {
            get {
                return this.ScopeGroupsField;
            }
            set {
                this.ScopeGroupsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Scope[] Scopes {
            get {
                return this.ScopesField;
            }
            set {
                this.ScopesField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Culture", Namespace="http://schemas.datacontract.org/2004/07/SolroFen.Model.Metadata")]
    public partial class Culture : object {
        
        private Country CountryField;
        
        private string DecimalPointField;
        
        private Language LanguageField;
        
        private string ThousandsSepField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Country Country {
            get {
                return this.CountryField;
            }
            set {
                this.CountryField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DecimalPoint {
            get {
                return this.DecimalPointField;
            }
            set {
                this.DecimalPointField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Language Language {
            get {
                return this.LanguageField;
            }
            set {
                this.LanguageField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ThousandsSep {
            get {
                return this.ThousandsSepField;
            }
            set {
                this.ThousandsSepField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Country", Namespace="http://schemas.datacontract.org/2004/07/SolroFen.Model.Metadata")]
    public partial class Country : object {
        
        private string CountryNameField;
        
        private string ThreeLetterISOCodeField;
        
        private string TwoLetterISOCodeField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CountryName {
            get {
                return this.CountryNameField;
            }
            set {
                this.CountryNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ThreeLetterISOCode {
            get {
                return this.ThreeLetterISOCodeField;
            }
            set {
                this.ThreeLetterISOCodeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TwoLetterISOCode {
            get {
                return this.TwoLetterISOCodeField;
            }
            set {
                this.TwoLetterISOCodeField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Language", Namespace="http://schemas.datacontract.org/2004/07/SolroFen.Model.Metadata")]
    public partial class Language : object {
        
        private string LanguageNameField;
        
        private string ThreeLetterISOCodeField;
        
        private string TwoLetterISOCodeField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LanguageName {
            get {
                return this.LanguageNameField;
            }
            set {
                this.LanguageNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ThreeLetterISOCode {
            get {
                return this.ThreeLetterISOCodeField;
            }
            set {
                this.ThreeLetterISOCodeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TwoLetterISOCode {
            get {
                return this.TwoLetterISOCodeField;
            }
            set {
                this.TwoLetterISOCodeField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Unit", Namespace="http://schemas.datacontract.org/2004/07/SolroFen.Model.Metadata")]
    public partial class Unit : object {
        
        private string BaseUnitNameField;
        
        private string LabelField;
        
        private string NameField;
        
        private string PrintnameField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string BaseUnitName {
            get {
                return this.BaseUnitNameField;
            }
            set {
                this.BaseUnitNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Label {
            get {
                return this.LabelField;
            }
            set {
                this.LabelField = value;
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
        public string Printname {
            get {
                return this.PrintnameField;
            }
            set {
                this.PrintnameField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="UserRole", Namespace="http://schemas.datacontract.org/2004/07/SolroFen.Model.Metadata")]
    public partial class UserRole : object {
        
        private string DescriptionField;
        
        private string NameField;
        
        private string PrintnameField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Description {
            get {
                return this.DescriptionField;
            }
            set {
                this.DescriptionField = value;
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
        public string Printname {
            get {
                return this.PrintnameField;
            }
            set {
                this.PrintnameField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Logon", Namespace="http://schemas.datacontract.org/2004/07/SolroFen.Model")]
    public partial class Logon : object {
        
        private bool CryptedPasswordField;
        
        private string LanguageNameField;
        
        private bool MetadataModeField;
        
        private string NewPasswordField;
        
        private string PasswordField;
        
        private Logon.PASSWORD_ENCRYPTION_METHOD PasswordEncryptionMethodField;
        
        private string RegionNameField;
        
        private int TimeoutMinutesField;
        
        private string UsernameField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool CryptedPassword {
            get {
                return this.CryptedPasswordField;
            }
            set {
                this.CryptedPasswordField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LanguageName {
            get {
                return this.LanguageNameField;
            }
            set {
                this.LanguageNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool MetadataMode {
            get {
                return this.MetadataModeField;
            }
            set {
                this.MetadataModeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string NewPassword {
            get {
                return this.NewPasswordField;
            }
            set {
                this.NewPasswordField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Password {
            get {
                return this.PasswordField;
            }
            set {
                this.PasswordField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Logon.PASSWORD_ENCRYPTION_METHOD PasswordEncryptionMethod {
            get {
                return this.PasswordEncryptionMethodField;
            }
            set {
                this.PasswordEncryptionMethodField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string RegionName {
            get {
                return this.RegionNameField;
            }
            set {
                this.RegionNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int TimeoutMinutes {
            get {
                return this.TimeoutMinutesField;
            }
            set {
                this.TimeoutMinutesField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string Username {
            get {
                return this.UsernameField;
            }
            set {
                this.UsernameField = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
        [System.Runtime.Serialization.DataContractAttribute(Name="Logon.PASSWORD_ENCRYPTION_METHOD", Namespace="http://schemas.datacontract.org/2004/07/SolroFen.Model")]
        public enum PASSWORD_ENCRYPTION_METHOD {
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            ePitISPublicSymmetricEncryption = 0,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            ePitISInternalHashEncryption = 1,
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ClassAttribute", Namespace="http://schemas.datacontract.org/2004/07/SolroFen.Model")]
    public partial struct ClassAttribute {
        
        private string AttributenameField;
        
        private string ClassnameField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Attributename {
            get {
                return this.AttributenameField;
            }
            set {
                this.AttributenameField = value;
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
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="EntityDisplayColor", Namespace="http://schemas.datacontract.org/2004/07/SolroFen.Model.Color")]
    public partial class EntityDisplayColor : object {
        
        private AttributeDisplayColor[] AttributeDisplayColorsField;
        
        private DisplayColor BackColorField;
        
        private int EntityHandleField;
        
        private DisplayColor TextColorField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public AttributeDisplayColor[] AttributeDisplayColors {
            get {
                return this.AttributeDisplayColorsField;
            }
            set {
                this.AttributeDisplayColorsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public DisplayColor BackColor {
            get {
                return this.BackColorField;
            }
            set {
                this.BackColorField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int EntityHandle {
            get {
                return this.EntityHandleField;
            }
            set {
                this.EntityHandleField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public DisplayColor TextColor {
            get {
                return this.TextColorField;
            }
            set {
                this.TextColorField = value;
            }
        }
    }
}
