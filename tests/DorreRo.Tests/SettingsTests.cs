/*
 * Checks that appsettings.json in the documents folder overrides stored values, that unknown keys
 * and TextColor do not stop loading, that SendTimeoutSeconds falls back to 20, and that both file
 * values and changed settings are written to preferences.json under names ending in "Key".
 */
using System.IO;
using Newtonsoft.Json.Linq;
using Soltetia.BELVERIX.DorreRo.Helpers;
using Xunit;

namespace DorreRo.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void AppSettingsJsonOverridesStoredValuesAndChangesAreKept()
        {
            TestDevice.Init();
            File.WriteAllText(Path.Combine(TestDevice.Folder, "appsettings.json"),
                "{\"HostAndPort\":\"127.0.0.1:5999\",\"QMax\":7,\"NoSuchSetting\":1,\"TextColor\":\"Red\",\"SecureConnection\":false}");

            // The file is written before Settings.Current is first read in this test.
            var settings = Settings.Current;
            Assert.Equal("127.0.0.1:5999", settings.HostAndPort);
            Assert.Equal(7, settings.QMax);
            Assert.False(settings.SecureConnection);
            Assert.Equal(20, settings.SendTimeoutSeconds);

            settings.EnableCamera = true;
            var stored = JObject.Parse(File.ReadAllText(Path.Combine(TestDevice.Folder, "appdata", "preferences.json")));
            Assert.Equal("127.0.0.1:5999", (string)stored["HostAndPortKey"]);
            Assert.True((bool)stored["EnableCameraKey"]);
        }
    }
}
