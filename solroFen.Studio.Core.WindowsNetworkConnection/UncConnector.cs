/*
 * Connects to UNC paths by calling WNetUseConnection from Mpr.dll on a thread-pool thread, and
 * turns the returned code into a UncConnectionResult. Calls for the same path that overlap share
 * one in-flight task, kept in a dictionary keyed by path. Paths that are not UNC complete at once
 * as successful, with no native call.
 */
namespace solroFen.Studio.Core.WindowsNetworkConnection;

using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using solroFen.Studio.Core.Contract.Services;

using static solroFen.Studio.Core.Contract.Services.UncConnectionError;

/// <summary>
/// UNC接続クラス。
/// </summary>
public class UncConnector : IUncConnector {
    #region IUncConnector

    /// <summary>
    /// UNC接続処理を非同期で行う。
    /// </summary>
    /// <param name="uncPath">UNCパス。</param>
    /// <returns>UNCパス接続処理の処理結果。</returns>
    public async Task<UncConnectionResult> ConnectToUncPathAsync(string uncPath) {
        Task<UncConnectionResult> task;
        // If a second call for the same path arrives before the first finishes, it finds the
        // stored task and awaits it, so the native connection runs only once for both callers.
        if (this._connectTasks.TryGetValue(uncPath, out Task<UncConnectionResult>? value)) {
            task = value;
        } else {
            task = ConnectToUncPathCoreAsync(uncPath);
            this._connectTasks.Add(uncPath, task);
        }
        // The key must stay in the dictionary during this await so that overlapping callers can
        // find it.
        UncConnectionResult result = await task;
        // Each waiting caller calls Remove; the first one to resume removes the entry, and Remove
        // for the later ones finds nothing. Any call made after this starts a new connection
        // attempt.
        this._connectTasks.Remove(uncPath);
        return result;
    }

    #endregion

    #region 内部実装

    /// <summary>
    /// UNCパスごとの接続中タスク。
    /// </summary>
    private readonly Dictionary<string, Task<UncConnectionResult>> _connectTasks = [];

    /// <summary>
    /// 汎用ディスクリソース。
    /// </summary>
    private const int _resourcetypeDisk = 0x00000001;

    /// <summary>
    /// ユーザーに対話型ダイアログを表示して接続を行います。
    /// 認証情報がキャッシュになく、入力が必要な場合に使用されます。
    /// </summary>
    private const int _connectInteractive = 0x00000008;

    /// <summary>
    /// UNC接続処理を非同期で行う。
    /// </summary>
    /// <param name="uncPath">UNCパス。</param>
    /// <returns>UNCパス接続処理の処理結果。</returns>
    private Task<UncConnectionResult> ConnectToUncPathCoreAsync(string uncPath) {
        TaskCompletionSource<UncConnectionResult> completionSource = new();

        // A local absolute path such as C:\data parses as a file URI but IsUnc is false, so it
        // reports success without touching the network.
        if (!IsUncPath(uncPath)) {
            completionSource.SetResult(new UncConnectionResult(true));
            return completionSource.Task;
        }

        NetResource netResource = new() {
            dwType = _resourcetypeDisk,
            lpRemoteName = uncPath,
        };

        // The native call blocks, so it runs on the thread pool; its result reaches the caller
        // only through completionSource.
        _ = Task.Run(() => {
            // Empty password and user ID are passed, and the access-name and buffer arguments are
            // null, which the parameter notes say is what a disk resource uses.
            UncConnectionError ret = (UncConnectionError)WNetUseConnection(
                IntPtr.Zero,
                netResource,
                string.Empty,
                string.Empty,
                _connectInteractive, // これにより接続済みの共有でダイアログが表示されることを防ぐ
                null,
                null,
                null);

            switch (ret) {
            case Success:
            case SessionCredentialConflict: // すでに他の資格情報で接続済み: パスワード付き含めて複数回認証しないことに依る。
                completionSource.SetResult(new UncConnectionResult(true));
                break;

            default:
                // The failure result carries the raw error code so the caller can see why the
                // connection failed.
                completionSource.SetResult(new UncConnectionResult(false, ret));
                break;
            }
        });

        return completionSource.Task;
    }

    /// <summary>
    /// WNetUseConnectionを実行する。
    /// </summary>
    /// <param name="hwndOwner">接続を行うオーナーウィンドウのハンドル。</param>
    /// <param name="lpNetResource">NetResourceリソースを表す情報を指定。</param>
    /// <param name="lpPassword">ユーザーにパスワードが提供されても、パスワードは無視されます。</param>
    /// <param name="lpUserID">ユーザーにユーザー名が提供されても、ユーザー名は無視されます。</param>
    /// <param name="dwFlags">接続フラグ。</param>
    /// <param name="lpAccessName">ディスクリソースの場合はnullです。</param>
    /// <param name="lpBufferSize">omit.</param>
    /// <param name="lpResult">omit.</param>
    /// <returns>処理結果に応じた値。</returns>
    [System.Runtime.InteropServices.DllImport("Mpr.dll", CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
    private static extern int WNetUseConnection(
        nint hwndOwner,
        NetResource lpNetResource,
        string lpPassword,
        string lpUserID,
        int dwFlags,
        string? lpAccessName,
        string? lpBufferSize,
        string? lpResult);

    /// <summary>
    /// 指定したパスがUNCパスかを判定する。
    /// </summary>
    /// <param name="path">パス。</param>
    /// <returns>UNCパスの場合はtrue。それ以外ならfalse。</returns>
    private bool IsUncPath(string path) => Uri.TryCreate(path, UriKind.Absolute, out Uri? uri) && uri.IsUnc;

    #endregion
}
