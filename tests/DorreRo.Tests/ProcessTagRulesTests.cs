using System.IO;
using System.Net.Http;
using Xunit;
using static DorreRo.Tests.LoadUnloadTests;

namespace DorreRo.Tests
{
    /// <summary>
    /// The rules of the scanner service's ProcessTag and BagAllowedForLocation, driven as scans on
    /// the load page. The texts are the program's ScanResultText of each result.
    /// </summary>
    public class ProcessTagRulesTests
    {
        [Fact]
        public void SecureFlightRefusesBagsByStateAndLocationAndConfirmsMoves()
        {
            using var app = new AppSession(dataFile: Data);
            app.Login();
            app.Send("item 1", "(FlightDetailView)");
            app.Send("tap Load", "(SelectLoadLocationView)");
            app.Send("scan AKE00011KL", "(LoadBagsView)");
            Assert.Contains("Access loss danger", app.Send("scan 12345678901"));            // invalid tag
            Assert.Contains("Access loss danger", app.Send("scan 7410000X"));
            Assert.Contains("Forgot to unload", app.Send("scan 74199999"));                 // tag not found
            Assert.Contains("Reconnect to USB cable.. Charging", app.Send("scan 74100004")); // not allowed to load
            Assert.Contains("No data in wing tank", app.Send("scan 74100005"));             // to be offloaded
            Assert.Contains("Backup transferred to PC.", app.Send("scan 74100006"));        // class
            Assert.Contains("Unable to load settings.", app.Send("scan 74100007"));         // destination
            var already = app.Send("scan 74100003");
            Assert.Contains("No good loading location found", already);
            Assert.Contains("[sound] buzzer-4-183895.mp3 error", already);

            app.Send("back", "(SelectLoadLocationView)");
            app.Send("item 2", "(LoadBagsView)");
            Assert.Contains("Unable to connect to BIMS.", app.Send("scan 74100001"));       // subtype
            Assert.Contains("Green", app.Send("scan 74100002"));
            app.Send("back", "(SelectLoadLocationView)");
            app.Send("item 3", "(LoadBagsView)");
            Assert.Contains("BIAS2_DRIVE error", app.Send("scan 74100002"));                // transfer only

            app.Send("back", "(SelectLoadLocationView)");
            app.Send("item 1", "(LoadBagsView)");
            Assert.Contains("Confirm: Backup file saved.", app.Send("scan 74100002", "!! ALERT"));
            Assert.Contains("No good loading location found", app.Send("no"));
            app.Send("scan 74100002", "!! ALERT");
            var moved = app.Send("yes");
            Assert.Contains("Protection Status", moved);
            Assert.Contains("Loaded on location 3 / 3", moved);
            WaitServerBag(app, 1, "0074100002", 3, 11);
            Assert.Contains("Tag not found", app.Send("scan 74100001"));                    // max count
        }

        [Fact]
        public void ExtraSecureConfirmsTheSecurityCheckAndLoadAllTakesUnknownTags()
        {
            using var app = new AppSession(dataFile: Data);
            app.Login();
            app.Send("item 2", "(FlightDetailView)");
            app.Send("tap Load", "(SelectLoadLocationView)");
            app.Send("tap Free loading", "(LoadBagsView)");
            Assert.Contains("Confirm: Authentication error", app.Send("scan 74200001", "!! ALERT"));
            Assert.Contains("Reconnect to USB cable.. Charging", app.Send("no"));
            app.Send("scan 74200001", "!! ALERT");
            Assert.Contains("Green", app.Send("yes"));
            WaitServerBag(app, 2, "0074200001", 3, null);
            Assert.True(ServerBag(app, 2, "0074200001").GetProperty("securityChecked").GetBoolean());

            app.Send("back", "(SelectLoadLocationView)");
            app.Send("back", "(FlightDetailView)");
            app.Send("back", "(HomeView)");
            app.Send("item 3", "(FlightDetailView)");
            app.Send("tap Load", "(SelectLoadLocationView)");
            app.Send("tap Free loading", "(LoadBagsView)");
            var load = app.Send("scan 5551234");
            Assert.Contains("Green", load);
            Assert.Contains("Total bags loaded 1 / 1", load);
            WaitServerBag(app, 4, "0005551234", 3, null);
        }

        [Fact]
        public void BagsScannedFirstAskForOneOfTheLocationsThatFit()
        {
            var data = Path.Combine(Path.GetTempPath(), "jobs-b-scanfirst-" + System.Guid.NewGuid().ToString("N") + ".json");
            File.WriteAllText(data, File.ReadAllText(Data).Replace("\"ScanBagBeforeSelectLocation\": \"false\"", "\"ScanBagBeforeSelectLocation\": \"true\""));
            try
            {
                using var app = new AppSession(dataFile: data);
                app.Login();
                app.Send("item 1", "(FlightDetailView)");
                app.Send("tap Load", "(LoadBagsView)");
                var sheet = app.Send("scan 74100001", "!! ACTIONSHEET");
                Assert.Contains(": 1) ULD/AKE00011KL/1/M/Y/LHR | cancel: Cancel", sheet);
                var load = app.Send("1");
                Assert.Contains("Green", load);
                Assert.Contains("Loaded on location 3 / 3", load);
                WaitServerBag(app, 1, "0074100001", 3, 11);
                Assert.Contains(": 1) ULD/AKE00012KL/2/M// | cancel: Cancel", app.Send("scan 74100002", "!! ACTIONSHEET"));
                Assert.Contains("Scan(s) completed.", app.Send("Cancel"));
            }
            finally
            {
                File.Delete(data);
            }
        }

        [Theory]
        [InlineData("")]
        [InlineData(",\"LegacyServer\":true")]
        public void BothConnectorsCarryLoginFlightAndScanAndTheClosedFlight(string mode)
        {
            using var app = new AppSession(mode, Data);
            Assert.Contains("KL2001/", app.Login());
            app.Send("item 1", "(FlightDetailView)");
            app.Send("tap Load", "(SelectLoadLocationView)");
            app.Send("item 1", "(LoadBagsView)");
            Assert.Contains("Green", app.Send("scan 74100001"));
            WaitServerBag(app, 1, "0074100001", 3, 11);

            // Back from the server: a bag loaded by another device shows on this one.
            app.Admin(HttpMethod.Post, "flight/1/bag/0074100003/state/LoadAllowed");
            string page = "";
            for (int i = 0; i < 30 && page.Contains("Loaded on location 2 / 3") == false; i++)
            {
                page = app.Send("wait 500");
            }
            Assert.DoesNotContain("JONES/MARY", page);

            app.Admin(HttpMethod.Post, "flight/1/state/Closed");
            if (mode == "")
            {
                app.WaitFor("!! ALERT Error: The previously loading flight");
                Assert.Contains("(HomeView)", app.Send("OK", "(HomeView)"));
                return;
            }
            // The legacy server is polled: the closed flight refuses scans once the list comes.
            for (int i = 0; i < 40 && page.Contains("Large bee in wing tank") == false; i++)
            {
                page = app.Send("scan 74100002");
                System.Threading.Thread.Sleep(1000);
            }
            Assert.Contains("Large bee in wing tank", page);
        }
    }
}
