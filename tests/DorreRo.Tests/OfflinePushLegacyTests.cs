using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace DorreRo.Tests
{
    public class OfflinePushLegacyTests
    {
        static readonly string Data = Path.GetFullPath(Path.Combine(AppSession.ExampleData, "../../../tests/DorreRo.Tests/data/jobs-c.json"));

        /// <summary>Shows the page again until it holds the text (a push, a poll or a queue run).</summary>
        static string Until(AppSession app, string text)
        {
            for (int i = 0; i < 40; i++)
            {
                var page = app.Send("show");
                if (page.Contains(text))
                {
                    return page;
                }
                Thread.Sleep(1000);
            }
            throw new TimeoutException("no \"" + text + "\"");
        }

        static string Server(AppSession app, string text)
        {
            for (int i = 0; i < 40; i++)
            {
                var dump = app.Admin(HttpMethod.Get, "flight/1");
                if (dump.Contains(text))
                {
                    return dump;
                }
                Thread.Sleep(1000);
            }
            throw new TimeoutException("no \"" + text + "\" on the server");
        }

        [Fact]
        public void OfflineScansAreQueuedUpToQMaxSurviveARestartAndAreSentInOrderOnceBack()
        {
            using var app = new AppSession(dataFile: Data);
            app.Login();
            app.Send("item 1", "(FlightDetailView)");
            app.Send("pick 1 0");
            // A location the restarted server will not know: the scan into it is refused for good.
            app.Send("tap Define load locations", "(DefineLoadLocationsView)");
            app.Send("tap New", "(EditLoadLocationView)");
            app.Send("scan Trolley/GONE");
            app.Send("tap Save", "(DefineLoadLocationsView)");
            app.Send("back", "(FlightDetailView)");
            app.Send("tap Load", "(SelectLoadLocationView)");
            app.Send("item 2", "(LoadBagsView)");

            app.StopServer();
            app.Send("scan 0074100001");
            app.Send("back", "(SelectLoadLocationView)");
            app.Send("item 1", "(LoadBagsView)");
            foreach (var tag in new[] { "0074100003", "0074100002", "0074100004" })
            {
                Assert.Contains("good", app.Send("scan " + tag));
            }
            Assert.Contains("good", app.Send("scan 0074100005"));
            Assert.Contains("(too many queued)", app.Send("scan 0074100006"));
            app.Send("tap About", "(AboutView)");
            Assert.Contains("[5] ", app.Send("tap Show pending messages", "(DiagnosticView)"));

            app.StopHost();
            app.StartHost();
            app.StartServer();
            Until(app, "(LoginView)");
            app.Login();
            var dump = Server(app, "\"state\":3,\"tagNr\":\"0074100005\"");
            Assert.Equal("1 2 3 4 null", string.Join(" ", new[] { "3", "2", "4", "5", "1" }.Select(t =>
                Regex.Match(dump, "\"loadSeqNr\":(\\w+)[^{}]*\"tagNr\":\"007410000" + t).Groups[1].Value)));
            app.Send("tap About", "(AboutView)");
            Assert.Contains("[1] ", app.Send("tap Show rejected messages", "(DiagnosticView)"));
        }

        [Fact]
        public void PushesShowBagsAndFlightsAndAClosedOrDeletedActiveFlightLeadsHome()
        {
            using var app = new AppSession();
            app.Login();
            app.Admin(HttpMethod.Post, "flight/1/bag/0074100001/state/Loaded");
            app.Admin(HttpMethod.Post, "flight/3/state/Open");
            Assert.Contains("AMS/LHR 2/3", Until(app, "KL1003/"));

            Assert.Contains("Bags loaded 0", app.Send("item 2", "(FlightDetailView)"));
            app.Admin(HttpMethod.Post, "flight/2/bag/0074200001/state/Loaded");
            Until(app, "Bags loaded 1");
            app.Admin(HttpMethod.Delete, "flight/2");
            Assert.Matches("flight 'KL1002 \\d\\d[A-Z]{3}' was deleted", app.WaitFor("!! ALERT"));
            Assert.DoesNotContain("KL1002/", app.Send("ok"));

            app.Send("item 1", "(FlightDetailView)");
            app.Admin(HttpMethod.Post, "flight/1/state/Closed");
            Assert.Matches("flight 'KL1001 \\d\\d[A-Z]{3}' has been closed", app.WaitFor("!! ALERT"));
            Assert.Contains("(HomeView)", app.Send("ok"));
        }

        [Fact]
        public void LegacyServerIsPolledAndTakesScansAndLocationsUntilTheTokenExpires()
        {
            var data = Path.Combine(Path.GetTempPath(), "legacy-" + Guid.NewGuid().ToString("N") + ".json");
            File.Copy(AppSession.ExampleData, data);
            using var app = new AppSession(",\"LegacyServer\":true", data);
            Assert.Contains("KL1001/", app.Login());
            app.Send("item 1", "(FlightDetailView)");
            app.Send("pick 1 0");
            app.Admin(HttpMethod.Post, "flight/1/bag/0074100001/state/Loaded");
            Until(app, "Bags loaded 2");

            app.Send("tap Load", "(SelectLoadLocationView)");
            app.Send("item 2", "(LoadBagsView)");
            app.Send("scan 0074100002");
            Server(app, "\"locationId\":12,\"paxId\":0,\"paxName\":\"SMITH/JANE\"");

            app.Send("tap Define load locations", "(DefineLoadLocationsView)");
            app.Send("tap New", "(EditLoadLocationView)");
            app.Send("scan Trolley/TRL1/4");
            Assert.Contains("Trolley/TRL1/4", app.Send("tap Save", "(DefineLoadLocationsView)"));
            Server(app, "TRL1");
            app.Send("menu 3 Delete", "!! ALERT");
            Assert.DoesNotContain("TRL1", app.Send("yes"));
            Server(app, "\"isDeleted\":true");

            app.Admin(HttpMethod.Post, "tokens/expire");
            Until(app, "(LoginView)");

            // A server too old to send its version is not asked for a container's flights.
            app.StopServer();
            File.WriteAllText(data, File.ReadAllText(data).Replace("\"_Version\": \"1.0.3.3\",", ""));
            app.StartServer();
            File.Delete(data);
            app.Login();
            Assert.DoesNotContain("!! ALERT", app.Send("scan AKE22222KL") + app.Send("wait 1000"));
        }
    }
}
