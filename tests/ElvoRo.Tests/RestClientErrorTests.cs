/*
 * Checks how the customer REST client turns HTTP answers into return values or RestExceptions.
 * WithAnswer starts an HttpListener on a free loopback port that answers exactly one request with
 * a fixed status, content type and body. It then points the static RestClientBase.BaseUrl at that
 * port and runs one client call. Because BaseUrl is shared process-wide, the class sits in a named
 * xUnit collection, so tests in that collection do not run in parallel.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;
using Microsoft.Extensions.DependencyInjection;
using TalviRex.Contracts.Next.REST;
using TalviRex.Contracts.Next.REST.V2;

namespace ElvoRo.Tests;

/// <summary>
/// How RestClientBase turns the backend's answers into results or RestExceptions, through the
/// customer client against a one-answer HTTP server on loopback.
/// </summary>
[Collection("RestClientBase.BaseUrl")]
public class RestClientErrorTests
{
    [Fact]
    public async Task JsonErrorBody_GivesTheServersMessage()
    {
        var exception = await Assert.ThrowsAsync<RestException>(() =>
            WithAnswer(HttpStatusCode.BadRequest, "application/json", "{\"StatusCode\":400,\"Message\":\"Token unbekannt\"}",
                client => client.PingAsync()));

        Assert.Equal("Token unbekannt", exception.Message);
        Assert.Equal(HttpStatusCode.BadRequest, exception.StatusCode);
    }

    [Fact]
    public async Task PlainErrorBody_GivesTheRawText()
    {
        var exception = await Assert.ThrowsAsync<RestException>(() =>
            WithAnswer(HttpStatusCode.Gone, "text/plain", "Gone: Benutzer Max ist deaktiviert!",
                client => client.PingAsync()));

        Assert.Equal("Gone: Benutzer Max ist deaktiviert!", exception.Message);
        Assert.Equal(HttpStatusCode.Gone, exception.StatusCode);
    }

    [Fact]
    public async Task SuccessfulAnswers_AreDeserialized_AndFilesMustBeOctetStreams()
    {
        var id = Guid.NewGuid();

        Assert.Equal(id, await WithAnswer(HttpStatusCode.OK, "application/json", $"\"{id}\"",
            client => client.PostDeviceAsync(new TalviRex.Contracts.Next.Dtos.DeviceCreateV1ApiDTO())));

        var exception = await Assert.ThrowsAsync<RestException>(() =>
            WithAnswer(HttpStatusCode.OK, "text/html", "<html/>", client => client.DownloadFileAsync(id)));
        // A successful status is not enough for a download: a non-octet-stream content type still
        // ends in a RestException.
        Assert.Equal("Wrong Media Type", exception.Message);
    }

    /// <summary>
    /// Serves exactly one request with the given answer while the client call runs.
    /// </summary>
    private static async Task<T> WithAnswer<T>(HttpStatusCode status, string contentType, string body, Func<CustomerRestClientV2, Task<T>> call)
    {
        var port = FreePort();
        using var listener = new HttpListener();
        listener.Prefixes.Add($"http://127.0.0.1:{port}/");
        listener.Start();
        // Starts serving before the client call, so the single request finds a listener waiting;
        // the answer is written and the response closed so the client sees the whole body.
        var serving = Task.Run(async () =>
        {
            var context = await listener.GetContextAsync();
            var bytes = Encoding.UTF8.GetBytes(body);
            context.Response.StatusCode = (int)status;
            context.Response.ContentType = contentType;
            await context.Response.OutputStream.WriteAsync(bytes);
            context.Response.Close();
        });

        // A minimal service provider just to get an IHttpClientFactory for the client.
        var factory = new ServiceCollection().AddHttpClient().BuildServiceProvider().GetRequiredService<IHttpClientFactory>();
        var client = new CustomerRestClientV2(null, factory);
        // Set after the listener starts and before the call, because the client reads its target
        // from this static rather than from its constructor.
        RestClientBase.BaseUrl = $"http://127.0.0.1:{port}/";
        try
        {
            return await call(client);
        }
        finally
        {
            // Awaiting the server task in finally, even when the call throws, keeps the listener
            // alive until the answer is written and surfaces any error from serving.
            await serving;
        }
    }

    /// <summary>
    /// Adapts calls without a result to the generic overload by returning null.
    /// </summary>
    private static Task WithAnswer(HttpStatusCode status, string contentType, string body, Func<CustomerRestClientV2, Task> call)
        => WithAnswer<object>(status, contentType, body, async client => { await call(client); return null; });

    private static int FreePort()
    {
        using var socket = new TcpListener(IPAddress.Loopback, 0);
        socket.Start();
        // The listener is disposed on return, which frees the port for HttpListener to bind.
        return ((IPEndPoint)socket.LocalEndpoint).Port;
    }
}
