/*
 * Holds the app's user-editable settings in a singleton created on first use. Each property reads
 * and writes the persistent key-value store of the Plugin.Settings library, and falls back to its
 * default when nothing is stored under its key. Setters save at once and then raise
 * PropertyChanged through Caliburn's PropertyChangedBase, so bound views refresh. No value is
 * cached in a field, so every get reads storage again and sees the latest saved value. The colors
 * and image names at the end are fixed and never stored.
 */
using System.Collections.Generic;
using Xamarin.Forms;
using System.Resources;
using Caliburn.Micro;

namespace Soltetia.BELVERIX.DorreRo.Helpers
{
	public class Settings : PropertyChangedBase
    {
        /// <summary>
        /// Used only while nothing is stored under HostUriKey, so once a host has been saved on a
        /// device, changing this default does not affect that device.
        /// </summary>
        private static readonly string HostUriDefault = "https://scanner.example:8734/BELVERIX/Soltetia.BELVERIX.MessageHandler/ScannerService/";

        private static Settings settings;

        private const string HostUriKey = "HostUriKey";

        /// <summary>
        /// Resolved on each access instead of being held in a field.
        /// </summary>
        private static Plugin.Settings.Abstractions.ISettings AppSettings => Plugin.Settings.CrossSettings.Current;

        /// <summary>
        /// Created on first access and reused after that. An instance has no fields of its own, so
        /// all instances would share the same stored values.
        /// </summary>
        public static Settings Current => settings ?? (settings = new Settings());

        public string HostUri { 
            get => AppSettings.GetValueOrDefault(HostUriKey, HostUriDefault);
            set 
                {
                    // The value is saved as given before the notification is raised, so a listener
                    // that reads HostUri in its handler sees the new value.
                    AppSettings.AddOrUpdateValue(HostUriKey, value);
                    NotifyOfPropertyChange(nameof(HostUri));
                }
        }

        /// <summary>
        /// The key text is the identity of the value in storage, so renaming a key leaves any value
        /// saved under the old name unread and brings back the default.
        /// </summary>
        private static string QMaxKey = "QMaxKey";
        private static int QMaxDefault = 5;
        public int QMax
        {
            get => AppSettings.GetValueOrDefault(QMaxKey, QMaxDefault);
            set
            {
                AppSettings.AddOrUpdateValue(QMaxKey, value);
                NotifyOfPropertyChange(nameof(QMax));
            }
        }

        private static string TimeServerKey = "TimeServerKey";
        private static string TimeServerDefault = "timeserver.scanner.example";
        public string TimeServer
        {
            get => AppSettings.GetValueOrDefault(TimeServerKey, TimeServerDefault);
            set
            {
                AppSettings.AddOrUpdateValue(TimeServerKey, value);
                NotifyOfPropertyChange(nameof(TimeServer));
            }
        }

        private static string SendTimeoutSecondsKey = "SendTimeoutSecondsKey";
        private static int SendTimeoutSecondsDefault = 20;
        public int SendTimeoutSeconds
        {
            get => AppSettings.GetValueOrDefault(SendTimeoutSecondsKey, SendTimeoutSecondsDefault);
            set
            {
                AppSettings.AddOrUpdateValue(SendTimeoutSecondsKey, value);
                NotifyOfPropertyChange(nameof(SendTimeoutSeconds));
            }
        }

        private static string OpenTimeoutSecondsKey = "OpenTimeoutSecondsKey";
        private static int OpenTimeoutSecondsDefault = 20;
        public int OpenTimeoutSeconds
        {
            get => AppSettings.GetValueOrDefault(OpenTimeoutSecondsKey, OpenTimeoutSecondsDefault);
            set
            {
                AppSettings.AddOrUpdateValue(OpenTimeoutSecondsKey, value);
                NotifyOfPropertyChange(nameof(OpenTimeoutSeconds));
            }
        }

        private static string EnableCameraKey = "EnableCameraKey";
        private static bool EnableCameraDefault = false;
        public bool EnableCamera
        {
            get => AppSettings.GetValueOrDefault(EnableCameraKey, EnableCameraDefault);
            set
            {
                AppSettings.AddOrUpdateValue(EnableCameraKey, value);
                NotifyOfPropertyChange(nameof(EnableCamera));
            }
        }

        private static string CheckForUpdatesKey = "CheckForUpdatesKey";
        private static bool CheckForUpdatesDefault = false;
        public bool CheckForUpdates
        {
            get => AppSettings.GetValueOrDefault(CheckForUpdatesKey, CheckForUpdatesDefault);
            set
            {
                AppSettings.AddOrUpdateValue(CheckForUpdatesKey, value);
                NotifyOfPropertyChange(nameof(CheckForUpdates));
            }
        }


        private static string LockSettingsKey = "LockSettingsKey";
        private static bool LockSettingsDefault = false;
        public bool LockSettings
        {
            get => AppSettings.GetValueOrDefault(LockSettingsKey, LockSettingsDefault);
            set
            {
                AppSettings.AddOrUpdateValue(LockSettingsKey, value);
                NotifyOfPropertyChange(nameof(LockSettings));
            }
        }

        /// <summary>
        /// The stored key is this exact text, without the "Key" suffix the other keys have, and
        /// changing it would lose saved values.
        /// </summary>
        private static string ResultHighLightTimeMsKey = "ResultHighLightTimeMs";
        private static int ResultHighLightTimeMsDefault = 4000;
        public int ResultHighLightTimeMs
        {
            get => AppSettings.GetValueOrDefault(ResultHighLightTimeMsKey, ResultHighLightTimeMsDefault);
            set
            {
                AppSettings.AddOrUpdateValue(ResultHighLightTimeMsKey, value);
                NotifyOfPropertyChange(nameof(ResultHighLightTimeMs));
            }
        }

        /// <summary>
        /// The theme colors below are fixed expressions that raise no change notification, so
        /// binding to them never updates.
        /// </summary>
        public Xamarin.Forms.Color TextColor => Xamarin.Forms.Color.Black;
        public Xamarin.Forms.Color BackgroundColor => Xamarin.Forms.Color.White;
        public Xamarin.Forms.Color ErrorResultColor => Xamarin.Forms.Color.White;
        public Xamarin.Forms.Color ErrorResultBackgroundColor => Xamarin.Forms.Color.Red;
        /// <summary>
        /// Good and already-loaded results reuse TextColor, so changing TextColor changes both of
        /// them.
        /// </summary>
        public Xamarin.Forms.Color GoodResultColor => TextColor;
        public Xamarin.Forms.Color GoodResultBackgroundColor => Xamarin.Forms.Color.Green;
        public Xamarin.Forms.Color BagAlreadyLoadedResultColor => TextColor;
        public Xamarin.Forms.Color BagAlreadyLoadedResultBackgroundColor => Xamarin.Forms.Color.Orange;
        public string GoodResultImage => "yesv3.png";
        public string ErrorResultImage => "stopv2.png";
    }
}
