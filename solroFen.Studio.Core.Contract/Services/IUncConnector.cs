/*
 * Connects to a UNC path asynchronously and reports the outcome in a result, with
 * UncConnectionError listing the codes.
 */
using System.Threading.Tasks;

namespace solroFen.Studio.Core.Contract.Services
{
    public interface IUncConnector
    {
        Task<UncConnectionResult> ConnectToUncPathAsync(string uncPath);
    }

    /// <summary>
    /// Values match Windows system error codes, so they are sparse; test them by name, not by
    /// range.
    /// </summary>
    public enum UncConnectionError
    {
        NoError = 0,
        /// <summary>
        /// Alias of NoError: both are 0, so either name matches a successful connection.
        /// </summary>
        Success = NoError,
        PathNotFound = 3,
        AccessDenied = 5,
        RemoteComputerNotAvailable = 51,
        NetworkPathNotFound = 53,
        DevNotExist = 55,
        BadNetName = 67,
        InvalidParameter = 87,
        AlreadyAssigned = 85,
        MoreData = 234,
        NoMoreItems = 259,
        InvalidAddress = 487,
        BadDevice = 1200,
        NoNetOrBadPath = 1203,
        BadProvider = 1204,
        CannotOpenProfile = 1205,
        BadProfile = 1206,
        ExtendedError = 1208,
        InvalidPassword = 1216,
        SessionCredentialConflict = 1219,
        NoNetwork = 1222,
        Cancelled = 1223,
        NotConnected = 2250,
        OpenFiles = 2401,
        DeviceInUse = 2404,
    }
}
