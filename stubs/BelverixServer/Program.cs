// Stand-in for the baggage server (not the product's code). Start:
//   dotnet run --no-build --project stubs/BelverixServer -- --urls http://127.0.0.1:5080 --data example-data.json
// SignalR hub at / and /hub, SOAP at the legacy ScannerServicePath, admin requests on loopback.
using System.Net;
using BelverixServer;
using Microsoft.AspNetCore.SignalR;
using Soltetia.BELVERIX.DataLayer;

var builder = WebApplication.CreateBuilder(args);
var store = Store.Load(builder.Configuration["data"] ?? throw new ArgumentException("--data FILE is required"));
builder.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);
builder.Services.AddSingleton(store);
builder.Services.AddSignalR().AddJsonProtocol(o => o.PayloadSerializerOptions.TypeInfoResolver = Store.Contracts);
builder.Services.ConfigureHttpJsonOptions(o => o.SerializerOptions.TypeInfoResolver = Store.Contracts);
var app = builder.Build();

var hub = app.Services.GetRequiredService<IHubContext<ScannerHub>>();
store.Push = (group, set, except) =>
    (except == null ? hub.Clients.Group(group) : hub.Clients.GroupExcept(group, except)).SendAsync("Update", set);

app.MapHub<ScannerHub>("/hub");
app.MapHub<ScannerHub>("");
app.MapPost(SoapEndpoint.Path, (HttpContext ctx) => SoapEndpoint.Handle(ctx, store));

// Changes made "elsewhere", pushed to the subscribers like any other change.
var admin = app.MapGroup("/admin").AddEndpointFilter(async (c, next) =>
    IPAddress.IsLoopback(c.HttpContext.Connection.RemoteIpAddress) ? await next(c) : Results.StatusCode(403));
admin.MapGet("/flight/{id:int}", (int id) => store.Dump(id) is { } d ? Results.Ok(d) : Results.NotFound());
admin.MapPost("/flight/{id:int}/state/{state}", async (int id, FlightStateEnum state) =>
    await store.SetFlightState(id, state) ? Results.Ok() : Results.NotFound());
admin.MapDelete("/flight/{id:int}", async (int id) => await store.DeleteFlight(id) ? Results.Ok() : Results.NotFound());
admin.MapPost("/tokens/expire", () => { store.ExpireTokens(); return Results.Ok(); });
admin.MapPost("/flight/{id:int}/bag/{tagNr}/state/{state}", async (int id, string tagNr, BagStateEnum state) =>
    await store.SetBagState(id, tagNr, state) ? Results.Ok() : Results.NotFound());

app.Run();
