// Stand-in for the Microsoft.AppCenter packages (not served here): there is no App Center service
// to report to, so starting it, analytics and crash reporting do nothing.
using System;

namespace Microsoft.AppCenter
{
    public static class AppCenter
    {
        public static void Start(string appSecret, params Type[] services)
        {
        }
    }
}

namespace Microsoft.AppCenter.Analytics
{
    public static class Analytics
    {
    }
}

namespace Microsoft.AppCenter.Crashes
{
    public static class Crashes
    {
    }
}

namespace Microsoft.AppCenter.Distribute
{
    public static class Distribute
    {
        /// <summary>
        /// No release is published for this build, so the check finds no update and shows nothing.
        /// </summary>
        public static void CheckForUpdate()
        {
        }
    }
}
