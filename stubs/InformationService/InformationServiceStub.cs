// Stand-in for the PitIS information service: answers the SOAP 1.1 calls of the IDE (BasicHttpBinding) from a StubData.
using System.Collections.Concurrent;
using System.Net;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;
using VellaLio;

namespace solroFen.Studio.Stubs.InformationService;

/// <summary>
/// Serves OpenSession, CloseSession, GetAllClassNames, GetEntityDescriptor, SelectEntityListHandleAndGetData
/// and GetLoginLanguageList on http://127.0.0.1:&lt;port&gt;/ (any path). Requests and replies are the
/// <c>VellaLio</c> data contracts in the wrapped form the WCF client uses:
/// <c>&lt;Op xmlns="http://tempuri.org/"&gt;&lt;request&gt;</c> in, <c>&lt;OpResponse&gt;&lt;OpResult&gt;</c> out.
/// </summary>
public sealed class InformationServiceStub : IDisposable
{
    private const string SoapNamespace = "http://schemas.xmlsoap.org/soap/envelope/";
    private const string ServiceNamespace = "http://tempuri.org/";

    private readonly StubData _data;
    private readonly HttpListener _listener = new();
    private readonly ConcurrentDictionary<string, Session> _sessions = new();
    private readonly Dictionary<string, Func<XmlReader, object>> _operations;

    public InformationServiceStub(StubData data)
    {
        _data = data;
        _operations = new Dictionary<string, Func<XmlReader, object>>
        {
            ["OpenSession"] = reader => OpenSession(Read<OpenSessionRequest>(reader)),
            ["CloseSession"] = reader => CloseSession(Read<CloseSessionRequest>(reader)),
            ["GetAllClassNames"] = reader => GetAllClassNames(Read<GetAllClassNamesRequest>(reader)),
            ["GetEntityDescriptor"] = reader => GetEntityDescriptor(Read<GetEntityDescriptorRequest>(reader)),
            ["SelectEntityListHandleAndGetData"] = reader => SelectEntityListHandleAndGetData(Read<SelectEntityListHandleAndGetDataRequest>(reader)),
            ["GetLoginLanguageList"] = reader => GetLoginLanguageList(Read<GetLoginLanguageListRequest>(reader)),
        };
    }

    public string Url { get; private set; } = string.Empty;

    public void Start(int port)
    {
        Url = $"http://127.0.0.1:{port}/";
        _listener.Prefixes.Add(Url);
        _listener.Start();
        _ = Task.Run(ListenAsync);
    }

    public void Dispose()
    {
        _listener.Close();
    }

    private async Task ListenAsync()
    {
        while (_listener.IsListening)
        {
            HttpListenerContext context;
            try
            {
                context = await _listener.GetContextAsync();
            }
            catch (Exception) when (!_listener.IsListening)
            {
                return;
            }
            _ = Task.Run(() => Answer(context));
        }
    }

    private void Answer(HttpListenerContext context)
    {
        byte[] reply;
        try
        {
            using var reader = XmlReader.Create(context.Request.InputStream);
            var operation = ReadOperationName(reader);
            if (!_operations.TryGetValue(operation, out var invoke))
            {
                throw new StubFault($"The operation '{operation}' is not served by this stand-in.", null);
            }
            if (!reader.ReadToDescendant("request", ServiceNamespace))
            {
                throw new StubFault($"The call of '{operation}' has no request.", null);
            }

            var result = invoke(reader);
            reply = WriteEnvelope(writer =>
            {
                writer.WriteStartElement(operation + "Response", ServiceNamespace);
                new DataContractSerializer(result.GetType(), operation + "Result", ServiceNamespace).WriteObject(writer, result);
                writer.WriteEndElement();
            });
            context.Response.StatusCode = 200;
        }
        catch (Exception ex)
        {
            var fault = ex as StubFault;
            reply = WriteEnvelope(writer => WriteFault(writer, ex.Message, fault?.Detail));
            context.Response.StatusCode = 500;
        }

        context.Response.ContentType = "text/xml; charset=utf-8";
        context.Response.ContentLength64 = reply.Length;
        context.Response.OutputStream.Write(reply);
        context.Response.Close();
    }

    private static string ReadOperationName(XmlReader reader)
    {
        // Envelope > (Header) > Body > <Op>: the operation is the first element inside the body.
        if (!reader.ReadToFollowing("Body", SoapNamespace))
        {
            throw new StubFault("The message is not a SOAP 1.1 envelope.", null);
        }
        reader.Read();
        reader.MoveToContent();
        return reader.LocalName;
    }

    private static T Read<T>(XmlReader reader)
    {
        return (T)new DataContractSerializer(typeof(T), "request", ServiceNamespace).ReadObject(reader)!;
    }

    private static byte[] WriteEnvelope(Action<XmlWriter> writeBody)
    {
        using var stream = new MemoryStream();
        using (var writer = XmlWriter.Create(stream, new XmlWriterSettings { Encoding = new UTF8Encoding(false) }))
        {
            writer.WriteStartElement("s", "Envelope", SoapNamespace);
            writer.WriteStartElement("s", "Body", SoapNamespace);
            writeBody(writer);
            writer.WriteEndElement();
            writer.WriteEndElement();
        }
        return stream.ToArray();
    }

    private static void WriteFault(XmlWriter writer, string message, object? detail)
    {
        writer.WriteStartElement("s", "Fault", SoapNamespace);
        writer.WriteElementString("faultcode", "s:Client");
        writer.WriteElementString("faultstring", message);
        if (detail != null)
        {
            // The client picks the typed fault (FaultException<GetSessionFault>, ...) by the detail element.
            writer.WriteStartElement("detail");
            new DataContractSerializer(detail.GetType()).WriteObject(writer, detail);
            writer.WriteEndElement();
        }
        writer.WriteEndElement();
    }

    private OpenSessionResponse OpenSession(OpenSessionRequest request)
    {
        var logon = request.LogonData;
        if (logon == null || !_data.Users.Any(u => u.Username == logon.Username && u.Password == logon.Password))
        {
            throw new StubFault($"Login failed for user '{logon?.Username}'.", new NativeFault());
        }

        var session = new Session
        {
            Id = Guid.NewGuid().ToString("N"),
            Username = logon.Username,
            IsInMetadataMode = logon.MetadataMode
        };
        _sessions[session.Id] = session;
        return new OpenSessionResponse { Result = session };
    }

    private CloseSessionResponse CloseSession(CloseSessionRequest request)
    {
        CheckSession(request.SessionID);
        _sessions.TryRemove(request.SessionID, out _);
        return new CloseSessionResponse();
    }

    private GetAllClassNamesResponse GetAllClassNames(GetAllClassNamesRequest request)
    {
        CheckSession(request.SessionID);
        return new GetAllClassNamesResponse { Result = _data.Classes.Select(c => c.Classname).ToArray() };
    }

    private GetEntityDescriptorResponse GetEntityDescriptor(GetEntityDescriptorRequest request)
    {
        CheckSession(request.SessionID);
        return new GetEntityDescriptorResponse { Result = FindClass(request.Classname) };
    }

    private SelectEntityListHandleAndGetDataResponse SelectEntityListHandleAndGetData(SelectEntityListHandleAndGetDataRequest request)
    {
        CheckSession(request.SessionID);
        // Only the class filter is served: the entities listed for that class, in file order.
        var className = request.Filters?.OfType<SimpleClassFilter>().Select(f => f.Classname).FirstOrDefault();
        var descriptor = FindClass(className);
        var rows = _data.Entities.GetValueOrDefault(descriptor.Classname) ?? [];
        var limit = request.Request?.LimitSize > 0 ? request.Request.LimitSize : rows.Count;
        var names = request.Request?.ComplexAttributeNames ?? descriptor.AttributeDescriptors.Select(a => a.Name).ToArray();

        var entities = rows.Take(limit).Select((row, index) => new EntityData
        {
            Handle = index + 1,
            Classname = descriptor.Classname,
            Attributes = names.Select(name => new VellaLio.Attribute { Name = name, Value = row.GetValueOrDefault(name) }).ToArray()
        }).ToArray();

        return new SelectEntityListHandleAndGetDataResponse
        {
            Result = new EntityListData
            {
                EntityDataArray = entities,
                CurrentSize = entities.Length,
                FullSize = rows.Count,
                LimitSize = limit
            }
        };
    }

    private GetLoginLanguageListResponse GetLoginLanguageList(GetLoginLanguageListRequest request)
    {
        return new GetLoginLanguageListResponse { Result = _data.Languages.ToArray() };
    }

    private void CheckSession(string? sessionId)
    {
        if (sessionId == null || !_sessions.ContainsKey(sessionId))
        {
            throw new StubFault($"The session '{sessionId}' does not exist.", new GetSessionFault());
        }
    }

    private EntityDescriptor FindClass(string? className)
    {
        return _data.Classes.FirstOrDefault(c => c.Classname == className)
            ?? throw new StubFault($"The class '{className}' does not exist.", new NativeFault());
    }

    private sealed class StubFault(string message, object? detail) : Exception(message)
    {
        public object? Detail { get; } = detail;
    }
}
