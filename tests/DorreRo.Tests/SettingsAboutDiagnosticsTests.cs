/*
 * Drives the whole app through an AppSession: text commands go in, and the returned screen text is
 * searched for field labels such as "[E2]" and view names in parentheses. Host and server are
 * stopped and restarted to check what survives a restart and what waits while the server is down.
 * The CRC32 helper builds the checksum that configuration barcodes must carry.
 */
using System.IO;
using Soltetia.BELVERIX.DorreRo.Helpers;
using Xunit;

namespace DorreRo.Tests
{
    public class SettingsAboutDiagnosticsTests
    {
        [Fact]
        public void SettingsKeptAcrossRestartUnderAppSettingsAndLockedFromLogin()
        {
            // The extra settings fragment holds an unknown key, TextColor and QMax 9; only QMax is
            // checked later.
            using var app = new AppSession(",\"Bogus\":1,\"TextColor\":\"Red\",\"QMax\":9");
            app.Login();
            Assert.Contains("[E2] QMax = \"9\"", app.Send("tap Settings", "(SettingsView)"));
            // Typing 7 into QMax still leaves "9" after the restart.
            app.Send("type 2 7");
            app.Send("type 5 50");
            app.Send("toggle 3");
            app.Send("type 6 my.action");
            // Once the camera toggle is on, the screen shows the settings lock as off and
            // disabled.
            Assert.Contains("[S6] Lock settings: off (disabled)", app.Send("toggle 4"));
            app.Send("back");
            app.StopHost();
            app.StartHost();
            // No new login happens here: after the restart the host is expected back at HomeView.
            app.Send("wait 2000", "(HomeView)");
            var kept = app.Send("tap Settings", "(SettingsView)");
            Assert.Contains("[E2] QMax = \"9\"", kept);
            // Although 50 was typed, "100" is expected after the restart.
            Assert.Contains("[E5] Scan notification time milliseconds = \"100\"", kept);
            Assert.Contains("[S3] Use Intent wedge: on", kept);
            Assert.Contains("[E6] Intent action = \"my.action\"", kept);
            Assert.Contains("[S4] Enable camera: on", kept);
            app.Send("back");
            app.Send("tap Logout", "(LoginView)");
            // Logging in with this user and password opens SettingsView directly; turning on the
            // lock there makes the Login screen show Settings as disabled.
            app.Send("type 1 #settings");
            app.Send("type 2 trsys");
            app.Send("tap Login", "(SettingsView)");
            app.Send("toggle 6");
            Assert.Contains("[Settings (disabled)]", app.Send("back", "(LoginView)"));
        }

        [Fact]
        public void AboutShowsDetailsChecksUpdatesAndReportsProblem()
        {
            using var app = new AppSession();
            app.Login();
            var about = app.Send("tap About", "(AboutView)");
            Assert.Contains("Version: 1.0.0.0 Server: 1.0.3.3", about);
            Assert.Contains("Server: 127.0.0.1:" + app.Port, about);
            // The user comes from Login, and the port is the session's own.
            Assert.Contains("Online:  True  User:  anna", about);
            Assert.Contains("Device Name:  ConsoleHost", about);
            Assert.Contains("Device Id:  BRSScanner-", about);
            var checkedUpdates = app.Send("tap Check for updates");
            Assert.Contains("(AboutView)", checkedUpdates);
            // Checking for updates must stay on AboutView with no alert.
            Assert.DoesNotContain("!! ALERT", checkedUpdates);
            app.Send("tap Report a problem", "(ReportProblemView)");
            Assert.Contains("!! ALERT Report problem: This function is not yet implemented", app.Send("tap Send"));
        }

        [Fact]
        public void DiagnosticsListsClearsAndShowsQueuedMessages()
        {
            using var app = new AppSession();
            app.Login();
            // Without EnableCamera, the load page shows no camera icon.
            Assert.DoesNotContain("camera.png", app.Send("scan AKE12345KL", "(LoadBagsView)"));
            // With the server stopped, the next two bag scans cannot be sent and stay pending as
            // 000000.json and 000001.json, numbered in scan order.
            app.StopServer();
            app.Send("scan 0074100001");
            app.Send("scan 0074100002");
            app.Send("tap About", "(AboutView)");
            var pending = app.Send("tap Show pending messages", "(DiagnosticView)");
            Assert.Contains("[1] 000000.json", pending);
            Assert.Contains("[2] 000001.json", pending);
            Assert.Contains("\"TagNr\": \"0074100001\"", app.Send("item 1", "(MessageDetailView)"));
            app.Send("back");
            // Clear top takes 000000.json off the pending list, renumbers 000001.json as [1], and
            // leaves exactly one rejected entry.
            Assert.DoesNotContain("000000.json", app.Send("tap Clear top"));
            var refreshed = app.Send("refresh");
            Assert.Contains("Pending messages", refreshed);
            Assert.Contains("[1] 000001.json", refreshed);
            app.Send("back");
            var rejected = app.Send("tap Show rejected messages", "(DiagnosticView)");
            Assert.Contains("Rejected messages\n  [1] ", rejected);
            Assert.DoesNotContain("[2] ", rejected);
            app.Send("back");
            app.Send("tap Show pending messages", "(DiagnosticView)");
            // Clear all empties the pending list, and the rejected list then holds two entries.
            Assert.DoesNotContain("[1]", app.Send("tap Clear all"));
            app.Send("back");
            Assert.Contains("[2] ", app.Send("tap Show rejected messages", "(DiagnosticView)"));
        }

        [Fact]
        public void CameraScanIsHandledByTheLoadPage()
        {
            // EnableCamera makes the camera button usable; a camera scan returns to the load page
            // with the good sound and the bag line.
            using var app = new AppSession(",\"EnableCamera\":true");
            app.Login();
            app.Send("scan AKE12345KL", "(LoadBagsView)");
            Assert.Contains("(camera scanning)", app.Send("tap camera", "(CameraScannerView)"));
            var loaded = app.Send("camera 0074100001", "(LoadBagsView)");
            Assert.Contains("[sound] 8-bit-game-2-186976.mp3 good", loaded);
            Assert.Contains("0074100001 - 001 - LHR - SMITH/JOHN | anna", loaded);
        }

        [Fact]
        public void ConfigurationBarcodeNeedsItsCrcAndRestartsOnTheNewServer()
        {
            // The host is not started yet, so appsettings.json can first point it at port 1;
            // "Connecting..." shows it is still trying that address.
            using var app = new AppSession(startHost: false);
            File.WriteAllText(Path.Combine(app.Folder, "appsettings.json"), "{\"HostAndPort\":\"127.0.0.1:1\",\"SecureConnection\":false}");
            app.StartHost();
            var payload = "host=127.0.0.1:" + app.Port + " sec=false qm=9 ec=true";
            var crc = new CRC32();
            crc.Add(payload);
            crc.Add("Dachthetniet");
            // XOR with 1 flips the lowest bit of the checksum, so the barcode is rejected with the
            // error sound.
            var wrong = app.Send("scan set:" + (crc.Value ^ 1).ToString("X8") + ":" + payload);
            Assert.Contains("mp3 error", wrong);
            Assert.Contains("Connecting...", wrong);
            var bare = new CRC32();
            bare.Add("host");
            bare.Add("Dachthetniet");
            // A valid checksum over a bare "host" field is still rejected, and so is a checksum
            // with no payload.
            Assert.Contains("mp3 error", app.Send("scan set:" + bare.Value.ToString("X8") + ":host"));
            Assert.Contains("mp3 error", app.Send("scan set:" + crc.Value.ToString("X8")));
            Assert.Contains("!! ALERT Change Config", app.Send("scan set:" + crc.Value.ToString("X8") + ":" + payload));
            // Confirming restarts on the new server, so the test has to log in again.
            app.Send("yes", "(LoginView)");
            app.Login();
            var settings = app.Send("tap Settings", "(SettingsView)");
            Assert.Contains("Server = \"127.0.0.1:" + app.Port + "\"", settings);
            Assert.Contains("[E2] QMax = \"9\"", settings);
            Assert.Contains("[S4] Enable camera: on", settings);
        }
    }
}
