namespace VellaLio
{
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    public class WSWebClient : System.ServiceModel.ClientBase<IWSWeb>, IWSWeb
    {
        public WSWebClient() : 
                base(WSWebClient.GetDefaultBinding(), WSWebClient.GetDefaultEndpointAddress())
        {
            this.Endpoint.Name = EndpointConfiguration.BasicHttpBinding_IWSWeb.ToString();
        }
        
        public WSWebClient(EndpointConfiguration endpointConfiguration) : 
                base(WSWebClient.GetBindingForEndpoint(endpointConfiguration), WSWebClient.GetEndpointAddress(endpointConfiguration))
        {
            this.Endpoint.Name = endpointConfiguration.ToString();
        }
        
        public WSWebClient(EndpointConfiguration endpointConfiguration, string remoteAddress) : 
                base(WSWebClient.GetBindingForEndpoint(endpointConfiguration), new System.ServiceModel.EndpointAddress(remoteAddress))
        {
            this.Endpoint.Name = endpointConfiguration.ToString();
        }
        
        public WSWebClient(EndpointConfiguration endpointConfiguration, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(WSWebClient.GetBindingForEndpoint(endpointConfiguration), remoteAddress)
        {
            this.Endpoint.Name = endpointConfiguration.ToString();
        }
        
        public WSWebClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress)
        {
        }
        
        public System.Threading.Tasks.Task<GetInterfaceVersionResponse> GetInterfaceVersionAsync(GetInterfaceVersionRequest request)
        {
            return base.Channel.GetInterfaceVersionAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetKernelVersionResponse> GetKernelVersionAsync(GetKernelVersionRequest request)
        {
            return base.Channel.GetKernelVersionAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetRuntimeInfoResponse> GetRuntimeInfoAsync(GetRuntimeInfoRequest request)
        {
            return base.Channel.GetRuntimeInfoAsync(request);
        }
        
        public System.Threading.Tasks.Task<ResetExecutionCounterResponse> ResetExecutionCounterAsync(ResetExecutionCounterRequest request)
        {
            return base.Channel.ResetExecutionCounterAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetDatabaseVersionResponse> GetDatabaseVersionAsync(GetDatabaseVersionRequest request)
        {
            return base.Channel.GetDatabaseVersionAsync(request);
        }
        
        public System.Threading.Tasks.Task<OpenSessionResponse> OpenSessionAsync(OpenSessionRequest request)
        {
            return base.Channel.OpenSessionAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetSessionResponse> GetSessionAsync(GetSessionRequest request)
        {
            return base.Channel.GetSessionAsync(request);
        }
        
        public System.Threading.Tasks.Task<CloseSessionResponse> CloseSessionAsync(CloseSessionRequest request)
        {
            return base.Channel.CloseSessionAsync(request);
        }
        
        public System.Threading.Tasks.Task<SetActiveClientsResponse> SetActiveClientsAsync(SetActiveClientsRequest request)
        {
            return base.Channel.SetActiveClientsAsync(request);
        }
        
        public System.Threading.Tasks.Task<SetActiveScopesResponse> SetActiveScopesAsync(SetActiveScopesRequest request)
        {
            return base.Channel.SetActiveScopesAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetActiveClientsResponse> GetActiveClientsAsync(GetActiveClientsRequest request)
        {
            return base.Channel.GetActiveClientsAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetActiveScopesResponse> GetActiveScopesAsync(GetActiveScopesRequest request)
        {
            return base.Channel.GetActiveScopesAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetCurrentWriteableClientResponse> GetCurrentWriteableClientAsync(GetCurrentWriteableClientRequest request)
        {
            return base.Channel.GetCurrentWriteableClientAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetCurrentWriteableScopeResponse> GetCurrentWriteableScopeAsync(GetCurrentWriteableScopeRequest request)
        {
            return base.Channel.GetCurrentWriteableScopeAsync(request);
        }
        
        public System.Threading.Tasks.Task<SetCurrentWriteableClientResponse> SetCurrentWriteableClientAsync(SetCurrentWriteableClientRequest request)
        {
            return base.Channel.SetCurrentWriteableClientAsync(request);
        }
        
        public System.Threading.Tasks.Task<SetCurrentWriteableScopeResponse> SetCurrentWriteableScopeAsync(SetCurrentWriteableScopeRequest request)
        {
            return base.Channel.SetCurrentWriteableScopeAsync(request);
        }
        
        public System.Threading.Tasks.Task<ChangePasswordResponse> ChangePasswordAsync(ChangePasswordRequest request)
        {
            return base.Channel.ChangePasswordAsync(request);
        }
        
        public System.Threading.Tasks.Task<ChangePasswordSecurelyResponse> ChangePasswordSecurelyAsync(ChangePasswordSecurelyRequest request)
        {
            return base.Channel.ChangePasswordSecurelyAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetCurrentUserEntityDataResponse> GetCurrentUserEntityDataAsync(GetCurrentUserEntityDataRequest request)
        {
            return base.Channel.GetCurrentUserEntityDataAsync(request);
        }
        
        public System.Threading.Tasks.Task<CommitResponse> CommitAsync(CommitRequest request)
        {
            return base.Channel.CommitAsync(request);
        }
        
        public System.Threading.Tasks.Task<RollbackResponse> RollbackAsync(RollbackRequest request)
        {
            return base.Channel.RollbackAsync(request);
        }
        
        public System.Threading.Tasks.Task<ClearHandlesResponse> ClearHandlesAsync(ClearHandlesRequest request)
        {
            return base.Channel.ClearHandlesAsync(request);
        }
        
        public System.Threading.Tasks.Task<CreateEntityResponse> CreateEntityAsync(CreateEntityRequest request)
        {
            return base.Channel.CreateEntityAsync(request);
        }
        
        public System.Threading.Tasks.Task<CloneEntityResponse> CloneEntityAsync(CloneEntityRequest request)
        {
            return base.Channel.CloneEntityAsync(request);
        }
        
        public System.Threading.Tasks.Task<SelectEntityHandleResponse> SelectEntityHandleAsync(SelectEntityHandleRequest request)
        {
            return base.Channel.SelectEntityHandleAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetEntityDataResponse> GetEntityDataAsync(GetEntityDataRequest request)
        {
            return base.Channel.GetEntityDataAsync(request);
        }
        
        public System.Threading.Tasks.Task<SelectEntityHandleAndGetDataResponse> SelectEntityHandleAndGetDataAsync(SelectEntityHandleAndGetDataRequest request)
        {
            return base.Channel.SelectEntityHandleAndGetDataAsync(request);
        }
        
        public System.Threading.Tasks.Task<SetEntityAttributesResponse> SetEntityAttributesAsync(SetEntityAttributesRequest request)
        {
            return base.Channel.SetEntityAttributesAsync(request);
        }
        
        public System.Threading.Tasks.Task<DeleteEntityResponse> DeleteEntityAsync(DeleteEntityRequest request)
        {
            return base.Channel.DeleteEntityAsync(request);
        }
        
        public System.Threading.Tasks.Task<BeginEditEntityResponse> BeginEditEntityAsync(BeginEditEntityRequest request)
        {
            return base.Channel.BeginEditEntityAsync(request);
        }
        
        public System.Threading.Tasks.Task<CanStoreEntityResponse> CanStoreEntityAsync(CanStoreEntityRequest request)
        {
            return base.Channel.CanStoreEntityAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetEntityListDataResponse> GetEntityListDataAsync(GetEntityListDataRequest request)
        {
            return base.Channel.GetEntityListDataAsync(request);
        }
        
        public System.Threading.Tasks.Task<SelectEntityListHandleResponse> SelectEntityListHandleAsync(SelectEntityListHandleRequest request)
        {
            return base.Channel.SelectEntityListHandleAsync(request);
        }
        
        public System.Threading.Tasks.Task<SelectEntityListHandleAndGetDataResponse> SelectEntityListHandleAndGetDataAsync(SelectEntityListHandleAndGetDataRequest request)
        {
            return base.Channel.SelectEntityListHandleAndGetDataAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetServerFileFilterResponse> GetServerFileFilterAsync(GetServerFileFilterRequest request)
        {
            return base.Channel.GetServerFileFilterAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetAllClassNamesResponse> GetAllClassNamesAsync(GetAllClassNamesRequest request)
        {
            return base.Channel.GetAllClassNamesAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetEntityDescriptorResponse> GetEntityDescriptorAsync(GetEntityDescriptorRequest request)
        {
            return base.Channel.GetEntityDescriptorAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetEntityDescriptorArrayResponse> GetEntityDescriptorArrayAsync(GetEntityDescriptorArrayRequest request)
        {
            return base.Channel.GetEntityDescriptorArrayAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetAttributeDescriptorResponse> GetAttributeDescriptorAsync(GetAttributeDescriptorRequest request)
        {
            return base.Channel.GetAttributeDescriptorAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetAttributeDescriptorArrayResponse> GetAttributeDescriptorArrayAsync(GetAttributeDescriptorArrayRequest request)
        {
            return base.Channel.GetAttributeDescriptorArrayAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetComplexAttributeDescriptorResponse> GetComplexAttributeDescriptorAsync(GetComplexAttributeDescriptorRequest request)
        {
            return base.Channel.GetComplexAttributeDescriptorAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetComplexAttributeDescriptorArrayResponse> GetComplexAttributeDescriptorArrayAsync(GetComplexAttributeDescriptorArrayRequest request)
        {
            return base.Channel.GetComplexAttributeDescriptorArrayAsync(request);
        }
        
        public System.Threading.Tasks.Task<FindSearchableDisplaynameItemResponse> FindSearchableDisplaynameItemAsync(FindSearchableDisplaynameItemRequest request)
        {
            return base.Channel.FindSearchableDisplaynameItemAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetAvailableClientsResponse> GetAvailableClientsAsync(GetAvailableClientsRequest request)
        {
            return base.Channel.GetAvailableClientsAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetAvailableScopesResponse> GetAvailableScopesAsync(GetAvailableScopesRequest request)
        {
            return base.Channel.GetAvailableScopesAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetAllClientGroupsResponse> GetAllClientGroupsAsync(GetAllClientGroupsRequest request)
        {
            return base.Channel.GetAllClientGroupsAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetAllScopeGroupsResponse> GetAllScopeGroupsAsync(GetAllScopeGroupsRequest request)
        {
            return base.Channel.GetAllScopeGroupsAsync(request);
        }
        
        public System.Threading.Tasks.Task<HasPrivilegeResponse> HasPrivilegeAsync(HasPrivilegeRequest request)
        {
            return base.Channel.HasPrivilegeAsync(request);
        }
        
        public System.Threading.Tasks.Task<AddEntityRefResponse> AddEntityRefAsync(AddEntityRefRequest request)
        {
            return base.Channel.AddEntityRefAsync(request);
        }
        
        public System.Threading.Tasks.Task<ReleaseEntityRefResponse> ReleaseEntityRefAsync(ReleaseEntityRefRequest request)
        {
            return base.Channel.ReleaseEntityRefAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetEntityRefCountResponse> GetEntityRefCountAsync(GetEntityRefCountRequest request)
        {
            return base.Channel.GetEntityRefCountAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetEntityRefListResponse> GetEntityRefListAsync(GetEntityRefListRequest request)
        {
            return base.Channel.GetEntityRefListAsync(request);
        }
        
        public System.Threading.Tasks.Task<AddEntitylistRefResponse> AddEntitylistRefAsync(AddEntitylistRefRequest request)
        {
            return base.Channel.AddEntitylistRefAsync(request);
        }
        
        public System.Threading.Tasks.Task<ReleaseEntitylistRefResponse> ReleaseEntitylistRefAsync(ReleaseEntitylistRefRequest request)
        {
            return base.Channel.ReleaseEntitylistRefAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetEntitylistRefCountResponse> GetEntitylistRefCountAsync(GetEntitylistRefCountRequest request)
        {
            return base.Channel.GetEntitylistRefCountAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetEntitylistRefListResponse> GetEntitylistRefListAsync(GetEntitylistRefListRequest request)
        {
            return base.Channel.GetEntitylistRefListAsync(request);
        }
        
        public System.Threading.Tasks.Task<SynchronizeEntityWithDbResponse> SynchronizeEntityWithDbAsync(SynchronizeEntityWithDbRequest request)
        {
            return base.Channel.SynchronizeEntityWithDbAsync(request);
        }
        
        public System.Threading.Tasks.Task<SynchronizeEntitiesInListWithDbResponse> SynchronizeEntitiesInListWithDbAsync(SynchronizeEntitiesInListWithDbRequest request)
        {
            return base.Channel.SynchronizeEntitiesInListWithDbAsync(request);
        }
        
        public System.Threading.Tasks.Task<SetAppIdResponse> SetAppIdAsync(SetAppIdRequest request)
        {
            return base.Channel.SetAppIdAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetEntityDisplayColorsResponse> GetEntityDisplayColorsAsync(GetEntityDisplayColorsRequest request)
        {
            return base.Channel.GetEntityDisplayColorsAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetFilterParameterDescriptorsResponse> GetFilterParameterDescriptorsAsync(GetFilterParameterDescriptorsRequest request)
        {
            return base.Channel.GetFilterParameterDescriptorsAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetListOfPslFiltersResponse> GetListOfPslFiltersAsync(GetListOfPslFiltersRequest request)
        {
            return base.Channel.GetListOfPslFiltersAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetListOfPslControlDescriptorsResponse> GetListOfPslControlDescriptorsAsync(GetListOfPslControlDescriptorsRequest request)
        {
            return base.Channel.GetListOfPslControlDescriptorsAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetListOfPslControlsByControlResponse> GetListOfPslControlsByControlAsync(GetListOfPslControlsByControlRequest request)
        {
            return base.Channel.GetListOfPslControlsByControlAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetListOfPslControlsBySearchModeResponse> GetListOfPslControlsBySearchModeAsync(GetListOfPslControlsBySearchModeRequest request)
        {
            return base.Channel.GetListOfPslControlsBySearchModeAsync(request);
        }
        
        public System.Threading.Tasks.Task<FindEntityIndexResponse> FindEntityIndexAsync(FindEntityIndexRequest request)
        {
            return base.Channel.FindEntityIndexAsync(request);
        }
        
        public System.Threading.Tasks.Task<SelectEntityListHandleFromEntityResponse> SelectEntityListHandleFromEntityAsync(SelectEntityListHandleFromEntityRequest request)
        {
            return base.Channel.SelectEntityListHandleFromEntityAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetSystemCultureResponse> GetSystemCultureAsync(GetSystemCultureRequest request)
        {
            return base.Channel.GetSystemCultureAsync(request);
        }

        public System.Threading.Tasks.Task<CallUserDefinedSafeFunctionResponse> CallUserDefinedSafeFunctionAsync(CallUserDefinedSafeFunctionRequest request)
        {
            return base.Channel.CallUserDefinedSafeFunctionAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetLoginLanguageListResponse> GetLoginLanguageListAsync(GetLoginLanguageListRequest request)
        {
            return base.Channel.GetLoginLanguageListAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetSystemLanguageListResponse> GetSystemLanguageListAsync(GetSystemLanguageListRequest request)
        {
            return base.Channel.GetSystemLanguageListAsync(request);
        }
        
        public System.Threading.Tasks.Task<SetCurrentClientCallbackQueryAnswerResponse> SetCurrentClientCallbackQueryAnswerAsync(SetCurrentClientCallbackQueryAnswerRequest request)
        {
            return base.Channel.SetCurrentClientCallbackQueryAnswerAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetUnitListResponse> GetUnitListAsync(GetUnitListRequest request)
        {
            return base.Channel.GetUnitListAsync(request);
        }
        
        public System.Threading.Tasks.Task<ConvertUnitValueResponse> ConvertUnitValueAsync(ConvertUnitValueRequest request)
        {
            return base.Channel.ConvertUnitValueAsync(request);
        }

        public System.Threading.Tasks.Task<ResetAllCallbackQueriesResponse> ResetAllCallbackQueriesAsync(ResetAllCallbackQueriesRequest request)
        {
            return base.Channel.ResetAllCallbackQueriesAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetChangedEntitiesInfoResponse> GetChangedEntitiesInfoAsync(GetChangedEntitiesInfoRequest request)
        {
            return base.Channel.GetChangedEntitiesInfoAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetCallFunctionContextResponse> GetCallFunctionContextAsync(GetCallFunctionContextRequest request)
        {
            return base.Channel.GetCallFunctionContextAsync(request);
        }
        
        public System.Threading.Tasks.Task<CallFunctionResponse> CallFunctionAsync(CallFunctionRequest request)
        {
            return base.Channel.CallFunctionAsync(request);
        }

        public System.Threading.Tasks.Task<GetUserRolesResponse> GetUserRolesAsync(GetUserRolesRequest request)
        {
            return base.Channel.GetUserRolesAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetActiveUserRoleResponse> GetActiveUserRoleAsync(GetActiveUserRoleRequest request)
        {
            return base.Channel.GetActiveUserRoleAsync(request);
        }
        
        public System.Threading.Tasks.Task<SetActiveUserRoleResponse> SetActiveUserRoleAsync(SetActiveUserRoleRequest request)
        {
            return base.Channel.SetActiveUserRoleAsync(request);
        }
        
        public System.Threading.Tasks.Task<SelectEntityListAggregationResponse> SelectEntityListAggregationAsync(SelectEntityListAggregationRequest request)
        {
            return base.Channel.SelectEntityListAggregationAsync(request);
        }
        
        public System.Threading.Tasks.Task<EntityMakeStubResponse> EntityMakeStubAsync(EntityMakeStubRequest request)
        {
            return base.Channel.EntityMakeStubAsync(request);
        }

        public System.Threading.Tasks.Task<EntityPoolPushWorksetResponse> EntityPoolPushWorksetAsync(EntityPoolPushWorksetRequest request)
        {
            return base.Channel.EntityPoolPushWorksetAsync(request);
        }
        
        public System.Threading.Tasks.Task<EntityPoolPopWorksetResponse> EntityPoolPopWorksetAsync(EntityPoolPopWorksetRequest request)
        {
            return base.Channel.EntityPoolPopWorksetAsync(request);
        }
        
        public System.Threading.Tasks.Task<EntityPoolSuspendWorksetResponse> EntityPoolSuspendWorksetAsync(EntityPoolSuspendWorksetRequest request)
        {
            return base.Channel.EntityPoolSuspendWorksetAsync(request);
        }
        
        public System.Threading.Tasks.Task<EntityPoolRestoreWorksetResponse> EntityPoolRestoreWorksetAsync(EntityPoolRestoreWorksetRequest request)
        {
            return base.Channel.EntityPoolRestoreWorksetAsync(request);
        }
        
        public System.Threading.Tasks.Task<EntityPoolDumpWorksetsResponse> EntityPoolDumpWorksetsAsync(EntityPoolDumpWorksetsRequest request)
        {
            return base.Channel.EntityPoolDumpWorksetsAsync(request);
        }
        
        public System.Threading.Tasks.Task<EntityPoolGetWorksetInfosResponse> EntityPoolGetWorksetInfosAsync(EntityPoolGetWorksetInfosRequest request)
        {
            return base.Channel.EntityPoolGetWorksetInfosAsync(request);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetFile> IWSWeb.WSWeb_GetFileByEntityHandleAsync(GetFileByEntityHandle request)
        {
            return base.Channel.WSWeb_GetFileByEntityHandleAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetFile> WSWeb_GetFileByEntityHandleAsync(int EntityHandle, string SessionID)
        {
            GetFileByEntityHandle inValue = new GetFileByEntityHandle();
            inValue.EntityHandle = EntityHandle;
            inValue.SessionID = SessionID;
            return ((IWSWeb)(this)).WSWeb_GetFileByEntityHandleAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetFile> IWSWeb.WSWeb_GetFileByPathAsync(GetFileByPath request)
        {
            return base.Channel.WSWeb_GetFileByPathAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetFile> WSWeb_GetFileByPathAsync(string FilePath, string SessionID)
        {
            GetFileByPath inValue = new GetFileByPath();
            inValue.FilePath = FilePath;
            inValue.SessionID = SessionID;
            return ((IWSWeb)(this)).WSWeb_GetFileByPathAsync(inValue);
        }

        public System.Threading.Tasks.Task<FileInformations1> WSWeb_GetFileInfosByEntityHandleAsync(GetFileInfosByEntityHandle request)
        {
            return base.Channel.WSWeb_GetFileInfosByEntityHandleAsync(request);
        }
        
        public System.Threading.Tasks.Task<FileInformations1> WSWeb_GetFileInfosByPathAsync(GetFileInfosByPath request)
        {
            return base.Channel.WSWeb_GetFileInfosByPathAsync(request);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<WSWeb_CopyFileToPitResponse> IWSWeb.WSWeb_CopyFileToPitAsync(FileUploadMessage request)
        {
            return base.Channel.WSWeb_CopyFileToPitAsync(request);
        }
        
        public System.Threading.Tasks.Task<WSWeb_CopyFileToPitResponse> WSWeb_CopyFileToPitAsync(int DocumentHandle, string Filename, string PathAttribute, string SessionID, string TargetPath, System.IO.Stream DataStream)
        {
            FileUploadMessage inValue = new FileUploadMessage();
            inValue.DocumentHandle = DocumentHandle;
            inValue.Filename = Filename;
            inValue.PathAttribute = PathAttribute;
            inValue.SessionID = SessionID;
            inValue.TargetPath = TargetPath;
            inValue.DataStream = DataStream;
            return ((IWSWeb)(this)).WSWeb_CopyFileToPitAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<WSWeb_DeleteFileFromPitResponse> IWSWeb.WSWeb_DeleteFileFromPitAsync(DeleteFile request)
        {
            return base.Channel.WSWeb_DeleteFileFromPitAsync(request);
        }
        
        public System.Threading.Tasks.Task<WSWeb_DeleteFileFromPitResponse> WSWeb_DeleteFileFromPitAsync(int DocumentHandle, string Filename, string PathAttribute, string SessionID, string TargetPath)
        {
            DeleteFile inValue = new DeleteFile();
            inValue.DocumentHandle = DocumentHandle;
            inValue.Filename = Filename;
            inValue.PathAttribute = PathAttribute;
            inValue.SessionID = SessionID;
            inValue.TargetPath = TargetPath;
            return ((IWSWeb)(this)).WSWeb_DeleteFileFromPitAsync(inValue);
        }
        
        public System.Threading.Tasks.Task<CallUserDefinedSafeFunctionResult> WSWeb_CallUserDefinedSafeFunctionAsync(CallUserDefinedSafeFunction request)
        {
            return base.Channel.WSWeb_CallUserDefinedSafeFunctionAsync(request);
        }
        
        public virtual System.Threading.Tasks.Task OpenAsync()
        {
            return System.Threading.Tasks.Task.Factory.FromAsync(((System.ServiceModel.ICommunicationObject)(this)).BeginOpen(null, null), new System.Action<System.IAsyncResult>(((System.ServiceModel.ICommunicationObject)(this)).EndOpen));
        }
        
        private static System.ServiceModel.Channels.Binding GetBindingForEndpoint(EndpointConfiguration endpointConfiguration)
        {
            if ((endpointConfiguration == EndpointConfiguration.BasicHttpBinding_IWSWeb))
            {
                System.ServiceModel.BasicHttpBinding result = new System.ServiceModel.BasicHttpBinding();
                result.MaxBufferSize = int.MaxValue;
                result.ReaderQuotas = System.Xml.XmlDictionaryReaderQuotas.Max;
                result.MaxReceivedMessageSize = int.MaxValue;
                result.AllowCookies = true;
                return result;
            }
            throw new System.InvalidOperationException(string.Format("Could not find endpoint with name \'{0}\'.", endpointConfiguration));
        }
        
        private static System.ServiceModel.EndpointAddress GetEndpointAddress(EndpointConfiguration endpointConfiguration)
        {
            if ((endpointConfiguration == EndpointConfiguration.BasicHttpBinding_IWSWeb))
            {
                return new System.ServiceModel.EndpointAddress("http://appserver.example:5219/solrofen/WSWeb");
            }
            throw new System.InvalidOperationException(string.Format("Could not find endpoint with name \'{0}\'.", endpointConfiguration));
        }
        
        private static System.ServiceModel.Channels.Binding GetDefaultBinding()
        {
            return WSWebClient.GetBindingForEndpoint(EndpointConfiguration.BasicHttpBinding_IWSWeb);
        }
        
        private static System.ServiceModel.EndpointAddress GetDefaultEndpointAddress()
        {
            return WSWebClient.GetEndpointAddress(EndpointConfiguration.BasicHttpBinding_IWSWeb);
        }
        
        public enum EndpointConfiguration
        {
            
            BasicHttpBinding_IWSWeb,
        }
    }
}
