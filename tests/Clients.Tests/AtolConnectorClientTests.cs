using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Atol.Connector.App.Endpoints.Fiscalization.Advance.Models;
using Clients.AtolConnector.Clients;
using Clients.AtolConnector.Models;
using RestSharp;
using Serilog;
using Xunit;

namespace Clients.Tests;

/// <summary>
/// Runs the client against the connector stand-in, started on a free loopback port for each test.
/// </summary>
public class AtolConnectorClientTests : IDisposable
{
    private readonly Process _connector;

    public AtolConnectorClientTests()
    {
        var port = FreePort();
        var connector = Path.Combine(AppContext.BaseDirectory, "AtolConnector.dll");
        _connector = Process.Start("dotnet", $"\"{connector}\" --urls http://127.0.0.1:{port}");
        // The client reads this process-wide variable in place of its fixed address.
        Environment.SetEnvironmentVariable("ATOL_CONNECTOR_URL", $"http://127.0.0.1:{port}");

        // Attempts 0 to 99 swallow the refusal and wait 100 ms. At attempt 100 the filter no
        // longer matches, so the SocketException escapes and the test fails after about ten
        // seconds.
        for (var attempt = 0; ; attempt++)
        {
            try
            {
                new TcpClient("127.0.0.1", port).Dispose();
                break;
            }
            catch (SocketException) when (attempt < 100)
            {
                Thread.Sleep(100);
            }
        }
    }

    public void Dispose()
    {
        _connector.Kill();
        _connector.Dispose();
    }

    [Fact]
    public void CreateFiscalization_ReturnsConnectorAnswer()
    {
        var response = Send("A-1");

        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
        Assert.Equal("A-1", response.Data.ExternalId);
        Assert.NotEmpty(response.Data.AtolUuid);
        Assert.Null(response.ErrorException);
    }

    [Fact]
    public void CreateFiscalization_ReturnsConnectorRefusal()
    {
        var response = Send("");

        Assert.False(response.IsSuccessful);
        Assert.Equal(HttpStatusCode.BadRequest, response.StatusCode);
        Assert.NotEmpty(response.Data.ErrorMessage);
    }

    [Fact]
    public void CreateFiscalization_ReturnsFailuresInsteadOfThrowing()
    {
        // Nothing listens on a fresh free port, so the connection is refused.
        Environment.SetEnvironmentVariable("ATOL_CONNECTOR_URL", $"http://127.0.0.1:{FreePort()}");
        Assert.NotNull(Send("A-1").ErrorException);

        Environment.SetEnvironmentVariable("ATOL_CONNECTOR_URL", "not a url");
        // An unparseable address must also come back as ErrorException rather than a thrown
        // exception.
        Assert.NotNull(Send("A-1").ErrorException);
    }

    private static RestResponse<FiscalizationAdvanceResponse> Send(string externalId) =>
        new AtolConnectorClient(Log.Logger, "test").CreateFiscalization(new FiscaliztionAdvance
        {
            ExternalId = externalId,
            Order = new FiscalizationOrder { Number = "1", Date = DateTime.Now },
            Amount = 100,
            Customer = new FiscalizationCustomer { Email = "buyer@example.com" },
            VatGroups = new List<VatGroup> { new() { Amount = 100 } }
        });

    private static int FreePort()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var port = ((IPEndPoint) listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }
}
