/*
 * Defines the JSON body of an advance fiscalization request, with snake_case names set by
 * JsonProperty attributes. FiscaliztionAdvance nests the order, a customer that carries only an
 * email, and a list of VAT groups, each giving a percentage, an amount and its VAT sum.
 */
using System.Collections.Generic;
using Atol.Connector.App.Endpoints.Fiscalization.Advance.Models;
using Newtonsoft.Json;

namespace Clients.AtolConnector.Models;

public class FiscalizationCustomer
{
    [JsonProperty("email")] public string Email { get; set; }
}

public class FiscaliztionAdvance
{
    [JsonProperty("source")] public string Source { get; set; }
    [JsonProperty("external_id")] public string ExternalId { get; set; }
    [JsonProperty("order")] public FiscalizationOrder Order { get; set; }
    [JsonProperty("amount")] public decimal Amount { get; set; }
    [JsonProperty("customer")] public FiscalizationCustomer Customer { get; set; }
    [JsonProperty("store_department_id")] public string StoreDepartmentId { get; set; }
    [JsonProperty("vat_groups")] public List<VatGroup> VatGroups { get; set; }
}

public class VatGroup
{
    /// <summary>
    /// Nullable, so a group can be sent with a null percentage.
    /// </summary>
    [JsonProperty("vat_percent")] public int? VatPercent { get; set; }
    [JsonProperty("amount")] public decimal Amount { get; set; }
    [JsonProperty("vat_sum")] public decimal VatSum { get; set; }
}
