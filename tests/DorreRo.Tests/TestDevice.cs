using System;
using System.IO;
using FreshMvvm;
using Soltetia.BELVERIX.DorreRo;
using Soltetia.BELVERIX.DorreRo.Services;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace DorreRo.Tests
{
    /// <summary>
    /// What the platform hands the app, for tests that run its classes in this process: a data
    /// folder of their own (app data and the documents folder where appsettings.json is read).
    /// </summary>
    public class TestDevice : IDeviceInfo, ISysLog
    {
        public static readonly string Folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "dorrero-tests-" + Guid.NewGuid().ToString("N"))).FullName;

        static TestDevice()
        {
            Environment.SetEnvironmentVariable("DORRERO_APPDATA", Path.Combine(Folder, "appdata"));
            var device = new TestDevice();
            FreshIOC.Container.Register<IDeviceInfo>(device);
            FreshIOC.Container.Register<ISysLog>(device);
        }

        public static void Init() { }

        public string GetDeviceName() => "test-device";
        public string GetDeviceId(string appName) => "test-id";
        public string GetDeviceOEMInfo() => "test";
        public string ExternalStorageDirectory => Folder;
        public string ExternalDocumentsDirectory => Folder;
        public void Write(SysLogSeverity severity, string message) { }
    }
}
