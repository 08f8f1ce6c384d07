using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using System.Threading;
using Xunit;

namespace DorreRo.Tests
{
    /// <summary>
    /// The jobs of selecting a load location, loading and unloading bags by scan, and the bags
    /// list, against the server replacement loaded with data/jobs-b.json.
    /// </summary>
    public class LoadUnloadTests
    {
        public static readonly string Data = Path.GetFullPath(Path.Combine(AppSession.ExampleData, "../../../tests/DorreRo.Tests/data/jobs-b.json"));

        /// <summary>The bag as the server holds it (GET /admin/flight/{id}).</summary>
        internal static JsonElement ServerBag(AppSession app, int flight, string tag) =>
            JsonDocument.Parse(app.Admin(HttpMethod.Get, "flight/" + flight)).RootElement.GetProperty("bags").EnumerateArray()
                .First(b => b.GetProperty("tagNr").GetString() == tag);

        /// <summary>Waits until the server's bag is in the state (and location) given.</summary>
        internal static void WaitServerBag(AppSession app, int flight, string tag, int state, int? location)
        {
            for (int i = 0; i < 100; i++)
            {
                var bag = ServerBag(app, flight, tag);
                var loc = bag.GetProperty("locationId");
                if (bag.GetProperty("state").GetInt32() == state && (loc.ValueKind == JsonValueKind.Null ? null : loc.GetInt32()) == location)
                {
                    return;
                }
                Thread.Sleep(200);
            }
            Assert.Fail("server bag " + tag + ": " + ServerBag(app, flight, tag));
        }

        [Fact]
        public void LocationsAreSelectedByTapOrUldScanAndALoadedBagReachesTheServer()
        {
            using var app = new AppSession(",\"ResultHighLightTimeMs\":1000", Data);
            app.Login();
            app.Send("item 1", "(FlightDetailView)");
            var select = app.Send("tap Load", "(SelectLoadLocationView)");
            Assert.Contains("[1] ULD/AKE00011KL/1/M/Y/LHR", select);
            Assert.Contains("[3] Bulk/5/T//", select);
            Assert.DoesNotContain("Free loading", select);
            Assert.Contains("(EditLoadLocationView)", app.Send("menu 1 Edit", "(EditLoadLocationView)"));
            app.Send("back", "(SelectLoadLocationView)");
            Assert.Contains("(EditLoadLocationView)", app.Send("tap Create location", "(EditLoadLocationView)"));
            app.Send("back", "(SelectLoadLocationView)");
            Assert.Contains("Bulk/5/T//", app.Send("item 3", "(LoadBagsView)"));
            app.Send("back", "(SelectLoadLocationView)");

            var load = app.Send("scan AKE00011KL", "(LoadBagsView)");
            Assert.Contains("Loaded on location 2 / 3", load);
            load = app.Send("scan 74100001");
            Assert.Contains("[sound] 8-bit-game-2-186976.mp3 good", load);
            Assert.Contains("Green", load);
            Assert.Contains("Loaded on location 3 / 3", load);
            Assert.Contains("Total bags loaded 3 / 6", load);
            Assert.Contains("0074100001 - 001 - LHR - SMITH/JOHN | anna", load);
            WaitServerBag(app, 1, "0074100001", 3, 11);
            Assert.Equal("anna", ServerBag(app, 1, "0074100001").GetProperty("scannedBy").GetString());

            var cleared = app.Send("wait 1500");
            Assert.DoesNotContain("Green", cleared);
            Assert.DoesNotContain("(image", cleared);

            // A flight without locations loads freely.
            app.Send("back", "(SelectLoadLocationView)");
            app.Send("back", "(FlightDetailView)");
            app.Send("back", "(HomeView)");
            app.Send("item 3", "(FlightDetailView)");
            Assert.Contains("[Free loading]", app.Send("tap Load", "(SelectLoadLocationView)"));
            Assert.Contains("Loaded on location 0", app.Send("tap Free loading", "(LoadBagsView)"));
        }

        [Fact]
        public void DepartureUnloadsRequestedBagsAndArrivalUnloadsThroughLocations()
        {
            using var app = new AppSession(dataFile: Data);
            app.Login();
            app.Send("item 1", "(FlightDetailView)");
            app.Send("tap Load", "(SelectLoadLocationView)");
            app.Send("item 3", "(LoadBagsView)");
            app.Send("back", "(SelectLoadLocationView)");
            app.Send("back", "(FlightDetailView)");
            var unload = app.Send("tap Unload", "(UnloadBagsView)");
            Assert.Contains("Remaining bags left to unload: 1", unload);
            Assert.Contains("[1] 0074100005 - 005 - LHR - WHITE/ANN | RequestUnload", unload);
            // The location of the earlier load (a transfer bulk) does not refuse the unload.
            unload = app.Send("scan 74100005");
            Assert.Contains("Yellow", unload);
            Assert.Contains("Remaining bags left to unload: 0", unload);
            Assert.DoesNotContain("WHITE/ANN", unload);
            WaitServerBag(app, 1, "0074100005", 5, null);

            app.Admin(HttpMethod.Post, "flight/1/bag/0074100001/state/RequestUnload");
            app.WaitFor("[sound] challenge.wav");
            Assert.Contains("Remaining bags left to unload: 1", app.Send("show"));

            app.Send("back", "(FlightDetailView)");
            app.Send("back", "(HomeView)");
            app.Send("pick 1 1");
            app.Send("item 1", "(FlightDetailView)");
            Assert.Contains("Select unload location", app.Send("tap Unload", "(SelectLoadLocationView)"));
            unload = app.Send("item 1", "(UnloadBagsView)");
            Assert.Contains("Trolley/BELT1//X//", unload);
            Assert.Contains("Tag protection Bit is Set", app.Send("scan 74300002"));
            Assert.Contains("Yellow", app.Send("scan 74300001"));
            Assert.Contains("Tag has multiple errors", app.Send("scan 74300001"));
            WaitServerBag(app, 3, "0074300001", 5, 31);

            app.Send("back", "(SelectLoadLocationView)");
            app.Send("item 2", "(UnloadBagsView)");
            Assert.Contains("Confirm: Unable to communicate with reader.", app.Send("scan 74300001", "!! ALERT"));
            Assert.Contains("Tag has multiple errors", app.Send("no"));
            app.Send("scan 74300001", "!! ALERT");
            Assert.Contains("Yellow", app.Send("yes"));
            WaitServerBag(app, 3, "0074300001", 5, 32);
        }

        [Fact]
        public void BagsListFindsBagsByTagSequenceOrNameAndShowsTheirDetail()
        {
            using var app = new AppSession(dataFile: Data);
            app.Login();
            app.Send("item 1", "(FlightDetailView)");
            var list = app.Send("tap Bags list", "(BagsListView)");
            Assert.Contains("[8] 0074100008", list);
            list = app.Send("type 1 s3");
            Assert.Contains("[1] 0074100003 - 003 - LHR - JONES/MARY", list);
            Assert.DoesNotContain("[2]", list);
            list = app.Send("type 1 smith");
            Assert.Contains("[2] 0074100002", list);
            Assert.DoesNotContain("[3]", list);
            list = app.Send("type 1 4100003");
            Assert.Contains("[1] 0074100003", list);
            Assert.DoesNotContain("[2]", list);
            var detail = app.Send("item 1", "(BagDetailView)");
            foreach (var line in new[] { "Tagnr: 0074100003", "State: Loaded", "Location: ULD/AKE00011KL/1/M/Y/LHR", "Scanned by: bob",
                "Scan time: ", "09:10:00", "Baggage class: Y", "Pax name: JONES/MARY", "Pax seqnr: 3" })
            {
                Assert.Contains(line, detail);
            }
            app.Send("back", "(BagsListView)");
            app.Send("type 1 s1");
            detail = app.Send("item 1", "(BagDetailView)");
            Assert.Contains("WeightKg: 23", detail);
            Assert.Contains("SubType: SKI", detail);
        }
    }
}
