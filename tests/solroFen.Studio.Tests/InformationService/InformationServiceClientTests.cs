/*
 * Calls the information service stub over a basic HTTP binding with the generated client. One test
 * opens a session, reads the class names and one entity descriptor under that session id, then
 * closes the session. The other shows that a closed session id is refused with a typed fault.
 */
using System.ServiceModel;
using VellaLio;

namespace solroFen.Studio.Tests.InformationService;

public class InformationServiceClientTests
{
    [Fact]
    public async Task ClientReadsClassNamesAndDescriptorsInASession()
    {
        // The server is disposed when the test ends, and each test starts its own on a free
        // loopback port.
        using var server = StubServer.Start();
        var client = new WSWebClient(new BasicHttpBinding(), new EndpointAddress(server.Url));

        var session = await client.OpenSessionAsync(new OpenSessionRequest { LogonData = new Logon { Username = "studio", Password = "secret" } });
        var names = await client.GetAllClassNamesAsync(new GetAllClassNamesRequest { SessionID = session.Result.Id });
        var customer = await client.GetEntityDescriptorAsync(new GetEntityDescriptorRequest { SessionID = session.Result.Id, Classname = "Customer" });
        await client.CloseSessionAsync(new CloseSessionRequest { SessionID = session.Result.Id });

        // Assert.Equal on sequences compares in order, so the names must arrive in exactly this
        // order.
        Assert.Equal(["Partner", "Customer", "Order"], names.Result);
        Assert.Equal(["Partner"], customer.Result.BaseClassnames);
        var orders = customer.Result.AttributeDescriptors.Single(a => a.Name == "Orders");
        Assert.Equal(AttributeDescriptor.DATATYPEVALUE.EntityList, orders.DataType);
        Assert.Equal("Order", orders.FkForeignEntityName);
        Assert.Equal(2, customer.Result.AttributeDescriptors.Single(a => a.Name == "Rating").DefaultValues.Length);
    }

    [Fact]
    public async Task ClosedSessionAnswersWithTheSessionFault()
    {
        using var server = StubServer.Start();
        var client = new WSWebClient(new BasicHttpBinding(), new EndpointAddress(server.Url));
        var session = await client.OpenSessionAsync(new OpenSessionRequest { LogonData = new Logon { Username = "studio", Password = "secret" } });
        await client.CloseSessionAsync(new CloseSessionRequest { SessionID = session.Result.Id });

        // The same id that worked before the close now raises FaultException of GetSessionFault.
        await Assert.ThrowsAsync<FaultException<GetSessionFault>>(
            () => client.GetAllClassNamesAsync(new GetAllClassNamesRequest { SessionID = session.Result.Id }));
    }
}
