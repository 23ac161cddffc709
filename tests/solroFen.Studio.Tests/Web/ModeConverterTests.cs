using solroFen.Studio.Tests.Core;
using solroFen.Studio.Web.Contract;
using solroFen.Studio.Web.Entities;

namespace solroFen.Studio.Tests.Web;

[Collection(nameof(TemporaryHome))]
public class ModeConverterTests
{
    /// <summary>
    /// The web client's strings for action and route modes, through the registered converter: each
    /// listed mode goes there and back; a mode the client does not know gives an empty string,
    /// which converts back to nothing.
    /// </summary>
    [Fact]
    public void ActionAndRouteModesConvertToTheWebClientsStringsAndBack()
    {
        using var home = new TemporaryHome();
        var converter = new WebServicesKernel().Resolve<IModeConverter>();

        Assert.Equal("rollback_and_get_data_entity", converter.ConvertActionMode(ActionMode.GetDataEntity));
        Assert.Equal("createEntityAndCommit", converter.ConvertRouteMode(RouteMode.CreateEntityAndCommit));
        Assert.All(Enum.GetValues<ActionMode>().Where(m => converter.ConvertActionMode(m) != string.Empty),
            m => Assert.Equal(m, converter.ConvertBackActionMode(converter.ConvertActionMode(m))));
        Assert.All(Enum.GetValues<RouteMode>().Where(m => converter.ConvertRouteMode(m) != string.Empty),
            m => Assert.Equal(m, converter.ConvertBackRouteMode(converter.ConvertRouteMode(m))));
        Assert.Equal(string.Empty, converter.ConvertActionMode(ActionMode.None));
        Assert.Null(converter.ConvertBackActionMode(string.Empty));
        Assert.Null(converter.ConvertBackRouteMode("CreateEntityAndCommit"));
    }
}
