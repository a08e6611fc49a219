// Stand-in for the Atol Connector server, which drives cash registers and is not rebuilt here. It
// serves only the advance-payment fiscalization the client posts, and takes every receipt into the queue.
using System;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

var app = WebApplication.Create(args);

app.MapPost("/api/v1/fiscalization/advance", (HttpRequest request, JsonObject body) =>
{
    if (string.IsNullOrEmpty(request.Headers["X-Api-Key"]))
        return Results.Unauthorized();

    var externalId = (string) body["external_id"];
    if (string.IsNullOrEmpty(externalId))
        return Results.BadRequest(new { Status = "error", ErrorMessage = "external_id is required" });

    var now = DateTime.UtcNow;
    return Results.Ok(new { ExternalId = externalId, AtolUuid = Guid.NewGuid(), Status = "queued", CreatedAt = now, UpdatedAt = now });
});

app.Run();
