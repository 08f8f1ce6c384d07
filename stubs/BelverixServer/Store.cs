// Stand-in for the baggage server (not the product's code): the in-memory store loaded from the
// JSON data file, its queries and its updates. Every change bumps the row version and is pushed.
using System.Reflection;
using System.Runtime.Serialization;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;
using Soltetia.BELVERIX.DataLayer;
using Soltetia.BELVERIX.DorreRo.Helpers;
using Soltetia.BELVERIX.DorreRo.Models;
using Soltetia.BELVERIX.MessageHandler;
using static Soltetia.BELVERIX.DorreRo.Models.UpdateDto;

namespace BelverixServer;

/// <summary>A wrong password or an unknown token.</summary>
public class AuthError(string message) : Exception(message);

/// <summary>The arguments of a call are refused; the session stays.</summary>
public class ClientError(string message) : Exception(message);

public class User
{
    public string Name { get; set; }
    public string Password { get; set; }
    public Dictionary<string, bool> Rights { get; set; } = new();
}

/// <summary>A flight of the store with its bags and load locations.</summary>
public class Flight : BELVERIXFlightData
{
    public bool IsDeleted { get; set; }
    public List<BELVERIXBagData> Bags { get; set; } = new();
    public List<BELVERIXLocationData> Locations { get; set; } = new();
}

public class StoreData
{
    public Dictionary<string, string> Settings { get; set; } = new();
    public List<User> Users { get; set; } = new();
    public List<BELVERIXBaggageSubTypeData> BaggageSubTypes { get; set; } = new();
    public List<TrackingPointDto> TrackingPoints { get; set; } = new();
    public List<Flight> Flights { get; set; } = new();
}

public class Store
{
    /// <summary>
    /// JSON contracts of the payloads: a [DataContract] class shows only its [DataMember]s, as on
    /// the SOAP side (the others, like BELVERIXBagData.Location, read the app's IoC).
    /// </summary>
    public static readonly IJsonTypeInfoResolver Contracts = new DefaultJsonTypeInfoResolver
    {
        Modifiers =
        {
            ti =>
            {
                if (ti.Kind != JsonTypeInfoKind.Object) return;
                for (int i = ti.Properties.Count - 1; i >= 0; i--)
                {
                    var m = ti.Properties[i].AttributeProvider as MemberInfo;
                    if (m?.DeclaringType?.IsDefined(typeof(DataContractAttribute), false) == true && !m.IsDefined(typeof(DataMemberAttribute), false))
                        ti.Properties.RemoveAt(i);
                }
            }
        }
    };

    readonly object _lock = new();
    readonly StoreData _d;
    readonly Dictionary<string, string> _tokens = new();
    long _version;
    int _nextId;

    /// <summary>Sends an update set to a group, leaving out one connection (or none).</summary>
    public Func<string, UpdateSetDto, string, Task> Push = (group, set, except) => Task.CompletedTask;

    public static Store Load(string path)
    {
        var options = new JsonSerializerOptions
        {
            ReadCommentHandling = JsonCommentHandling.Skip,
            AllowTrailingCommas = true,
            PropertyNameCaseInsensitive = true,
            Converters = { new JsonStringEnumConverter() }
        };
        return new Store(JsonSerializer.Deserialize<StoreData>(File.ReadAllText(path), options));
    }

    Store(StoreData d)
    {
        _d = d;
        foreach (var f in d.Flights)
        {
            // The file's dates are moved to today; the time of day stays.
            var shift = DateTime.Today - f.DeptDate.Date;
            f.DeptDate += shift; f.STD += shift; f.ETD += shift; f.ATD += shift;
            f.UpdateVersion = ++_version;
            foreach (var l in f.Locations) l.UpdateVersion = ++_version;
            foreach (var b in f.Bags) { b.FlightId = f.Id; b.ScanTime += shift; b.UpdateVersion = ++_version; }
        }
        foreach (var t in d.BaggageSubTypes) t.UpdateVersion = ++_version;
        foreach (var t in d.TrackingPoints) t.RowVersion = Converters.LongToRowVersion(++_version);
        _nextId = d.Flights.SelectMany(f => f.Bags.Select(b => b.Id).Concat(f.Locations.Select(l => l.Id))).DefaultIfEmpty(0).Max() + 1;
    }

    #region sessions and settings

    public string Login(string userName, string password)
    {
        lock (_lock)
        {
            var u = _d.Users.FirstOrDefault(x => Same(x.Name, userName) && x.Password == password)
                ?? throw new AuthError("wrong user name or password");
            var token = Guid.NewGuid().ToString();
            _tokens[token] = u.Name;
            return token;
        }
    }

    public string UserOf(string token)
    {
        lock (_lock)
            return token != null && _tokens.TryGetValue(token, out var u) ? u : throw new AuthError("invalid security token");
    }

    public void Logout(string token)
    {
        lock (_lock) _tokens.Remove(token ?? "");
    }

    public string[] UserNames()
    {
        lock (_lock) return _d.Users.Select(u => u.Name).ToArray();
    }

    public KeyValuePair<string, bool>[] Rights(string user)
    {
        lock (_lock) return _d.Users.First(u => u.Name == user).Rights.ToArray();
    }

    public BELVERIXSettingData[] Settings(long after)
    {
        lock (_lock)
            return _d.Settings.Select(kv => new BELVERIXSettingData { Name = kv.Key, Value = kv.Value, UpdateVersion = 1 })
                .Where(s => s.UpdateVersion > after).ToArray();
    }

    public BELVERIXBaggageSubTypeData[] SubTypes(string airline)
    {
        lock (_lock) return _d.BaggageSubTypes.Where(t => string.IsNullOrEmpty(airline) || Same(t.AirlineCode, airline)).Select(Clone).ToArray();
    }

    public List<TrackingPointDto> TrackingPoints()
    {
        lock (_lock) return _d.TrackingPoints.Select(Clone).ToList();
    }

    #endregion

    #region queries

    /// <summary>
    /// Today's open (or ready to close) flights of the given direction, as seen from AirportCode;
    /// with a ULD number only the flights that have a location with it.
    /// </summary>
    public BELVERIXFlightData[] Flights(BELVERIXFlightTypeEnum? type, string uldNr)
    {
        lock (_lock)
        {
            var airport = _d.Settings.GetValueOrDefault("AirportCode");
            return _d.Flights.Where(f => IsActive(f)
                    && (type == null || Same(type == BELVERIXFlightTypeEnum.Arrival ? f.Destination : f.Origin, airport))
                    && (uldNr == null || f.Locations.Any(l => !l.IsDeleted && Same(l.ULDNr, uldNr))))
                .Select(ToData).ToArray();
        }
    }

    /// <summary>Bags changed after the given update id; a full read (0) leaves deleted ones out.</summary>
    public BELVERIXBagData[] Bags(int flightId, long after)
    {
        lock (_lock)
            return FindFlight(flightId).Bags.Where(b => b.UpdateVersion > after && (after > 0 || !b.IsDeleted)).Select(Clone).ToArray();
    }

    public BELVERIXLocationData[] Locations(int flightId, long after)
    {
        lock (_lock)
            return FindFlight(flightId).Locations.Where(l => l.UpdateVersion > after && (after > 0 || !l.IsDeleted)).Select(Clone).ToArray();
    }

    /// <summary>What a subscriber of "ActiveFlights" or "Flight:{id}" gets first.</summary>
    public UpdateSetDto InitialData(string channel)
    {
        lock (_lock)
        {
            if (channel == "ActiveFlights")
                return Set(channel, _d.Flights.Where(IsActive).Select(f => Upd(ActionEnum.Create, Summary(f))));
            var parts = channel.Split(':', 2);
            if (parts[0] != "Flight" || !int.TryParse(parts[1], out int id))
                throw new ClientError($"unknown channel {channel}");
            var fl = FindFlight(id);
            return Set(channel, fl.Locations.Where(l => !l.IsDeleted).Select(l => Upd(ActionEnum.Create, LocDto(fl, l)))
                .Concat(fl.Bags.Where(b => !b.IsDeleted).Select(b => Upd(ActionEnum.Create, BagDto(fl, b)))));
        }
    }

    public object Dump(int flightId)
    {
        lock (_lock)
        {
            var f = _d.Flights.FirstOrDefault(x => x.Id == flightId);
            return f == null ? null : new { Flight = ToData(f), f.IsDeleted, f.Bags, f.Locations };
        }
    }

    #endregion

    #region updates

    /// <summary>
    /// A scan: the bag is found by Id, else by tag (an unknown tag adds a bag), takes the scan
    /// fields and a new row version, and goes to the flight's channel (but the sender).
    /// </summary>
    public async Task<BELVERIXBagData> UpdateBag(BELVERIXBagData bag, int flightId, string user, string except)
    {
        UpdateSetDto bagSet, summarySet;
        BELVERIXBagData result;
        lock (_lock)
        {
            var f = OpenFlight(flightId);
            if (bag.LocationId != null && !f.Locations.Any(l => l.Id == bag.LocationId && !l.IsDeleted))
                throw new ClientError($"location {bag.LocationId} is not a location of {f.Flight}");
            var row = f.Bags.FirstOrDefault(b => bag.Id != 0 && b.Id == bag.Id) ?? f.Bags.FirstOrDefault(b => b.TagNr == bag.TagNr);
            bool created = row == null;
            if (created)
            {
                row = new BELVERIXBagData { Id = _nextId++, FlightId = f.Id, TagNr = bag.TagNr, PaxName = bag.PaxName, BaggageClass = bag.BaggageClass, Destination = bag.Destination };
                f.Bags.Add(row);
            }
            if (bag.State == BagStateEnum.Loaded && row.State != BagStateEnum.Loaded)
                row.LoadSeqNr = f.Bags.Max(b => b.LoadSeqNr ?? 0) + 1;
            row.State = bag.State;
            row.LocationId = bag.LocationId;
            row.LoadData = bag.LoadData;
            row.ScannerId = bag.ScannerId;
            row.ScanTime = bag.ScanTime ?? DateTime.Now;
            row.ScannedBy = bag.ScannedBy ?? user;
            row.PendingDelete = bag.PendingDelete;
            row.IsDeleted = bag.IsDeleted;
            row.SecurityChecked = bag.SecurityChecked ?? row.SecurityChecked;
            row.SubType = bag.SubType ?? row.SubType;
            row.WeightKg = bag.WeightKg ?? row.WeightKg;
            row.UpdateVersion = ++_version;
            f.UpdateVersion = ++_version;
            bagSet = Set($"Flight:{f.Id}", [Upd(created ? ActionEnum.Create : ActionEnum.Update, BagDto(f, row))]);
            summarySet = Set("FlightSummary", [Upd(ActionEnum.Update, Summary(f))]);
            result = Clone(row);
        }
        await Push(bagSet.Type, bagSet, except);
        await Push(summarySet.Type, summarySet, null);
        return result;
    }

    /// <summary>Id 0 adds a location, IsDeleted removes it, else it is changed.</summary>
    public async Task UpdateLocation(BELVERIXLocationData location, int flightId)
    {
        UpdateSetDto set;
        lock (_lock)
        {
            var f = OpenFlight(flightId);
            var row = f.Locations.FirstOrDefault(l => l.Id == location.Id);
            if (location.Id != 0 && row == null)
                throw new ClientError($"location {location.Id} is not a location of {f.Flight}");
            var action = row == null ? ActionEnum.Create : location.IsDeleted ? ActionEnum.Delete : ActionEnum.Update;
            if (row == null)
                f.Locations.Add(row = new BELVERIXLocationData { Id = _nextId++ });
            int id = row.Id;
            location.CopyTo(row);
            row.Id = id;
            row.UpdateVersion = ++_version;
            set = Set($"Flight:{f.Id}", [Upd(action, LocDto(f, row))]);
        }
        await Push(set.Type, set, null);
    }

    /// <summary>
    /// Removes a location; its loaded bags go back to not loaded when unloadBags is set, else the
    /// delete is refused while bags are loaded in it.
    /// </summary>
    public async Task DeleteLocation(BELVERIXLocationData location, bool unloadBags)
    {
        UpdateSetDto set, summarySet;
        lock (_lock)
        {
            var f = _d.Flights.FirstOrDefault(x => !x.IsDeleted && x.Locations.Any(l => l.Id == location.Id && !l.IsDeleted))
                ?? throw new ClientError($"unknown location {location.Id}");
            var row = f.Locations.First(l => l.Id == location.Id);
            var bags = f.Bags.Where(b => !b.IsDeleted && b.LocationId == row.Id).ToList();
            if (bags.Any(b => b.State == BagStateEnum.Loaded) && !unloadBags)
                throw new ClientError($"bags are loaded in location {row.Id}");
            var updates = new List<UpdateDto>();
            foreach (var b in bags)
            {
                b.LocationId = null;
                if (b.State == BagStateEnum.Loaded) b.State = BagStateEnum.LoadAllowed;
                b.UpdateVersion = ++_version;
                updates.Add(Upd(ActionEnum.Update, BagDto(f, b)));
            }
            row.IsDeleted = true;
            row.UpdateVersion = ++_version;
            f.UpdateVersion = ++_version;
            updates.Insert(0, Upd(ActionEnum.Delete, LocDto(f, row)));
            set = Set($"Flight:{f.Id}", updates);
            summarySet = Set("FlightSummary", [Upd(ActionEnum.Update, Summary(f))]);
        }
        await Push(set.Type, set, null);
        await Push(summarySet.Type, summarySet, null);
    }

    /// <summary>Admin: a flight's state changed outside the app (e.g. closed).</summary>
    public async Task<bool> SetFlightState(int flightId, FlightStateEnum state)
    {
        UpdateSetDto set;
        lock (_lock)
        {
            var f = _d.Flights.FirstOrDefault(x => x.Id == flightId && !x.IsDeleted);
            if (f == null) return false;
            f.State = state;
            f.UpdateVersion = ++_version;
            set = Set("ActiveFlights", [Upd(ActionEnum.Update, Summary(f))]);
        }
        await Push(set.Type, set, null);
        return true;
    }

    /// <summary>Admin: a flight deleted outside the app.</summary>
    public async Task<bool> DeleteFlight(int flightId)
    {
        UpdateSetDto set;
        lock (_lock)
        {
            var f = _d.Flights.FirstOrDefault(x => x.Id == flightId && !x.IsDeleted);
            if (f == null) return false;
            f.IsDeleted = true;
            f.UpdateVersion = ++_version;
            set = Set("ActiveFlights", [Upd(ActionEnum.Delete, Summary(f))]);
        }
        await Push(set.Type, set, null);
        return true;
    }

    /// <summary>Admin: a bag scanned by another device.</summary>
    public async Task<bool> SetBagState(int flightId, string tagNr, BagStateEnum state)
    {
        BELVERIXBagData bag;
        lock (_lock)
        {
            bag = _d.Flights.FirstOrDefault(x => x.Id == flightId && !x.IsDeleted)?.Bags.FirstOrDefault(b => b.TagNr == tagNr && !b.IsDeleted);
            if (bag == null) return false;
            bag = Clone(bag);
            bag.State = state;
            bag.ScanTime = null;
            if (state != BagStateEnum.Loaded) bag.LocationId = null;
        }
        await UpdateBag(bag, flightId, "admin", null);
        return true;
    }

    #endregion

    #region helpers

    static bool Same(string a, string b) => string.Equals(a, b, StringComparison.OrdinalIgnoreCase);

    static bool IsActive(Flight f) => !f.IsDeleted && (f.State == FlightStateEnum.Open || f.State == FlightStateEnum.ReadyToClose);

    static T Clone<T>(T o) => (T)typeof(object).GetMethod("MemberwiseClone", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, null);

    Flight FindFlight(int id) => _d.Flights.FirstOrDefault(f => f.Id == id) ?? throw new ClientError($"unknown flight {id}");

    Flight OpenFlight(int id)
    {
        var f = FindFlight(id);
        if (f.IsDeleted || f.State == FlightStateEnum.Closed || f.State == FlightStateEnum.Departed)
            throw new ClientError($"flight {f.Flight} is {(f.IsDeleted ? "deleted" : f.State.ToString())}");
        return f;
    }

    static int Count(Flight f, BagStateEnum s) => f.Bags.Count(b => !b.IsDeleted && b.State == s);

    static int Rush(Flight f) => f.Bags.Count(b => !b.IsDeleted && (b.ExceptionData ?? "").Contains("RUSH", StringComparison.OrdinalIgnoreCase));

    static BELVERIXFlightData ToData(Flight f) => new()
    {
        Id = f.Id, Flight = f.Flight, DeptDate = f.DeptDate, State = f.State, Origin = f.Origin, Destination = f.Destination,
        Via = f.Via, LoadingMode = f.LoadingMode, STD = f.STD, ETD = f.ETD, ATD = f.ATD, CodeShare = f.CodeShare, UpdateVersion = f.UpdateVersion,
        BagCounts = new BELVERIXBagCounters
        {
            None = Count(f, BagStateEnum.None), NotLoaded = Count(f, BagStateEnum.LoadAllowed), Loaded = Count(f, BagStateEnum.Loaded),
            OffloadPending = Count(f, BagStateEnum.RequestUnload), Offloaded = Count(f, BagStateEnum.Unloaded), RushBags = Rush(f)
        }
    };

    static FlightSummaryDto Summary(Flight f) => new()
    {
        Id = f.Id, Flight = f.Flight, DeptDate = f.DeptDate, State = f.State, RowVersion = Converters.LongToRowVersion(f.UpdateVersion),
        Origin = f.Origin, Destination = f.Destination, Via = f.Via, LoadingMode = f.LoadingMode, STD = f.STD, ETD = f.ETD, ATD = f.ATD,
        BagCounts_None = Count(f, BagStateEnum.None), BagCounts_LoadNotAllowed = Count(f, BagStateEnum.LoadNotAllowed),
        BagCounts_LoadAllowed = Count(f, BagStateEnum.LoadAllowed), BagCounts_Loaded = Count(f, BagStateEnum.Loaded),
        BagCounts_RequestUnload = Count(f, BagStateEnum.RequestUnload), BagCounts_Unloaded = Count(f, BagStateEnum.Unloaded),
        BagCounts_RushBags = Rush(f), CodeShare = f.CodeShare
    };

    static LocationDto LocDto(Flight f, BELVERIXLocationData l) => new()
    {
        Id = l.Id, FlightId = f.Id, CompartmentNr = l.CompartmentNr, LocationType = l.LocationType, ULDNr = l.ULDNr, MaxCount = l.MaxCount,
        MaxWeight = l.MaxWeight, RowVersion = Converters.LongToRowVersion(l.UpdateVersion), IsDeleted = l.IsDeleted, BaggageType = l.BaggageType,
        Classes = l.Classes, Destination = l.Destination, Comment = l.Comment, State = l.State, BaggageSubType = l.BaggageSubType,
        TrackingPoint = l.TrackingPoint
    };

    static BagWithDetailsDto BagDto(Flight f, BELVERIXBagData b)
    {
        var l = f.Locations.FirstOrDefault(x => x.Id == b.LocationId);
        return new()
        {
            Id = b.Id, State = (short)b.State, TagNr = b.TagNr, LoadData = b.LoadData, RowVersion = Converters.LongToRowVersion(b.UpdateVersion),
            Pax = new PaxSummaryDto { Name = b.PaxName, BaggageClass = b.BaggageClass, Destination = b.Destination, SeqNr = b.SeqNr },
            IsDeleted = b.IsDeleted, ScannerId = b.ScannerId, ScanTime = b.ScanTime, LoadSeqNr = b.LoadSeqNr, ScannedBy = b.ScannedBy,
            PendingDelete = b.PendingDelete, BaggageSource = (short?)b.BaggageSource, FromSafeCity = b.FromSafeCity, SecurityChecked = b.SecurityChecked,
            LocationId = b.LocationId, Inbound = b.Inbound, Onward = b.LastOnward, WeightKg = b.WeightKg, SubType = b.SubType,
            Exceptions = (b.ExceptionData ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries),
            Location = l == null ? null : new LocationSummaryDto
            {
                Id = l.Id, CompartmentNr = l.CompartmentNr, LocationType = l.LocationType, ULDNr = l.ULDNr, MaxCount = l.MaxCount, MaxWeight = l.MaxWeight,
                RowVersion = Converters.LongToRowVersion(l.UpdateVersion), IsDeleted = l.IsDeleted, BaggageType = l.BaggageType, Classes = l.Classes,
                Destination = l.Destination, Comment = l.Comment, State = l.State, BaggageSubType = l.BaggageSubType
            }
        };
    }

    static UpdateDto Upd(ActionEnum action, object data) => new() { Type = data.GetType().Name, Action = action, Data = data };

    static UpdateSetDto Set(string type, IEnumerable<UpdateDto> updates) => new() { Type = type, TimeStamp = DateTimeOffset.Now, Updates = updates.ToList() };

    #endregion
}
