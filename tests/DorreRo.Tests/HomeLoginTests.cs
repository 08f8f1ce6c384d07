using System.IO;
using Xunit;

namespace DorreRo.Tests
{
    public class HomeLoginTests
    {
        public static readonly string Data = Path.Combine(Path.GetDirectoryName(AppSession.ExampleData), "..", "..", "tests", "DorreRo.Tests", "data", "jobs-a.json");

        [Fact]
        public void HomeConnectsThenListsTodaysFlightsBySearchAndDirection()
        {
            using var app = new AppSession(dataFile: Data, startHost: false);
            app.StopServer();
            app.StartHost();
            Assert.Contains("Connecting...", app.Send("show"));
            app.StartServer();
            var home = app.Login();
            Assert.Contains("--- Select flight (HomeView)", home);
            Assert.Contains("KL2001/", home);
            Assert.Contains("1/2", home);
            Assert.DoesNotContain("KL2003/", home);
            Assert.DoesNotContain("Connecting...", home);
            var found = app.Send("type 1 cDg");
            Assert.Contains("KL2002/", found);
            Assert.DoesNotContain("KL2001/", found);
            Assert.DoesNotContain("KL2002/", app.Send("type 1 zzz"));
            app.Send("type 1 ");
            var arrivals = app.Send("pick 1 1");
            Assert.Contains("KL2003/", arrivals);
            Assert.DoesNotContain("KL2001/", arrivals);
            var all = app.Send("pick 1 2");
            Assert.Contains("KL2003/", all);
            Assert.Contains("KL2002/", all);
        }

        [Fact]
        public void LoginTypedOrScannedLogoutAndSettingsWayIn()
        {
            using var app = new AppSession(",\"SettingsPassword\":\"maint\"", Data);
            app.WaitFor("(LoginView)");
            app.Send("type 1 anna");
            app.Send("type 2 bad");
            var refused = app.Send("tap Login");
            Assert.Contains("Authentication error while accessing server", refused);
            Assert.Contains("error", refused.Substring(refused.IndexOf("[sound]")));
            Assert.Contains("(LoginView)", refused);
            Assert.Contains("KL2001/", app.Send("scan anna 1111", "(HomeView)"));
            app.StopHost();
            app.StartHost();
            Assert.Contains("(HomeView)", app.Send("wait 2000", "KL2001/"));
            Assert.Contains("(LoginView)", app.Send("tap Logout", "(LoginView)"));
            app.Send("scan anna");
            Assert.Contains("(HomeView)", app.Send("scan 1111", "(HomeView)"));
            app.Send("tap Logout", "(LoginView)");
            app.Send("type 1 #settings");
            app.Send("type 2 trsys");
            Assert.Contains("(LoginView)", app.Send("tap Login", "Authentication error"));
            app.Send("type 2 maint");
            Assert.Contains("(SettingsView)", app.Send("tap Login", "(SettingsView)"));
        }

        [Fact]
        public void FlightDetailWaitsForATrackingPoint()
        {
            using var app = new AppSession(dataFile: Data);
            app.Login();
            var detail = app.Send("item 1", "(FlightDetailView)");
            Assert.Contains("--- KL2001/", detail);
            Assert.Contains("Total bags 2", detail);
            Assert.Contains("Bags to load 1", detail);
            Assert.Contains("Bags loaded 1", detail);
            Assert.Contains("Bags to unload 1", detail);
            Assert.Contains("[Load (disabled)]", detail);
            Assert.Contains("[Unload (disabled)]", detail);
            var chosen = app.Send("pick 1 0");
            Assert.Contains("[Load]", chosen);
            Assert.Contains("[Unload]", chosen);
            Assert.Contains("0074100003", app.Send("tap Bags list", "(BagsListView)"));
        }

        [Fact]
        public void UldScanOnHomeOpensLoadingOnlyForOneDeparture()
        {
            using var app = new AppSession(dataFile: Data);
            app.Login();
            Assert.Contains("--- Select flight (HomeView)", app.Send("scan AKE33333KL"));
            Assert.Contains("--- Select flight (HomeView)", app.Send("scan AKE99999KL"));
            var load = app.Send("scan AKE11111KL", "(LoadBagsView)");
            Assert.Contains("--- KL2001/", load);
            Assert.Contains("ULD/AKE11111KL", load);
            Assert.Contains("(SelectLoadLocationView)", app.Send("back"));
            Assert.Contains("(FlightDetailView)", app.Send("back"));
            app.Send("back", "(HomeView)");
            app.StopServer();
            Assert.Contains("Error selecting flight", app.Send("scan AKE11111KL", "!! ALERT"));
        }
    }
}
