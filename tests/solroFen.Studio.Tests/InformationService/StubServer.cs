using System.Net;
using System.Net.Sockets;
using solroFen.Studio.Stubs.InformationService;

namespace solroFen.Studio.Tests.InformationService;

/// <summary>Starts the information service stand-in with its example data on a free loopback port.</summary>
internal static class StubServer
{
    public static InformationServiceStub Start()
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        var port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();

        var server = new InformationServiceStub(StubData.Load(Path.Combine(AppContext.BaseDirectory, "InformationService.data.json")));
        server.Start(port);
        return server;
    }
}
