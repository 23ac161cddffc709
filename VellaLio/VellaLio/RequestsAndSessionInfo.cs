namespace VellaLio {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetListOfPslControlsBySearchModeRequest", Namespace="http://schemas.datacontract.org/2004/07/WeltaRo.Web.Service.DataDefinition")]
    public class GetListOfPslControlsBySearchModeRequest : RequestSessionBase {
        
        private bool bQuicksearchField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool bQuicksearch {
            get {
                return this.bQuicksearchField;
            }
            set {
                this.bQuicksearchField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="FindEntityIndexRequest", Namespace="http://schemas.datacontract.org/2004/07/WeltaRo.Web.Service.DataDefinition")]
    public class FindEntityIndexRequest : RequestSessionBase {
        
        private int EntityHandleField;
        
        private int EntityListHandleField;
        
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
        public int EntityListHandle {
            get {
                return this.EntityListHandleField;
            }
            set {
                this.EntityListHandleField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="SelectEntityListHandleFromEntityRequest", Namespace="http://schemas.datacontract.org/2004/07/WeltaRo.Web.Service.DataDefinition")]
    public class SelectEntityListHandleFromEntityRequest : RequestSessionBase {
        
        private int EntityHandleField;
        
        private string EntityListAttributeNameField;
        
        private string RestrictionClassnameField;
        
        private VellaLio.Sorting[] SortingsField;
        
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
        public string EntityListAttributeName {
            get {
                return this.EntityListAttributeNameField;
            }
            set {
                this.EntityListAttributeNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string RestrictionClassname {
            get {
                return this.RestrictionClassnameField;
            }
            set {
                this.RestrictionClassnameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public VellaLio.Sorting[] Sortings {
            get {
                return this.SortingsField;
            }
            set {
                this.SortingsField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="SetCurrentClientCallbackQueryAnswerRequest", Namespace="http://schemas.datacontract.org/2004/07/WeltaRo.Web.Service.DataDefinition")]
    public class SetCurrentClientCallbackQueryAnswerRequest : RequestSessionBase {
        
        private VellaLio.ClientCallbackQuery queryField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public VellaLio.ClientCallbackQuery query {
            get {
                return this.queryField;
            }
            set {
                this.queryField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetUnitListRequest", Namespace="http://schemas.datacontract.org/2004/07/WeltaRo.Web.Service.DataDefinition")]
    public class GetUnitListRequest : RequestSessionBase {
        
        private string ConvertibleUnitNameField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ConvertibleUnitName {
            get {
                return this.ConvertibleUnitNameField;
            }
            set {
                this.ConvertibleUnitNameField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ConvertUnitValueRequest", Namespace="http://schemas.datacontract.org/2004/07/WeltaRo.Web.Service.DataDefinition")]
    public class ConvertUnitValueRequest : RequestSessionBase {
        
        private string SourceUnitNameField;
        
        private decimal SourceValueField;
        
        private string TargetUnitNameField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SourceUnitName {
            get {
                return this.SourceUnitNameField;
            }
            set {
                this.SourceUnitNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal SourceValue {
            get {
                return this.SourceValueField;
            }
            set {
                this.SourceValueField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TargetUnitName {
            get {
                return this.TargetUnitNameField;
            }
            set {
                this.TargetUnitNameField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetCallFunctionContextRequest", Namespace="http://schemas.datacontract.org/2004/07/WeltaRo.Web.Service.DataDefinition")]
    public class GetCallFunctionContextRequest : RequestSessionBase {
        
        private VellaLio.Session.CALLFUNCTION_CONTEXT_TYPE ContextTypeField;
        
        private VellaLio.NamedValue[] ContextValueListField;
        
        private int EntityHandleField;
        
        private string FunctionnameField;
        
        private bool ReadOnlyContextField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public VellaLio.Session.CALLFUNCTION_CONTEXT_TYPE ContextType {
            get {
                return this.ContextTypeField;
            }
            set {
                this.ContextTypeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public VellaLio.NamedValue[] ContextValueList {
            get {
                return this.ContextValueListField;
            }
            set {
                this.ContextValueListField = value;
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
        public string Functionname {
            get {
                return this.FunctionnameField;
            }
            set {
                this.FunctionnameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool ReadOnlyContext {
            get {
                return this.ReadOnlyContextField;
            }
            set {
                this.ReadOnlyContextField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="CallFunctionRequest", Namespace="http://schemas.datacontract.org/2004/07/WeltaRo.Web.Service.DataDefinition")]
    public class CallFunctionRequest : RequestSessionBase {
        
        private VellaLio.NamedValue[] ContextValueListField;
        
        private int EntityHandleField;
        
        private string FunctionnameField;
        
        private bool ReadOnlyContextField;
        
        private bool RightClickContextField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public VellaLio.NamedValue[] ContextValueList {
            get {
                return this.ContextValueListField;
            }
            set {
                this.ContextValueListField = value;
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
        public string Functionname {
            get {
                return this.FunctionnameField;
            }
            set {
                this.FunctionnameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool ReadOnlyContext {
            get {
                return this.ReadOnlyContextField;
            }
            set {
                this.ReadOnlyContextField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool RightClickContext {
            get {
                return this.RightClickContextField;
            }
            set {
                this.RightClickContextField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="SetActiveUserRoleRequest", Namespace="http://schemas.datacontract.org/2004/07/WeltaRo.Web.Service.DataDefinition")]
    public class SetActiveUserRoleRequest : RequestSessionBase {
        
        private string UserRoleNameField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string UserRoleName {
            get {
                return this.UserRoleNameField;
            }
            set {
                this.UserRoleNameField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="SelectEntityListAggregationRequest", Namespace="http://schemas.datacontract.org/2004/07/WeltaRo.Web.Service.DataDefinition")]
    public class SelectEntityListAggregationRequest : RequestSessionBase {
        
        private VellaLio.EntityListAggregationRequest RequestDataField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public VellaLio.EntityListAggregationRequest RequestData {
            get {
                return this.RequestDataField;
            }
            set {
                this.RequestDataField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="EntityMakeStubRequest", Namespace="http://schemas.datacontract.org/2004/07/WeltaRo.Web.Service.DataDefinition")]
    public class EntityMakeStubRequest : RequestSessionBase {
        
        private int EntityHandleField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int EntityHandle {
            get {
                return this.EntityHandleField;
            }
            set {
                this.EntityHandleField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="EntityPoolPushWorksetRequest", Namespace="http://schemas.datacontract.org/2004/07/WeltaRo.Web.Service.DataDefinition")]
    public class EntityPoolPushWorksetRequest : RequestSessionBase {
        
        private string NameField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Name {
            get {
                return this.NameField;
            }
            set {
                this.NameField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="EntityPoolDumpWorksetsRequest", Namespace="http://schemas.datacontract.org/2004/07/WeltaRo.Web.Service.DataDefinition")]
    public class EntityPoolDumpWorksetsRequest : RequestSessionBase {
        
        private string FilenameField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Filename {
            get {
                return this.FilenameField;
            }
            set {
                this.FilenameField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="OpenSessionRequest", Namespace="http://schemas.datacontract.org/2004/07/WeltaRo.Web.Service.DataDefinition")]
    public class OpenSessionRequest : RequestBase {
        
        private VellaLio.Logon LogonDataField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public VellaLio.Logon LogonData {
            get {
                return this.LogonDataField;
            }
            set {
                this.LogonDataField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="Version", Namespace="http://schemas.datacontract.org/2004/07/SolroFen.Model")]
    public struct Version {
        
        private int BuildField;
        
        private int MajorField;
        
        private int MinorField;
        
        private int RevisionField;
        
        private string VersionDescriptionField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Build {
            get {
                return this.BuildField;
            }
            set {
                this.BuildField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Major {
            get {
                return this.MajorField;
            }
            set {
                this.MajorField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Minor {
            get {
                return this.MinorField;
            }
            set {
                this.MinorField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Revision {
            get {
                return this.RevisionField;
            }
            set {
                this.RevisionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string VersionDescription {
            get {
                return this.VersionDescriptionField;
            }
            set {
                this.VersionDescriptionField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="RuntimeInfo", Namespace="http://schemas.datacontract.org/2004/07/SolroFen.Model")]
    public struct RuntimeInfo {
        
        private int AvailablePhysicalMemoryMBField;
        
        private int AvailableVirtualMemoryMBField;
        
        private uint FunctionCallsCurrentField;
        
        private uint FunctionCallsMaximalField;
        
        private uint FunctionCallsParallelField;
        
        private uint FunctionCallsTotalField;
        
        private uint GlobalRuntimeIDField;
        
        private bool IsWow64Field;
        
        private int MemoryConsumptionPercentField;
        
        private int ProcessMemoryMBField;
        
        private int ProcessorArchitectureField;
        
        private int TotalPhysicalMemoryMBField;
        
        private int TotalVirtualMemoryMBField;
        
        private int WebSessionCountField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int AvailablePhysicalMemoryMB {
            get {
                return this.AvailablePhysicalMemoryMBField;
            }
            set {
                this.AvailablePhysicalMemoryMBField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int AvailableVirtualMemoryMB {
            get {
                return this.AvailableVirtualMemoryMBField;
            }
            set {
                this.AvailableVirtualMemoryMBField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public uint FunctionCallsCurrent {
            get {
                return this.FunctionCallsCurrentField;
            }
            set {
                this.FunctionCallsCurrentField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public uint FunctionCallsMaximal {
            get {
                return this.FunctionCallsMaximalField;
            }
            set {
                this.FunctionCallsMaximalField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public uint FunctionCallsParallel {
            get {
                return this.FunctionCallsParallelField;
            }
            set {
                this.FunctionCallsParallelField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public uint FunctionCallsTotal {
            get {
                return this.FunctionCallsTotalField;
            }
            set {
                this.FunctionCallsTotalField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public uint GlobalRuntimeID {
            get {
                return this.GlobalRuntimeIDField;
            }
            set {
                this.GlobalRuntimeIDField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsWow64 {
            get {
                return this.IsWow64Field;
            }
            set {
                this.IsWow64Field = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int MemoryConsumptionPercent {
            get {
                return this.MemoryConsumptionPercentField;
            }
            set {
                this.MemoryConsumptionPercentField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ProcessMemoryMB {
            get {
                return this.ProcessMemoryMBField;
            }
            set {
                this.ProcessMemoryMBField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ProcessorArchitecture {
            get {
                return this.ProcessorArchitectureField;
            }
            set {
                this.ProcessorArchitectureField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int TotalPhysicalMemoryMB {
            get {
                return this.TotalPhysicalMemoryMBField;
            }
            set {
                this.TotalPhysicalMemoryMBField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int TotalVirtualMemoryMB {
            get {
                return this.TotalVirtualMemoryMBField;
            }
            set {
                this.TotalVirtualMemoryMBField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int WebSessionCount {
            get {
                return this.WebSessionCountField;
            }
            set {
                this.WebSessionCountField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="Session", Namespace="http://schemas.datacontract.org/2004/07/SolroFen.Model")]
    public class Session {
        
        private string IdField;
        
        private bool IsInMetadataModeField;
        
        private LoginLanguage LoginLanguageField;
        
        private int RemainingTimeSecondsField;
        
        private System.DateTime TimeoutAtField;
        
        private int TimeoutMinutesField;
        
        private string TwoLetterISOCountryCodeField;
        
        private string TwoLetterISOLanguageCodeField;
        
        private string UsernameField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Id {
            get {
                return this.IdField;
            }
            set {
                this.IdField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsInMetadataMode {
            get {
                return this.IsInMetadataModeField;
            }
            set {
                this.IsInMetadataModeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public LoginLanguage LoginLanguage {
            get {
                return this.LoginLanguageField;
            }
            set {
                this.LoginLanguageField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int RemainingTimeSeconds {
            get {
                return this.RemainingTimeSecondsField;
            }
            set {
                this.RemainingTimeSecondsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime TimeoutAt {
            get {
                return this.TimeoutAtField;
            }
            set {
                this.TimeoutAtField = value;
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
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TwoLetterISOCountryCode {
            get {
                return this.TwoLetterISOCountryCodeField;
            }
            set {
                this.TwoLetterISOCountryCodeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TwoLetterISOLanguageCode {
            get {
                return this.TwoLetterISOLanguageCodeField;
            }
            set {
                this.TwoLetterISOLanguageCodeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Username {
            get {
                return this.UsernameField;
            }
            set {
                this.UsernameField = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
        [System.Runtime.Serialization.DataContractAttribute(Name="Session.CALLFUNCTION_CONTEXT_TYPE", Namespace="http://schemas.datacontract.org/2004/07/SolroFen.Model")]
        public enum CALLFUNCTION_CONTEXT_TYPE {
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            UNKNOWN = 0,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            TOOLBAR = 1,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            PAGEBUTTON = 2,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            BUTTON = 3,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            CALLFUNCTION = 4,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            FAVORITES = 5,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            CMDLINE = 6,
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="LoginLanguage", Namespace="http://schemas.datacontract.org/2004/07/SolroFen.Model.Metadata")]
    public class LoginLanguage {
        
        private string LanguageCodeField;
        
        private string LanguageNameField;
        
        private string NameField;
        
        private string RegionCodeField;
        
        private string RegionNameField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LanguageCode {
            get {
                return this.LanguageCodeField;
            }
            set {
                this.LanguageCodeField = value;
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
        public string Name {
            get {
                return this.NameField;
            }
            set {
                this.NameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string RegionCode {
            get {
                return this.RegionCodeField;
            }
            set {
                this.RegionCodeField = value;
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
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="Client", Namespace="http://schemas.datacontract.org/2004/07/SolroFen.Model.Metadata")]
    public class Client {
        
        private string CommentField;
        
        private string NameField;
        
        private int NumberField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Comment {
            get {
                return this.CommentField;
            }
            set {
                this.CommentField = value;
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
        public int Number {
            get {
                return this.NumberField;
            }
            set {
                this.NumberField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="Scope", Namespace="http://schemas.datacontract.org/2004/07/SolroFen.Model.Metadata")]
    public class Scope {
        
        private string CommentField;
        
        private string NameField;
        
        private int NumberField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Comment {
            get {
                return this.CommentField;
            }
            set {
                this.CommentField = value;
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
        public int Number {
            get {
                return this.NumberField;
            }
            set {
                this.NumberField = value;
            }
        }
    }
}
