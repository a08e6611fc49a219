// Usage: <release type> <external id> <amount> <customer email>
using System;
using System.Collections.Generic;
using System.Globalization;
using Atol.Connector.App.Endpoints.Fiscalization.Advance.Models;
using Clients.AtolConnector.Clients;
using Clients.AtolConnector.Models;
using Serilog;

// Logs go to the console, so the client's request line and any failure details print before the
// summary line.
var logger = new LoggerConfiguration().WriteTo.Console().CreateLogger();
// Parsing with the invariant culture means "100.50" reads as 100.50 on any machine locale; this
// one value is both the receipt total and its single VAT group.
var amount = decimal.Parse(args[2], CultureInfo.InvariantCulture);

// The external id also serves as the order number.
var response = new AtolConnectorClient(logger, args[0]).CreateFiscalization(new FiscaliztionAdvance
{
    ExternalId = args[1],
    Order = new FiscalizationOrder { Number = args[1], Date = DateTime.Now },
    Amount = amount,
    Customer = new FiscalizationCustomer { Email = args[3] },
    VatGroups = new List<VatGroup> { new() { Amount = amount } }
});

// Data is null when nothing could be read back, so the status and id print empty and the transport
// error message stands in for the connector's.
Console.WriteLine($"{(int) response.StatusCode} {response.Data?.Status} {response.Data?.AtolUuid} {response.Data?.ErrorMessage ?? response.ErrorMessage}");
