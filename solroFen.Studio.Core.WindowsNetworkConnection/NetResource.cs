namespace solroFen.Studio.Core.WindowsNetworkConnection;

using System.Runtime.InteropServices;

/// <summary>
/// WNetUseConnectionに渡すネットワークリソース情報 (Win32のNETRESOURCE構造体)。
/// </summary>
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
internal class NetResource {
    /// <summary>
    /// 列挙の範囲。
    /// </summary>
    public int dwScope;

    /// <summary>
    /// リソースの種類。
    /// </summary>
    public int dwType;

    /// <summary>
    /// 表示の種類。
    /// </summary>
    public int dwDisplayType;

    /// <summary>
    /// 使用方法。
    /// </summary>
    public int dwUsage;

    /// <summary>
    /// ローカルデバイス名。
    /// </summary>
    public string? lpLocalName;

    /// <summary>
    /// リモート名 (UNCパス)。
    /// </summary>
    public string? lpRemoteName;

    /// <summary>
    /// コメント。
    /// </summary>
    public string? lpComment;

    /// <summary>
    /// プロバイダ名。
    /// </summary>
    public string? lpProvider;
}
