/*
 * Builds a kernel with only the messaging component and a given ListLogger, then checks delivery,
 * the refusal of a duplicate handler, and that a throwing handler is logged without stopping the
 * others. Both the bound method and the list's Add feed the same _received list.
 */
using solroFen.Studio.Core.Contract.ExtensionPoints;
using solroFen.Studio.Core.Contract.Messages;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.DependencyInjection.Microsoft;
using solroFen.Studio.Core.Messaging;

namespace solroFen.Studio.Tests.Core;

public class MessageBrokerTests
{
    private readonly List<object> _received = [];

    /// <summary>
    /// The logger is passed in, so the test can read what the broker logged.
    /// </summary>
    private static IApplicationKernel BuildKernel(ListLogger logger)
    {
        var registry = new MicrosoftServiceRegistry();
        new MessagingComponent().RegisterServices(registry);
        registry.RegisterService<ILogger>(logger);
        return registry.BuildDependencyGraph();
    }

    /// <summary>
    /// An instance method, so the duplicate check below can build a second delegate to it.
    /// </summary>
    private void OnStarted(ApplicationStartedMessage message) => _received.Add(message);

    [Fact]
    public void DeliversARaisedMessageToItsSubscribersAndRefusesADuplicateHandler()
    {
        var broker = BuildKernel(new ListLogger()).Resolve<IMessageBroker>();
        broker.Subscribe<ApplicationStartedMessage>(OnStarted);
        // This subscription is for another message type, so raising ApplicationStartedMessage
        // leaves exactly one entry in _received.
        broker.Subscribe<ExportStartedMessage>(_received.Add);

        var message = new ApplicationStartedMessage();
        broker.Raise(message);

        Assert.Equal([message], _received);
        // A new delegate for the same method on the same object is the same handler.
        Assert.Throws<DuplicatedHandlerException>(() => broker.Subscribe<ApplicationStartedMessage>(OnStarted));
    }

    [Fact]
    public void LogsAFailingHandlerAndStillRunsTheOthers()
    {
        var logger = new ListLogger();
        var broker = BuildKernel(logger).Resolve<IMessageBroker>();
        // The throwing handler is subscribed first. The second still receives the message, and
        // ListLogger keeps the exception's message in its entry.
        broker.Subscribe<ExportStartedMessage>(_ => throw new InvalidOperationException("broken"));
        broker.Subscribe<ExportStartedMessage>(_received.Add);

        broker.Raise(new ExportStartedMessage());

        Assert.Single(_received);
        Assert.Contains(logger.Entries, e => e.Contains("broken"));
    }
}
