// Stand-in for the maker's sign-in service: issues tokens for the agency key, refuses every password grant.
using System;
using System.Security.Cryptography;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

var builder = WebApplication.CreateBuilder(args);
var app = builder.Build();

app.MapPost("/api/Token", async (HttpRequest request) =>
{
    if (!request.HasFormContentType)
    {
        return Results.BadRequest(new { error = "unsupported_grant_type" });
    }

    var form = await request.ReadFormAsync();
    string grantType = form["grant_type"].ToString();

    if (grantType == "client_credentials")
    {
        string clientId = form["client_id"].ToString();
        string clientSecret = form["client_secret"].ToString();
        if (string.IsNullOrWhiteSpace(clientId) || string.IsNullOrWhiteSpace(clientSecret))
        {
            return Results.BadRequest(new { error = "invalid_client" });
        }

        string token = Convert.ToHexString(RandomNumberGenerator.GetBytes(32)).ToLowerInvariant();
        return Results.Json(new { access_token = token, token_type = "bearer" });
    }

    if (grantType == "password")
    {
        // No global administrator exists here: every password grant is refused.
        return Results.BadRequest(new { error = "invalid_grant" });
    }

    return Results.BadRequest(new { error = "unsupported_grant_type" });
});

app.Run();
