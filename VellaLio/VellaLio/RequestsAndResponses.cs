#pragma warning disable 1591

namespace VellaLio {
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="AddEntityRefRequest", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class AddEntityRefRequest : VellaLio.RequestSessionBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="AddEntityRefResponse", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class AddEntityRefResponse : VellaLio.ResponseBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="AddEntitylistRefRequest", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class AddEntitylistRefRequest : VellaLio.RequestSessionBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="AddEntitylistRefResponse", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class AddEntitylistRefResponse : VellaLio.ResponseBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="BeginEditEntityRequest", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class BeginEditEntityRequest : VellaLio.RequestSessionBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="BeginEditEntityResponse", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class BeginEditEntityResponse : VellaLio.ResponseBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CallFunctionResponse", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class CallFunctionResponse : VellaLio.ResponseBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CallUserDefinedSafeFunctionRequest", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class CallUserDefinedSafeFunctionRequest : VellaLio.RequestSessionBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CallUserDefinedSafeFunctionResponse", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class CallUserDefinedSafeFunctionResponse : VellaLio.ResponseBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CanStoreEntityRequest", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class CanStoreEntityRequest : VellaLio.RequestSessionBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CanStoreEntityResponse", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class CanStoreEntityResponse : VellaLio.ResponseBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ChangePasswordResponse", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class ChangePasswordResponse : VellaLio.ResponseBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ChangePasswordSecurelyResponse", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class ChangePasswordSecurelyResponse : VellaLio.ResponseBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ClearHandlesRequest", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class ClearHandlesRequest : VellaLio.RequestSessionBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ClearHandlesResponse", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class ClearHandlesResponse : VellaLio.ResponseBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CloneEntityResponse", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class CloneEntityResponse : VellaLio.ResponseBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CloseSessionRequest", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class CloseSessionRequest : VellaLio.RequestSessionBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CommitResponse", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class CommitResponse : VellaLio.ResponseBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ConvertUnitValueResponse", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class ConvertUnitValueResponse : VellaLio.ResponseBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CreateEntityResponse", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class CreateEntityResponse : VellaLio.ResponseBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="DeleteEntityRequest", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class DeleteEntityRequest : VellaLio.RequestSessionBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="DeleteEntityResponse", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class DeleteEntityResponse : VellaLio.ResponseBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="EntityMakeStubResponse", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class EntityMakeStubResponse : VellaLio.ResponseBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="EntityPoolDumpWorksetsResponse", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class EntityPoolDumpWorksetsResponse : VellaLio.ResponseBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="EntityPoolGetWorksetInfosRequest", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class EntityPoolGetWorksetInfosRequest : VellaLio.RequestSessionBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="EntityPoolGetWorksetInfosResponse", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class EntityPoolGetWorksetInfosResponse : VellaLio.ResponseBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="EntityPoolPopWorksetRequest", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class EntityPoolPopWorksetRequest : VellaLio.RequestSessionBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="EntityPoolPopWorksetResponse", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class EntityPoolPopWorksetResponse : VellaLio.ResponseBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="EntityPoolPushWorksetResponse", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class EntityPoolPushWorksetResponse : VellaLio.ResponseBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="EntityPoolRestoreWorksetRequest", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class EntityPoolRestoreWorksetRequest : VellaLio.RequestSessionBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="EntityPoolRestoreWorksetResponse", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class EntityPoolRestoreWorksetResponse : VellaLio.ResponseBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="EntityPoolSuspendWorksetRequest", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class EntityPoolSuspendWorksetRequest : VellaLio.RequestSessionBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="EntityPoolSuspendWorksetResponse", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class EntityPoolSuspendWorksetResponse : VellaLio.ResponseBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="FindEntityIndexResponse", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class FindEntityIndexResponse : VellaLio.ResponseBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="FindSearchableDisplaynameItemRequest", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class FindSearchableDisplaynameItemRequest : VellaLio.RequestSessionBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="FindSearchableDisplaynameItemResponse", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class FindSearchableDisplaynameItemResponse : VellaLio.ResponseBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetActiveClientsRequest", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class GetActiveClientsRequest : VellaLio.RequestSessionBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetActiveClientsResponse", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class GetActiveClientsResponse : VellaLio.ResponseBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetActiveScopesRequest", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class GetActiveScopesRequest : VellaLio.RequestSessionBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetActiveScopesResponse", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class GetActiveScopesResponse : VellaLio.ResponseBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetActiveUserRoleRequest", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class GetActiveUserRoleRequest : VellaLio.RequestSessionBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetActiveUserRoleResponse", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class GetActiveUserRoleResponse : VellaLio.ResponseBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetAllClassNamesRequest", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class GetAllClassNamesRequest : VellaLio.RequestSessionBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetAllClassNamesResponse", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class GetAllClassNamesResponse : VellaLio.ResponseBase {
        
        private string[] ResultField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string[] Result {
            get {
                return this.ResultField;
            }
            set {
                this.ResultField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetAllClientGroupsRequest", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class GetAllClientGroupsRequest : VellaLio.RequestSessionBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetAllClientGroupsResponse", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class GetAllClientGroupsResponse : VellaLio.ResponseBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetAllScopeGroupsRequest", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class GetAllScopeGroupsRequest : VellaLio.RequestSessionBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetAllScopeGroupsResponse", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class GetAllScopeGroupsResponse : VellaLio.ResponseBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetAttributeDescriptorArrayRequest", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class GetAttributeDescriptorArrayRequest : VellaLio.RequestSessionBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetAttributeDescriptorArrayResponse", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class GetAttributeDescriptorArrayResponse : VellaLio.ResponseBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetAttributeDescriptorRequest", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class GetAttributeDescriptorRequest : VellaLio.RequestSessionBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetAttributeDescriptorResponse", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class GetAttributeDescriptorResponse : VellaLio.ResponseBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetAvailableClientsRequest", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class GetAvailableClientsRequest : VellaLio.RequestSessionBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetAvailableClientsResponse", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class GetAvailableClientsResponse : VellaLio.ResponseBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetAvailableScopesRequest", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class GetAvailableScopesRequest : VellaLio.RequestSessionBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetAvailableScopesResponse", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class GetAvailableScopesResponse : VellaLio.ResponseBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetCallFunctionContextResponse", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class GetCallFunctionContextResponse : VellaLio.ResponseBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetChangedEntitiesInfoRequest", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class GetChangedEntitiesInfoRequest : VellaLio.RequestSessionBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetChangedEntitiesInfoResponse", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class GetChangedEntitiesInfoResponse : VellaLio.ResponseBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetComplexAttributeDescriptorArrayRequest", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class GetComplexAttributeDescriptorArrayRequest : VellaLio.RequestSessionBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetComplexAttributeDescriptorArrayResponse", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class GetComplexAttributeDescriptorArrayResponse : VellaLio.ResponseBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetComplexAttributeDescriptorRequest", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class GetComplexAttributeDescriptorRequest : VellaLio.RequestSessionBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetComplexAttributeDescriptorResponse", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class GetComplexAttributeDescriptorResponse : VellaLio.ResponseBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetCurrentUserEntityDataResponse", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class GetCurrentUserEntityDataResponse : VellaLio.ResponseBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetCurrentWriteableClientRequest", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class GetCurrentWriteableClientRequest : VellaLio.RequestSessionBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetCurrentWriteableClientResponse", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class GetCurrentWriteableClientResponse : VellaLio.ResponseBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetCurrentWriteableScopeRequest", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class GetCurrentWriteableScopeRequest : VellaLio.RequestSessionBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetCurrentWriteableScopeResponse", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class GetCurrentWriteableScopeResponse : VellaLio.ResponseBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetDatabaseVersionRequest", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class GetDatabaseVersionRequest : VellaLio.RequestSessionBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetEntityDataRequest", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class GetEntityDataRequest : VellaLio.RequestSessionBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetEntityDataResponse", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class GetEntityDataResponse : VellaLio.ResponseBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetEntityDescriptorArrayRequest", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class GetEntityDescriptorArrayRequest : VellaLio.RequestSessionBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetEntityDescriptorArrayResponse", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class GetEntityDescriptorArrayResponse : VellaLio.ResponseBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetEntityDescriptorRequest", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class GetEntityDescriptorRequest : VellaLio.RequestSessionBase {
        
        private string ClassnameField;
        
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
    [System.Runtime.Serialization.DataContractAttribute(Name="GetEntityDescriptorResponse", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class GetEntityDescriptorResponse : VellaLio.ResponseBase {
        
        private VellaLio.EntityDescriptor ResultField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public VellaLio.EntityDescriptor Result {
            get {
                return this.ResultField;
            }
            set {
                this.ResultField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetEntityDisplayColorsRequest", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class GetEntityDisplayColorsRequest : VellaLio.RequestSessionBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetEntityDisplayColorsResponse", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class GetEntityDisplayColorsResponse : VellaLio.ResponseBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetEntityListDataRequest", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class GetEntityListDataRequest : VellaLio.RequestSessionBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetEntityListDataResponse", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class GetEntityListDataResponse : VellaLio.ResponseBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetEntityRefCountRequest", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class GetEntityRefCountRequest : VellaLio.RequestSessionBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetEntityRefCountResponse", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class GetEntityRefCountResponse : VellaLio.ResponseBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetEntityRefListRequest", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class GetEntityRefListRequest : VellaLio.RequestSessionBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetEntityRefListResponse", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class GetEntityRefListResponse : VellaLio.ResponseBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetEntitylistRefCountRequest", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class GetEntitylistRefCountRequest : VellaLio.RequestSessionBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetEntitylistRefCountResponse", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class GetEntitylistRefCountResponse : VellaLio.ResponseBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetEntitylistRefListRequest", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class GetEntitylistRefListRequest : VellaLio.RequestSessionBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetEntitylistRefListResponse", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class GetEntitylistRefListResponse : VellaLio.ResponseBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetFilterParameterDescriptorsRequest", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class GetFilterParameterDescriptorsRequest : VellaLio.RequestSessionBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetFilterParameterDescriptorsResponse", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class GetFilterParameterDescriptorsResponse : VellaLio.ResponseBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetInterfaceVersionRequest", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class GetInterfaceVersionRequest : VellaLio.RequestBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetKernelVersionRequest", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class GetKernelVersionRequest : VellaLio.RequestBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetListOfPslControlDescriptorsRequest", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class GetListOfPslControlDescriptorsRequest : VellaLio.RequestSessionBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetListOfPslControlDescriptorsResponse", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class GetListOfPslControlDescriptorsResponse : VellaLio.ResponseBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetListOfPslControlsByControlRequest", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class GetListOfPslControlsByControlRequest : VellaLio.RequestSessionBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetListOfPslControlsByControlResponse", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class GetListOfPslControlsByControlResponse : VellaLio.ResponseBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetListOfPslControlsBySearchModeResponse", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class GetListOfPslControlsBySearchModeResponse : VellaLio.ResponseBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetListOfPslFiltersRequest", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class GetListOfPslFiltersRequest : VellaLio.RequestSessionBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetListOfPslFiltersResponse", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class GetListOfPslFiltersResponse : VellaLio.ResponseBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetLoginLanguageListRequest", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class GetLoginLanguageListRequest : VellaLio.RequestBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetLoginLanguageListResponse", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class GetLoginLanguageListResponse : VellaLio.ResponseBase {
        
        private VellaLio.LoginLanguage[] ResultField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public VellaLio.LoginLanguage[] Result {
            get {
                return this.ResultField;
            }
            set {
                this.ResultField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetRuntimeInfoRequest", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class GetRuntimeInfoRequest : VellaLio.RequestBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetServerFileFilterRequest", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class GetServerFileFilterRequest : VellaLio.RequestSessionBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetServerFileFilterResponse", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class GetServerFileFilterResponse : VellaLio.ResponseBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetSessionRequest", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class GetSessionRequest : VellaLio.RequestSessionBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetSystemCultureRequest", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class GetSystemCultureRequest : VellaLio.RequestSessionBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetSystemCultureResponse", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class GetSystemCultureResponse : VellaLio.ResponseBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetSystemLanguageListRequest", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class GetSystemLanguageListRequest : VellaLio.RequestBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetSystemLanguageListResponse", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class GetSystemLanguageListResponse : VellaLio.ResponseBase {
        
        private VellaLio.Language[] ResultField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public VellaLio.Language[] Result {
            get {
                return this.ResultField;
            }
            set {
                this.ResultField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetUnitListResponse", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class GetUnitListResponse : VellaLio.ResponseBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetUserRolesRequest", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class GetUserRolesRequest : VellaLio.RequestSessionBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetUserRolesResponse", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class GetUserRolesResponse : VellaLio.ResponseBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="HasPrivilegeRequest", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class HasPrivilegeRequest : VellaLio.RequestSessionBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="HasPrivilegeResponse", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class HasPrivilegeResponse : VellaLio.ResponseBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ReleaseEntityRefRequest", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class ReleaseEntityRefRequest : VellaLio.RequestSessionBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ReleaseEntityRefResponse", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class ReleaseEntityRefResponse : VellaLio.ResponseBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ReleaseEntitylistRefRequest", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class ReleaseEntitylistRefRequest : VellaLio.RequestSessionBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ReleaseEntitylistRefResponse", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class ReleaseEntitylistRefResponse : VellaLio.ResponseBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ResetAllCallbackQueriesRequest", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class ResetAllCallbackQueriesRequest : VellaLio.RequestSessionBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ResetAllCallbackQueriesResponse", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class ResetAllCallbackQueriesResponse : VellaLio.ResponseBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ResetExecutionCounterRequest", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class ResetExecutionCounterRequest : VellaLio.RequestBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="RollbackRequest", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class RollbackRequest : VellaLio.RequestSessionBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="RollbackResponse", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class RollbackResponse : VellaLio.ResponseBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SelectEntityHandleAndGetDataRequest", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class SelectEntityHandleAndGetDataRequest : VellaLio.RequestSessionBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SelectEntityHandleAndGetDataResponse", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class SelectEntityHandleAndGetDataResponse : VellaLio.ResponseBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SelectEntityHandleResponse", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class SelectEntityHandleResponse : VellaLio.ResponseBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SelectEntityListAggregationResponse", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class SelectEntityListAggregationResponse : VellaLio.ResponseBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SelectEntityListHandleAndGetDataRequest", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class SelectEntityListHandleAndGetDataRequest : VellaLio.RequestSessionBase {
        
        private VellaLio.BaseFilter[] FiltersField;
        
        private VellaLio.EntityListRequest RequestField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public VellaLio.BaseFilter[] Filters {
            get {
                return this.FiltersField;
            }
            set {
                this.FiltersField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public VellaLio.EntityListRequest Request {
            get {
                return this.RequestField;
            }
            set {
                this.RequestField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SelectEntityListHandleAndGetDataResponse", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class SelectEntityListHandleAndGetDataResponse : VellaLio.ResponseBase {
        
        private VellaLio.EntityListData ResultField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public VellaLio.EntityListData Result {
            get {
                return this.ResultField;
            }
            set {
                this.ResultField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SelectEntityListHandleFromEntityResponse", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class SelectEntityListHandleFromEntityResponse : VellaLio.ResponseBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SelectEntityListHandleRequest", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class SelectEntityListHandleRequest : VellaLio.RequestSessionBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SelectEntityListHandleResponse", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class SelectEntityListHandleResponse : VellaLio.ResponseBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SetActiveClientsResponse", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class SetActiveClientsResponse : VellaLio.ResponseBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SetActiveScopesResponse", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class SetActiveScopesResponse : VellaLio.ResponseBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SetActiveUserRoleResponse", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class SetActiveUserRoleResponse : VellaLio.ResponseBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SetAppIdRequest", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class SetAppIdRequest : VellaLio.RequestSessionBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SetAppIdResponse", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class SetAppIdResponse : VellaLio.ResponseBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SetCurrentClientCallbackQueryAnswerResponse", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class SetCurrentClientCallbackQueryAnswerResponse : VellaLio.ResponseBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SetCurrentWriteableClientResponse", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class SetCurrentWriteableClientResponse : VellaLio.ResponseBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SetCurrentWriteableScopeResponse", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class SetCurrentWriteableScopeResponse : VellaLio.ResponseBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SetEntityAttributesRequest", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class SetEntityAttributesRequest : VellaLio.RequestSessionBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SetEntityAttributesResponse", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class SetEntityAttributesResponse : VellaLio.ResponseBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SynchronizeEntitiesInListWithDbRequest", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class SynchronizeEntitiesInListWithDbRequest : VellaLio.RequestSessionBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SynchronizeEntitiesInListWithDbResponse", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class SynchronizeEntitiesInListWithDbResponse : VellaLio.ResponseBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SynchronizeEntityWithDbRequest", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class SynchronizeEntityWithDbRequest : VellaLio.RequestSessionBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SynchronizeEntityWithDbResponse", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class SynchronizeEntityWithDbResponse : VellaLio.ResponseBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Attribute", Namespace="http://schemas.datacontract.org/2004/07/SolroFen.Model.Userdata")]
    public partial class Attribute {
        
        private string NameField;
        
        private string ValueField;
        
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
        public string Value {
            get {
                return this.ValueField;
            }
            set {
                this.ValueField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="EntityListRequest", Namespace="http://schemas.datacontract.org/2004/07/SolroFen.Model.Userdata")]
    public partial class EntityListRequest {
        
        private string[] ComplexAttributeNamesField;
        
        private int LimitSizeField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string[] ComplexAttributeNames {
            get {
                return this.ComplexAttributeNamesField;
            }
            set {
                this.ComplexAttributeNamesField = value;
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
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="NamedValue", Namespace="http://schemas.datacontract.org/2004/07/SolroFen.Model")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.NamedValueEx))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.FilterCondition))]
    public partial class NamedValue {
        
        private string NameField;
        
        private string ValueField;
        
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
        public string Value {
            get {
                return this.ValueField;
            }
            set {
                this.ValueField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="NamedValueEx", Namespace="http://schemas.datacontract.org/2004/07/SolroFen.Model")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.FilterCondition))]
    public partial class NamedValueEx : VellaLio.NamedValue {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ClientCallbackQuery", Namespace="http://schemas.datacontract.org/2004/07/SolroFen.Model")]
    public partial class ClientCallbackQuery {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="DisplayColor", Namespace="http://schemas.datacontract.org/2004/07/SolroFen.Model.Color")]
    public partial class DisplayColor {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="AttributeDisplayColor", Namespace="http://schemas.datacontract.org/2004/07/SolroFen.Model.Color")]
    public partial class AttributeDisplayColor {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetSessionFault", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service")]
    public partial class GetSessionFault {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="NativeFault", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service")]
    public partial class NativeFault {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CallbackQueryPendingFault", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service")]
    public partial class CallbackQueryPendingFault {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetFileByEntityHandle", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetFileByEntityHandle {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public int EntityHandle;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string SessionID;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetFileByPath", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetFileByPath {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public string FilePath;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
        public string SessionID;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetFile", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetFile {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetFileInfosByEntityHandle", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetFileInfosByEntityHandle {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetFileInfosByPath", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class GetFileInfosByPath {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="FileInformations", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class FileInformations1 {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="FileUploadMessage", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class FileUploadMessage {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public int DocumentHandle;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public string Filename;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public string PathAttribute;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public string SessionID;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public string TargetPath;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public System.IO.Stream DataStream;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="WSWeb_CopyFileToPitResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class WSWeb_CopyFileToPitResponse {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DeleteFile", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class DeleteFile {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public int DocumentHandle;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public string Filename;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public string PathAttribute;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public string SessionID;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public string TargetPath;
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="WSWeb_DeleteFileFromPitResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class WSWeb_DeleteFileFromPitResponse {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CallUserDefinedSafeFunction", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class CallUserDefinedSafeFunction {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CallUserDefinedSafeFunctionResult", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class CallUserDefinedSafeFunctionResult {
    }
}

#pragma warning restore 1591
