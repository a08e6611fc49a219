using RestSharp;
using Serilog;

namespace Clients.General.Extensions;

public static class RestClientExtensions
{
    /// <summary>
    /// Runs the request synchronously and logs it; failures are logged and come back in the response.
    /// </summary>
    public static RestResponse<T> Execute<T>(this RestClient client, RestRequest request, ILogger logger)
    {
        logger.Information("{Method} {Resource}", request.Method, request.Resource);

        var response = RestClientSyncExtensions.Execute<T>(client, request);

        if (!response.IsSuccessful)
        {
            logger.Error(response.ErrorException, "{Method} {Resource} failed: {StatusCode} {ErrorMessage} {Content}",
                request.Method, request.Resource, response.StatusCode, response.ErrorMessage, response.Content);
        }

        return response;
    }
}
