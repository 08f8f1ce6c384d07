// Stand-in for Xamarin.Essentials.FileSystem: the app's private data folder, taken from the
// DORRERO_APPDATA environment variable when set, else LocalApplicationData/DorreRo.
using System;
using System.IO;

namespace Xamarin.Essentials
{
    public static class FileSystem
    {
        public static string AppDataDirectory
        {
            get
            {
                var dir = Environment.GetEnvironmentVariable("DORRERO_APPDATA");
                if (string.IsNullOrEmpty(dir))
                {
                    dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "DorreRo");
                }
                Directory.CreateDirectory(dir);
                return dir;
            }
        }
    }
}
