using System;

namespace Clients.General.Settings;

public static class AtolConnectorSettings
{
    /// <summary>
    /// Base URL of the connector from ATOL_CONNECTOR_URL; when set, it replaces the client's fixed address.
    /// </summary>
    public static string BaseUrl => Environment.GetEnvironmentVariable("ATOL_CONNECTOR_URL");
}
