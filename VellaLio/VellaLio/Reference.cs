#pragma warning disable 1591

namespace VellaLio {
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="DataObjectBase", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.ResponseBase))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetInterfaceVersionResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetKernelVersionResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetRuntimeInfoResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.ResetExecutionCounterResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetDatabaseVersionResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.OpenSessionResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetSessionResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.CloseSessionResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.SetActiveClientsResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.SetActiveScopesResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetActiveClientsResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetActiveScopesResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetCurrentWriteableClientResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetCurrentWriteableScopeResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.SetCurrentWriteableClientResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.SetCurrentWriteableScopeResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.ChangePasswordResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.ChangePasswordSecurelyResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetCurrentUserEntityDataResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.CommitResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.RollbackResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.ClearHandlesResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.CreateEntityResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.CloneEntityResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.SelectEntityHandleResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetEntityDataResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.SelectEntityHandleAndGetDataResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.SetEntityAttributesResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.DeleteEntityResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.BeginEditEntityResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.CanStoreEntityResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetEntityListDataResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.SelectEntityListHandleResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.SelectEntityListHandleAndGetDataResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetServerFileFilterResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetAllClassNamesResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetEntityDescriptorResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetEntityDescriptorArrayResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetAttributeDescriptorResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetAttributeDescriptorArrayResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetComplexAttributeDescriptorResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetComplexAttributeDescriptorArrayResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.FindSearchableDisplaynameItemResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetAvailableClientsResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetAvailableScopesResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetAllClientGroupsResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetAllScopeGroupsResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.HasPrivilegeResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.AddEntityRefResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.ReleaseEntityRefResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetEntityRefCountResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetEntityRefListResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.AddEntitylistRefResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.ReleaseEntitylistRefResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetEntitylistRefCountResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetEntitylistRefListResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.SynchronizeEntityWithDbResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.SynchronizeEntitiesInListWithDbResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.SetAppIdResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetEntityDisplayColorsResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetFilterParameterDescriptorsResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetListOfPslFiltersResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetListOfPslControlDescriptorsResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetListOfPslControlsByControlResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetListOfPslControlsBySearchModeResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.FindEntityIndexResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.SelectEntityListHandleFromEntityResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetSystemCultureResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.CallUserDefinedSafeFunctionResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetLoginLanguageListResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetSystemLanguageListResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.SetCurrentClientCallbackQueryAnswerResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetUnitListResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.ConvertUnitValueResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.ResetAllCallbackQueriesResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetChangedEntitiesInfoResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetCallFunctionContextResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.CallFunctionResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetUserRolesResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetActiveUserRoleResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.SetActiveUserRoleResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.SelectEntityListAggregationResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.EntityMakeStubResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.EntityPoolPushWorksetResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.EntityPoolPopWorksetResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.EntityPoolSuspendWorksetResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.EntityPoolRestoreWorksetResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.EntityPoolDumpWorksetsResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.EntityPoolGetWorksetInfosResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.RequestBase))]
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
    public partial class DataObjectBase : object {
        
        private System.Collections.Generic.Dictionary<string, object> HeaderField;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Collections.Generic.Dictionary<string, object> Header {
            get {
                return this.HeaderField;
            }
            set {
                this.HeaderField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ResponseBase", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetInterfaceVersionResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetKernelVersionResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetRuntimeInfoResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.ResetExecutionCounterResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetDatabaseVersionResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.OpenSessionResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetSessionResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.CloseSessionResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.SetActiveClientsResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.SetActiveScopesResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetActiveClientsResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetActiveScopesResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetCurrentWriteableClientResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetCurrentWriteableScopeResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.SetCurrentWriteableClientResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.SetCurrentWriteableScopeResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.ChangePasswordResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.ChangePasswordSecurelyResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetCurrentUserEntityDataResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.CommitResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.RollbackResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.ClearHandlesResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.CreateEntityResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.CloneEntityResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.SelectEntityHandleResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetEntityDataResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.SelectEntityHandleAndGetDataResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.SetEntityAttributesResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.DeleteEntityResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.BeginEditEntityResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.CanStoreEntityResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetEntityListDataResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.SelectEntityListHandleResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.SelectEntityListHandleAndGetDataResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetServerFileFilterResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetAllClassNamesResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetEntityDescriptorResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetEntityDescriptorArrayResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetAttributeDescriptorResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetAttributeDescriptorArrayResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetComplexAttributeDescriptorResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetComplexAttributeDescriptorArrayResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.FindSearchableDisplaynameItemResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetAvailableClientsResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetAvailableScopesResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetAllClientGroupsResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetAllScopeGroupsResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.HasPrivilegeResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.AddEntityRefResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.ReleaseEntityRefResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetEntityRefCountResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetEntityRefListResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.AddEntitylistRefResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.ReleaseEntitylistRefResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetEntitylistRefCountResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetEntitylistRefListResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.SynchronizeEntityWithDbResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.SynchronizeEntitiesInListWithDbResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.SetAppIdResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetEntityDisplayColorsResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetFilterParameterDescriptorsResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetListOfPslFiltersResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetListOfPslControlDescriptorsResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetListOfPslControlsByControlResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetListOfPslControlsBySearchModeResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.FindEntityIndexResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.SelectEntityListHandleFromEntityResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetSystemCultureResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.CallUserDefinedSafeFunctionResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetLoginLanguageListResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetSystemLanguageListResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.SetCurrentClientCallbackQueryAnswerResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetUnitListResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.ConvertUnitValueResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.ResetAllCallbackQueriesResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetChangedEntitiesInfoResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetCallFunctionContextResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.CallFunctionResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetUserRolesResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.GetActiveUserRoleResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.SetActiveUserRoleResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.SelectEntityListAggregationResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.EntityMakeStubResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.EntityPoolPushWorksetResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.EntityPoolPopWorksetResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.EntityPoolSuspendWorksetResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.EntityPoolRestoreWorksetResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.EntityPoolDumpWorksetsResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(VellaLio.EntityPoolGetWorksetInfosResponse))]
    public partial class ResponseBase : VellaLio.DataObjectBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetInterfaceVersionResponse", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class GetInterfaceVersionResponse : VellaLio.ResponseBase {
        
        private VellaLio.Version ResultField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public VellaLio.Version Result {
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
    [System.Runtime.Serialization.DataContractAttribute(Name="GetKernelVersionResponse", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class GetKernelVersionResponse : VellaLio.ResponseBase {
        
        private string BinaryVersionField;

        private VellaLio.Version ResultField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string BinaryVersion {
            get {
                return this.BinaryVersionField;
            }
            set {
                this.BinaryVersionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public VellaLio.Version Result {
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
    [System.Runtime.Serialization.DataContractAttribute(Name="GetRuntimeInfoResponse", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class GetRuntimeInfoResponse : VellaLio.ResponseBase {
        
        private VellaLio.RuntimeInfo ResultField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public VellaLio.RuntimeInfo Result {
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
    [System.Runtime.Serialization.DataContractAttribute(Name="ResetExecutionCounterResponse", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class ResetExecutionCounterResponse : VellaLio.ResponseBase {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetDatabaseVersionResponse", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class GetDatabaseVersionResponse : VellaLio.ResponseBase {
        
        private int ResultField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Result {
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
    [System.Runtime.Serialization.DataContractAttribute(Name="OpenSessionResponse", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class OpenSessionResponse : VellaLio.ResponseBase {
        
        private VellaLio.Session ResultField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public VellaLio.Session Result {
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
    [System.Runtime.Serialization.DataContractAttribute(Name="GetSessionResponse", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class GetSessionResponse : VellaLio.ResponseBase {
        
        private VellaLio.Session ResultField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public VellaLio.Session Result {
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
    [System.Runtime.Serialization.DataContractAttribute(Name="CloseSessionResponse", Namespace="http://schemas.datacontract.org/2004/07/PitIS.Web.Service.DataDefinition")]
    public partial class CloseSessionResponse : VellaLio.ResponseBase {
    }
}

#pragma warning restore 1591
