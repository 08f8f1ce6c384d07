/*
 * Once logged in, the home screen lists both flights from the test server, and opening the first
 * one shows three bags.
 */
using Xunit;

namespace DorreRo.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartShowsHomeWithTheServersFlightsOnceLoggedIn()
        {
            using var app = new AppSession();
            var home = app.Login();
            Assert.Contains("KL1001/", home);
            Assert.Contains("KL1002/", home);
            Assert.Contains("Total bags 3", app.Send("item 1", "(FlightDetailView)"));
        }
    }
}
