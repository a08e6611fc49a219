using System;
using Newtonsoft.Json;

namespace Atol.Connector.App.Endpoints.Fiscalization.Advance.Models;

/// <summary>
/// Order the advance payment belongs to, serialized as "number" and "date".
/// </summary>
public class FiscalizationOrder
{
    /// <summary>
    /// Номер ордера.
    /// </summary>
    [JsonProperty("number")]
    public string Number { get; set; }

    /// <summary>
    /// Дата ордера.
    /// </summary>
    [JsonProperty("date")]
    public DateTime Date { get; set; }
}
