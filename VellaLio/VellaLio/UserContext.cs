namespace VellaLio
{
    using System.Diagnostics;
    using System.Runtime.Serialization;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="RequestBase", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinitio" +
        "n")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetKernelVersionRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetRuntimeInfoRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.ResetExecutionCounterRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.RequestSessionBase))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetDatabaseVersionRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetSessionRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.CloseSessionRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.SetActiveClientsRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.SetActiveScopesRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetActiveClientsRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetActiveScopesRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetCurrentWriteableClientRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetCurrentWriteableScopeRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.SetCurrentWriteableClientRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.SetCurrentWriteableScopeRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.ChangePasswordRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.ChangePasswordSecurelyRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetCurrentUserEntityDataRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.CommitRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.RollbackRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.ClearHandlesRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.CreateEntityRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.CloneEntityRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.SelectEntityHandleRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetEntityDataRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.SelectEntityHandleAndGetDataRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.SetEntityAttributesRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.DeleteEntityRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.BeginEditEntityRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.CanStoreEntityRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetEntityListDataRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.SelectEntityListHandleRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.SelectEntityListHandleAndGetDataRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetServerFileFilterRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetAllClassNamesRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetEntityDescriptorRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetEntityDescriptorArrayRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetAttributeDescriptorRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetAttributeDescriptorArrayRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetComplexAttributeDescriptorRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetComplexAttributeDescriptorArrayRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.FindSearchableDisplaynameItemRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetAvailableClientsRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetAvailableScopesRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetAllClientGroupsRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetAllScopeGroupsRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.HasPrivilegeRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.AddEntityRefRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.ReleaseEntityRefRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetEntityRefCountRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetEntityRefListRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.AddEntitylistRefRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.ReleaseEntitylistRefRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetEntitylistRefCountRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetEntitylistRefListRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.SynchronizeEntityWithDbRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.SynchronizeEntitiesInListWithDbRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.SetAppIdRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetEntityDisplayColorsRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetFilterParameterDescriptorsRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetListOfPslFiltersRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetListOfPslControlDescriptorsRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetListOfPslControlsByControlRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetListOfPslControlsBySearchModeRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.FindEntityIndexRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.SelectEntityListHandleFromEntityRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetSystemCultureRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.CallUserDefinedSafeFunctionRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.SetCurrentClientCallbackQueryAnswerRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetUnitListRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.ConvertUnitValueRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.ResetAllCallbackQueriesRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetChangedEntitiesInfoRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetCallFunctionContextRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.CallFunctionRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetUserRolesRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetActiveUserRoleRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.SetActiveUserRoleRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.SelectEntityListAggregationRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.EntityMakeStubRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.EntityPoolPushWorksetRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.EntityPoolPopWorksetRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.EntityPoolSuspendWorksetRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.EntityPoolRestoreWorksetRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.EntityPoolDumpWorksetsRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.EntityPoolGetWorksetInfosRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.OpenSessionRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetLoginLanguageListRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetSystemLanguageListRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetInterfaceVersionRequest))]
    public partial class RequestBase : VellaLio.DataObjectBase {
        
        public RequestBase() : 
                base() {
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="RequestSessionBase", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinitio" +
        "n")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetDatabaseVersionRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetSessionRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.CloseSessionRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.SetActiveClientsRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.SetActiveScopesRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetActiveClientsRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetActiveScopesRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetCurrentWriteableClientRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetCurrentWriteableScopeRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.SetCurrentWriteableClientRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.SetCurrentWriteableScopeRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.ChangePasswordRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.ChangePasswordSecurelyRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetCurrentUserEntityDataRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.CommitRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.RollbackRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.ClearHandlesRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.CreateEntityRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.CloneEntityRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.SelectEntityHandleRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetEntityDataRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.SelectEntityHandleAndGetDataRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.SetEntityAttributesRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.DeleteEntityRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.BeginEditEntityRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.CanStoreEntityRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetEntityListDataRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.SelectEntityListHandleRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.SelectEntityListHandleAndGetDataRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetServerFileFilterRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetAllClassNamesRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetEntityDescriptorRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetEntityDescriptorArrayRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetAttributeDescriptorRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetAttributeDescriptorArrayRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetComplexAttributeDescriptorRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetComplexAttributeDescriptorArrayRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.FindSearchableDisplaynameItemRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetAvailableClientsRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetAvailableScopesRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetAllClientGroupsRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetAllScopeGroupsRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.HasPrivilegeRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.AddEntityRefRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.ReleaseEntityRefRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetEntityRefCountRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetEntityRefListRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.AddEntitylistRefRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.ReleaseEntitylistRefRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetEntitylistRefCountRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetEntitylistRefListRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.SynchronizeEntityWithDbRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.SynchronizeEntitiesInListWithDbRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.SetAppIdRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetEntityDisplayColorsRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetFilterParameterDescriptorsRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetListOfPslFiltersRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetListOfPslControlDescriptorsRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetListOfPslControlsByControlRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetListOfPslControlsBySearchModeRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.FindEntityIndexRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.SelectEntityListHandleFromEntityRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetSystemCultureRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.CallUserDefinedSafeFunctionRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.SetCurrentClientCallbackQueryAnswerRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetUnitListRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.ConvertUnitValueRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.ResetAllCallbackQueriesRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetChangedEntitiesInfoRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetCallFunctionContextRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.CallFunctionRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetUserRolesRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetActiveUserRoleRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.SetActiveUserRoleRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.SelectEntityListAggregationRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.EntityMakeStubRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.EntityPoolPushWorksetRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.EntityPoolPopWorksetRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.EntityPoolSuspendWorksetRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.EntityPoolRestoreWorksetRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.EntityPoolDumpWorksetsRequest))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.EntityPoolGetWorksetInfosRequest))]
    public partial class RequestSessionBase : VellaLio.RequestBase {
        
        private string SessionIDField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SessionID {
            get {
                return this.SessionIDField;
            }
            set {
                this.SessionIDField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SetActiveClientsRequest", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinitio" +
        "n")]
    public partial class SetActiveClientsRequest : VellaLio.RequestSessionBase {
        
        private int[] ClientNumbersField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int[] ClientNumbers {
            get {
                return this.ClientNumbersField;
            }
            set {
                this.ClientNumbersField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SetActiveScopesRequest", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinitio" +
        "n")]
    public partial class SetActiveScopesRequest : VellaLio.RequestSessionBase {
        
        private int[] ScopeNumbersField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int[] ScopeNumbers {
            get {
                return this.ScopeNumbersField;
            }
            set {
                this.ScopeNumbersField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SetCurrentWriteableClientRequest", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinitio" +
        "n")]
    public partial class SetCurrentWriteableClientRequest : VellaLio.RequestSessionBase {
        
        private int ClientNumberField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ClientNumber {
            get {
                return this.ClientNumberField;
            }
            set {
                this.ClientNumberField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SetCurrentWriteableScopeRequest", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinitio" +
        "n")]
    public partial class SetCurrentWriteableScopeRequest : VellaLio.RequestSessionBase {
        
        private int ScopeNumberField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ScopeNumber {
            get {
                return this.ScopeNumberField;
            }
            set {
                this.ScopeNumberField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ChangePasswordRequest", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinitio" +
        "n")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.ChangePasswordSecurelyRequest))]
    public partial class ChangePasswordRequest : VellaLio.RequestSessionBase {
        
        private string NewPasswordField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string NewPassword {
            get {
                return this.NewPasswordField;
            }
            set {
                this.NewPasswordField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ChangePasswordSecurelyRequest", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinitio" +
        "n")]
    public partial class ChangePasswordSecurelyRequest : VellaLio.ChangePasswordRequest {
        
        private string CurrentPasswordField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CurrentPassword {
            get {
                return this.CurrentPasswordField;
            }
            set {
                this.CurrentPasswordField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetCurrentUserEntityDataRequest", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinitio" +
        "n")]
    public partial class GetCurrentUserEntityDataRequest : VellaLio.RequestSessionBase {
        
        private string[] AttributeNamesField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string[] AttributeNames {
            get {
                return this.AttributeNamesField;
            }
            set {
                this.AttributeNamesField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CommitRequest", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinitio" +
        "n")]
    public partial class CommitRequest : VellaLio.RequestSessionBase {
        
        private string CommitUserIdField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CommitUserId {
            get {
                return this.CommitUserIdField;
            }
            set {
                this.CommitUserIdField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CreateEntityRequest", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinitio" +
        "n")]
    public partial class CreateEntityRequest : VellaLio.RequestSessionBase {
        
        private string ClassnameField;
        
        private VellaLio.NamedValue[] NamedValuesField;
        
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
        public VellaLio.NamedValue[] NamedValues {
            get {
                return this.NamedValuesField;
            }
            set {
                this.NamedValuesField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CloneEntityRequest", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinitio" +
        "n")]
    public partial class CloneEntityRequest : VellaLio.RequestSessionBase {
        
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
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SelectEntityHandleRequest", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinitio" +
        "n")]
    public partial class SelectEntityHandleRequest : VellaLio.RequestSessionBase {
        
        private string ClassnameField;
        
        private string EntityIdField;
        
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
        public string EntityId {
            get {
                return this.EntityIdField;
            }
            set {
                this.EntityIdField = value;
            }
        }
    }
}
