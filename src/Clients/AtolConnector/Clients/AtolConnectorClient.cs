/*
 * Sends an advance fiscalization as a JSON POST to a connector service and returns the typed
 * RestSharp response. The constructor picks a base URL and API key by release type, and a non-null
 * AtolConnectorSettings.BaseUrl overrides the URL. Each call builds a new RestClient through
 * GetRestClient and sends the key in the X-Api-Key header. Exceptions are logged and returned
 * inside a response object instead of being thrown.
 */
using System;
using System.Net;
using Clients.AtolConnector.Models;
using Clients.General.Extensions;
using Clients.General.Settings;
using RestSharp;
using RestSharp.Serializers.NewtonsoftJson;
using Serilog;

namespace Clients.AtolConnector.Clients;

public interface IAtolConnectorClient
{
    RestResponse<FiscalizationAdvanceResponse> CreateFiscalization(FiscaliztionAdvance fiscalization);
}

public class AtolConnectorClient : IAtolConnectorClient
{
    private const string CreateFiscalizationPath = "/api/v1/fiscalization/advance";
    private readonly string _baseUrl;
    private readonly string _authToken;
    private readonly ILogger _logger;

    public AtolConnectorClient(ILogger logger, string releaseType)
    {
        // Turns off Nagle's algorithm for the whole process, so small request packets are sent
        // without waiting to be coalesced.
        ServicePointManager.UseNagleAlgorithm = false;

        // Only "test" and "dev" pick the first endpoint; any other value, null included, gets the
        // second.
        if (releaseType == "test" || releaseType == "dev")
        {
            _baseUrl = "https://203.0.113.10:5717";
            _authToken = "YOUR_API_KEY";
        }
        else
        {
            _baseUrl = "https://203.0.113.20:5717";
            _authToken = "YOUR_API_KEY";
        }

        // Only the URL can be overridden here; the key still comes from the branch above.
        _baseUrl = AtolConnectorSettings.BaseUrl ?? _baseUrl;
        _logger = logger;
    }
    
    public RestResponse<FiscalizationAdvanceResponse> CreateFiscalization(FiscaliztionAdvance fiscalization)
    {
        try
        {
            using var client = GetRestClient();

            var request = new RestRequest
                {
                    Resource = CreateFiscalizationPath,
                    Method = Method.Post
                }
                .AddJsonBody(fiscalization)
                .AddHeader("X-Api-Key", _authToken);

            return client.Execute<FiscalizationAdvanceResponse>(request, _logger);
        }
        catch (Exception exception)
        {
            _logger.Error(exception, "An error occurred while creating kiosk connection code: {ErrorMessage}", exception.Message);
            
            // Data stays null and ErrorException is set, so callers must check the response
            // instead of catching.
            var response = new RestResponse<FiscalizationAdvanceResponse>
            {
                ErrorException = exception,
                ErrorMessage = exception.Message
            };
            
            return response;
        }
    }

    private RestClient GetRestClient()
    {
        // With deserialization errors not thrown, a malformed reply leaves Data unset.
        var options = new RestClientOptions(_baseUrl)
        {
            MaxTimeout = (int) TimeSpan.FromSeconds(10).TotalMilliseconds,
            ThrowOnDeserializationError = false
        };
        
        var client = new RestClient(options)
            .UseNewtonsoftJson();

        return client;
    }
}
