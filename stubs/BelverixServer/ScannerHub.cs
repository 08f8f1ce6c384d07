// Stand-in for the baggage server (not the product's code): the SignalR hub that the app's
// BELVERIXSignalRConnector invokes. The token of Login/ValidateToken is kept per connection;
// refusals are HubExceptions whose message holds "Authentication:" or "Client:".
using Microsoft.AspNetCore.SignalR;
using Soltetia.BELVERIX.DataLayer;
using Soltetia.BELVERIX.DorreRo.Models;
using Soltetia.BELVERIX.MessageHandler;

namespace BelverixServer;

public class ScannerHub(Store store) : Hub
{
    static T Guard<T>(Func<T> call)
    {
        try { return call(); }
        catch (AuthError e) { throw new HubException("Authentication: " + e.Message); }
        catch (ClientError e) { throw new HubException("Client: " + e.Message); }
    }

    static async Task<T> GuardAsync<T>(Func<Task<T>> call)
    {
        try { return await call(); }
        catch (AuthError e) { throw new HubException("Authentication: " + e.Message); }
        catch (ClientError e) { throw new HubException("Client: " + e.Message); }
    }

    /// <summary>The user of this connection's token; refused when the token is unknown.</summary>
    string CurrentUser => Guard(() => store.UserOf(Context.Items.TryGetValue("token", out var t) ? (string)t : null));

    public string Login(string deviceName, string deviceVersion, string userName, string password)
    {
        var token = Guard(() => store.Login(userName, password));
        Context.Items["token"] = token;
        return token;
    }

    public string ValidateToken(string token)
    {
        Context.Items["token"] = token;
        _ = CurrentUser;
        return token;
    }

    public void Logout()
    {
        if (Context.Items.Remove("token", out var t)) store.Logout((string)t);
    }

    public KeyValuePair<string, bool>[] GetSecuritySettings() => store.Rights(CurrentUser);

    public BELVERIXSettingData[] GetSettings()
    {
        _ = CurrentUser;
        return store.Settings(0);
    }

    public BELVERIXFlightData[] GetTodaysFlightsByType(BELVERIXFlightTypeEnum? flightType)
    {
        _ = CurrentUser;
        return store.Flights(flightType, null);
    }

    public BELVERIXFlightData[] GetTodaysFlightsByULDNr(BELVERIXFlightTypeEnum? flightType, string uldNr)
    {
        _ = CurrentUser;
        return store.Flights(flightType, uldNr ?? "");
    }

    public async Task SubscribeAndGetInitialData(string channel)
    {
        _ = CurrentUser;
        await Groups.AddToGroupAsync(Context.ConnectionId, channel);
        await Clients.Caller.SendAsync("Update", Guard(() => store.InitialData(channel)));
    }

    public Task Subscribe(string channel)
    {
        _ = CurrentUser;
        return Groups.AddToGroupAsync(Context.ConnectionId, channel);
    }

    public Task Unsubscribe(string channel) => Groups.RemoveFromGroupAsync(Context.ConnectionId, channel);

    public Task<BELVERIXBagData> UpdateBagByFlightId(BELVERIXBagData bag, int flightId)
    {
        var user = CurrentUser;
        return GuardAsync(() => store.UpdateBag(bag, flightId, user, Context.ConnectionId));
    }

    public Task UpdateLocationByFlightId(BELVERIXLocationData location, int flightId)
    {
        _ = CurrentUser;
        return GuardAsync(async () => { await store.UpdateLocation(location, flightId); return 0; });
    }

    public Task DeleteLocation(BELVERIXLocationData location, bool unloadBags)
    {
        _ = CurrentUser;
        return GuardAsync(async () => { await store.DeleteLocation(location, unloadBags); return 0; });
    }

    public BELVERIXBaggageSubTypeData[] GetBaggageSubTypes(string airline)
    {
        _ = CurrentUser;
        return store.SubTypes(airline);
    }

    public List<TrackingPointDto> GetTrackingPoints()
    {
        _ = CurrentUser;
        return store.TrackingPoints();
    }
}
