/*
 * Holds the connector's reply to an advance fiscalization, read by Newtonsoft.Json in
 * AtolConnectorClient.
 */
using System;

namespace Clients.AtolConnector.Models;

public class FiscalizationAdvanceResponse
{
    public string ExternalId { get; set; }
    public string AtolUuid { get; set; }
    public string Status { get; set; }
    public string ErrorMessage { get; set; }
    public DateTime CreatedAt { get; set; }
    public DateTime UpdatedAt { get; set; }
}
