using System.Net.Http;
using Xunit;

namespace DorreRo.Tests
{
    public class LocationEditorTests
    {
        [Fact]
        public void NewLocationFromAScannedCodeReachesTheServerAndOnlyEditorsMayDefine()
        {
            using var app = new AppSession();
            app.Login();
            app.Send("item 1", "(FlightDetailView)");
            Assert.Contains("Bulk/5/M/CY/LHR", app.Send("tap Define load locations", "(DefineLoadLocationsView)"));
            Assert.Contains("ULD Nr: = \"\"", app.Send("tap New", "(EditLoadLocationView)"));
            var editor = app.Send("scan ULD/AKE99999KL/3/30//Transfer/SKI/Y/LHR/NEW");
            Assert.Contains("Compartment: = \"3\"", editor);
            Assert.Contains("Select Subtype: SKI", editor);
            app.Send("scan //////BIKE");
            Assert.Contains("ULD/AKE99999KL/3/T/Y/LHR NEW", app.Send("tap Save", "(DefineLoadLocationsView)"));
            var stored = app.Admin(HttpMethod.Get, "flight/1");
            Assert.Contains("\"uldNr\":\"AKE99999KL\"", stored);
            Assert.Contains("\"baggageSubType\":\"BIKE\"", stored);

            app.Send("tap Logout", "(LoginView)");
            app.Login("bob", "2222");
            Assert.Contains("[Define load locations (disabled)]", app.Send("item 1", "(FlightDetailView)"));
        }

        [Fact]
        public void EditedAndDeletedLocationsReachTheServerButALoadedOneStays()
        {
            using var app = new AppSession();
            app.Login();
            app.Send("item 1", "(FlightDetailView)");
            app.Send("tap Define load locations", "(DefineLoadLocationsView)");
            app.Send("menu 2 Edit", "(EditLoadLocationView)");
            app.Send("type 7 FRAGILE");
            Assert.Contains("Bulk/5/M/CY/LHR FRAGILE", app.Send("tap Save", "(DefineLoadLocationsView)"));
            Assert.Contains("\"comment\":\"FRAGILE\"", app.Admin(HttpMethod.Get, "flight/1"));

            Assert.Contains("Location 'ULD/AKE12345KL/1/M/Y/LHR' is being referenced", app.Send("menu 1 Delete", "!! ALERT"));
            app.Send("ok");
            Assert.Contains("delete location 'Bulk/5/M/CY/LHR FRAGILE'?", app.Send("menu 2 Delete", "!! ALERT"));
            Assert.DoesNotContain("Bulk/", app.Send("yes"));
            Assert.Contains("\"isDeleted\":true", app.Admin(HttpMethod.Get, "flight/1"));
        }
    }
}
