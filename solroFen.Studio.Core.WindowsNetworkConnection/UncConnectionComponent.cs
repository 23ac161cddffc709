namespace solroFen.Studio.Core.WindowsNetworkConnection;

using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Contract.ExtensionPoints;
using solroFen.Studio.Core.Contract.Services;

/// <summary>
/// UNC接続コンポーネントクラス。
/// </summary>
public class UncConnectionComponent : IComponent, IServiceContributor {
    #region IComponent

    /// <summary>
    /// コンポーネント名。
    /// </summary>
    public string Name => typeof(UncConnectionComponent).Namespace ?? string.Empty;

    #endregion IComponent

    #region IServiceContributor

    /// <summary>
    /// サービスの登録処理。
    /// </summary>
    /// <param name="registry">サービスのレジストリ。</param>
    public void RegisterServices(IServiceRegistry registry) => registry.RegisterService<IUncConnector, UncConnector>();

    #endregion IServiceContributor
}
