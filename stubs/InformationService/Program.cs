// Stand-in for the PitIS information service: starts the SOAP server on 127.0.0.1:<port> with the classes of a data file.
using solroFen.Studio.Stubs.InformationService;

if (args.Length < 2 || !int.TryParse(args[0], out var port))
{
    Console.Error.WriteLine("usage: solroFen.Studio.Stubs.InformationService <port> <data.json>");
    return 1;
}

using var server = new InformationServiceStub(StubData.Load(args[1]));
server.Start(port);
Console.WriteLine($"Information service stand-in listening on {server.Url} (Ctrl+C stops it)");

var stopped = new TaskCompletionSource();
Console.CancelKeyPress += (_, e) =>
{
    e.Cancel = true;
    stopped.TrySetResult();
};
await stopped.Task;
return 0;
