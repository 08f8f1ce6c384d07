/*
 * Holds the app's settings as a lazily created singleton whose properties read and write
 * Xamarin.Essentials Preferences, raising PropertyChanged on each write so bound pages update. On
 * first access, Current seeds the stored preferences from an appsettings.json file in the device's
 * external documents folder. It matches JSON property names to writable properties by reflection,
 * and each match goes through its setter and so is persisted. If reading the file fails, Current
 * falls back to an instance backed only by what is already stored. The color and image properties
 * are fixed values, not stored ones.
 */
using Newtonsoft.Json.Linq;
using System;
using System.IO;
using System.ComponentModel;
using Soltetia.BELVERIX.DorreRo.Services;
using System.Runtime.CompilerServices;
using Xamarin.Essentials;
using Xamarin.Forms;
using FreshMvvm;

namespace Soltetia.BELVERIX.DorreRo.Helpers
{
    public class Settings : INotifyPropertyChanged
    {
        /// <summary>
        /// Cached instance built by Current; null until the first access.
        /// </summary>
        private static Settings settings;

        public static Settings Current
        {
            get
            {
                // The file is read at most once per process, because the cached instance is never
                // reset; later edits to appsettings.json take effect only after a restart.
                if (settings == null)
                {
                    Settings tmp = new Settings();

                    try
                    {
                        // The folder comes from the IDeviceInfo registered in the FreshMvvm
                        // container, so that registration must be in place before Current is first
                        // read; if resolving or opening fails, the catch below takes over.
                        using (var tr = File.OpenText(Path.Combine(FreshIOC.Container.Resolve<IDeviceInfo>().ExternalDocumentsDirectory, "appsettings.json")))
                        {
                            JObject ob = (JObject)JToken.ReadFrom(new Newtonsoft.Json.JsonTextReader(tr));
                            // Reflection covers every public property of this class, so any
                            // writable one, including AccessToken and CurrentUser, can be preset
                            // from the file.
                            var type = tmp.GetType();
                            foreach (JProperty child in ob.Properties())
                            {
                                // Names must match exactly and case-sensitively; for example, a
                                // JSON key "QMax" with value 8 calls the QMax setter and stores 8.
                                // Unknown keys and read-only properties such as TextColor are
                                // skipped.
                                var child_property = type.GetProperty(child.Name);
                                if (child_property != null && child_property.CanWrite)
                                {
                                    // ToObject converts the JSON value to the property's type. A
                                    // value that cannot be converted throws and sends the load to
                                    // the catch, after earlier properties have already been stored
                                    // by their setters.
                                    child_property.SetValue(tmp, child.Value.ToObject(child_property.PropertyType));
                                }
                            }
                        }
                        settings = tmp;
                    }
                    catch (Exception ex)
                    {
                        // A missing file also ends up here; settings then come only from stored
                        // preferences and the defaults below.
                        Console.Write(ex);
                        settings = new Settings();
                    }
                }
                return settings;
            }
        }

        /// <summary>
        /// Private so that Current is the only way to obtain an instance.
        /// </summary>
        private Settings()
        {
        }

        #region Setting Constants

        /// <summary>
        /// Key of an older stored host URI; it has no property of its own, and only HostAndPort
        /// reads it, as a fallback.
        /// </summary>
        private const string HostUriKey = "HostUriKey";
        /// <summary>
        /// Each setting below pairs a Preferences key with the default returned while nothing is
        /// stored under that key; changing a key string loses the value already stored under the
        /// old one.
        /// </summary>
        private const string DeviceNameKey = "DeviceNameKey";
        private const string DeviceNameDefault = "";

        private const string HostAndPortKey = "HostAndPortKey";
        private const string HostAndPortDefault = "scanadmin.example/api";

        private static readonly string QMaxKey = "QMaxKey";
        private static readonly int QMaxDefault = 5;

        private static readonly string TimeServerKey = "TimeServerKey";
        private static readonly string TimeServerDefault = "timeserver.example";

        private const string LegacyServerKey = "LegacyServerKey";
        private const bool LegacyServerDefault = false;

        private const string SecureConnectionKey = "SecureConnectionKey";
        private const bool SecureConnectionDefault = true;

        private static readonly string SendTimeoutSecondsKey = "SendTimeoutSecondsKey";
        private static readonly int SendTimeoutSecondsDefault = 20;

        private static readonly string OpenTimeoutSecondsKey = "OpenTimeoutSecondsKey";
        private static readonly int OpenTimeoutSecondsDefault = 20;

        private static readonly string EnableCameraKey = "EnableCameraKey";
        private static readonly bool EnableCameraDefault = false;

        private static readonly string CheckForUpdatesKey = "CheckForUpdatesKey";
        private static readonly bool CheckForUpdatesDefault = false;

        private static readonly string LockSettingsKey = "LockSettingsKey";
        private static readonly bool LockSettingsDefault = false;

        private static readonly string SettingsPasswordKey = "SettingsPasswordKey";
        private static readonly string SettingsPasswordDefault = "trsys";

        /// <summary>
        /// This key string lacks the Key suffix the others use; stored values live under the string
        /// itself, so it has to stay as written.
        /// </summary>
        private static readonly string ResultHighLightTimeMsKey = "ResultHighLightTimeMs";
        /// <summary>
        /// Milliseconds, so 4000 is four seconds.
        /// </summary>
        private static readonly int ResultHighLightTimeMsDefault = 4000;

        private static readonly string UseIntentKey = "UseIntentKey";
        private static readonly bool UseIntentDefault = false;

        private static readonly string IntentActionKey = "IntentActionKey";
        private static readonly string IntentActionDefault = "com.datalogic.decodewedge.decode_action";

        private static readonly string IntentCategoryKey = "IntentCategoryKey";
        private static readonly string IntentCategoryDefault = "com.datalogic.decodewedge.decode_category";

        private static readonly string IntentBarcodeStringKey = "IntentBarcodeStringKey";
        private static readonly string IntentBarcodeStringDefault = "com.datalogic.decode.intentwedge.barcode_string";

        private static readonly string AccessTokenKey = "AccessTokenKey";
        private static readonly string AccessTokenDefault = "";

        private static readonly string CurrentUserKey = "CurrentUserKey";
        private static readonly string CurrentUserDefault = "";
        #endregion

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// CallerMemberName fills in the calling property's name, so each setter raises the change
        /// for itself without naming it.
        /// </summary>
        protected void RaisePropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public string DeviceName
        {
            get => Preferences.Get(DeviceNameKey, DeviceNameDefault);

            set
            {
                Preferences.Set(DeviceNameKey, value);
                RaisePropertyChanged();
            }
        }

        public string HostAndPort
        {
            get
            {
                // When nothing non-empty is stored, the code falls back first to host and port
                // taken from the older stored URI, then to HostAndPortDefault.
                var hostAndPort = Preferences.Get(HostAndPortKey, "");
                if(hostAndPort=="")
                {
                    hostAndPort = HostAndPortDefault;
                    var oldUri = Preferences.Get(HostUriKey, "");
                    if(oldUri != "")
                    {
                        try
                        {
                            // A malformed old URI throws here and leaves HostAndPortDefault in
                            // place.
                            Uri uri = new Uri(oldUri);
                            // Only host and port are kept, and scheme and path are dropped: a URI
                            // with host h, port 8443 and a path gives "h:8443", and a URI without
                            // a port gets its scheme's default, such as 443 for https.
                            hostAndPort = string.Format("{0}:{1}", uri.Host, uri.Port);
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                // The fallback is worked out on each read and never stored, so it keeps following
                // the old URI until a value is set here.
                return hostAndPort;
            }

            set
            {
                // Once a non-empty value is stored, the older URI is no longer consulted.
                Preferences.Set(HostAndPortKey, value);
                RaisePropertyChanged();
            }
        }

        public bool LegacyServer
        {
            get => Preferences.Get(LegacyServerKey, LegacyServerDefault);

            set
            {
                Preferences.Set(LegacyServerKey, value);
                RaisePropertyChanged();
            }
        }

        public bool SecureConnection
        {
            get => Preferences.Get(SecureConnectionKey, SecureConnectionDefault);
            set
            {
                Preferences.Set(SecureConnectionKey, value);
                RaisePropertyChanged();
            }

        }

        public int QMax
        {
            get => Preferences.Get(QMaxKey, QMaxDefault);

            set
            {
                Preferences.Set(QMaxKey, value);
                RaisePropertyChanged();
            }
        }

        public string TimeServer
        {
            get => Preferences.Get(TimeServerKey, TimeServerDefault);

            set
            {
                Preferences.Set(TimeServerKey, value);
                RaisePropertyChanged();
            }
        }

        public int SendTimeoutSeconds
        {
            get => Preferences.Get(SendTimeoutSecondsKey, SendTimeoutSecondsDefault);

            set
            {
                Preferences.Set(SendTimeoutSecondsKey, value);
                RaisePropertyChanged();
            }
        }

        public int OpenTimeoutSeconds
        {
            get => Preferences.Get(OpenTimeoutSecondsKey, OpenTimeoutSecondsDefault);

            set
            {
                Preferences.Set(OpenTimeoutSecondsKey, value);
                RaisePropertyChanged();
            }
        }

        public bool EnableCamera
        {
            get => Preferences.Get(EnableCameraKey, EnableCameraDefault);

            set
            {
                Preferences.Set(EnableCameraKey, value);
                RaisePropertyChanged();
            }
        }

        public bool CheckForUpdates
        {
            get => Preferences.Get(CheckForUpdatesKey, CheckForUpdatesDefault);

            set
            {
                Preferences.Set(CheckForUpdatesKey, value);
                RaisePropertyChanged();
            }
        }

        public bool LockSettings
        {
            get => Preferences.Get(LockSettingsKey, LockSettingsDefault);
            set
            {
                Preferences.Set(LockSettingsKey, value);
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// With the user name "#settings" at login, opens the settings page, even when locked.
        /// </summary>
        public string SettingsPassword
        {
            // The default applies until a different value is saved through this setter or through
            // appsettings.json.
            get => Preferences.Get(SettingsPasswordKey, SettingsPasswordDefault);
            set
            {
                Preferences.Set(SettingsPasswordKey, value);
                RaisePropertyChanged();
            }
        }

        public int ResultHighLightTimeMs
        {
            get => Preferences.Get(ResultHighLightTimeMsKey, ResultHighLightTimeMsDefault);

            set
            {
                Preferences.Set(ResultHighLightTimeMsKey, value);
                RaisePropertyChanged();
            }
        }

        public bool UseIntent
        {
            get => Preferences.Get(UseIntentKey, UseIntentDefault);
            set
            {
                Preferences.Set(UseIntentKey, value);
                RaisePropertyChanged();
            }

        }


        public string IntentAction
        {
            get => Preferences.Get(IntentActionKey, IntentActionDefault);
            set
            {
                Preferences.Set(IntentActionKey, value);
                RaisePropertyChanged();
            }

        }

        public string IntentCategory
        {
            get => Preferences.Get(IntentCategoryKey, IntentCategoryDefault);
            set
            {
                Preferences.Set(IntentCategoryKey, value);
                RaisePropertyChanged();
            }

        }

        public string IntentBarcodeString
        {
            get => Preferences.Get(IntentBarcodeStringKey, IntentBarcodeStringDefault);
            set
            {
                Preferences.Set(IntentBarcodeStringKey, value);
                RaisePropertyChanged();
            }

        }


        public string AccessToken
        {
            // Kept in Preferences like every other string here, so it persists across app restarts
            // until it is overwritten.
            get => Preferences.Get(AccessTokenKey, AccessTokenDefault);

            set
            {
                Preferences.Set(AccessTokenKey, value);
                RaisePropertyChanged();
            }
        }

        public string CurrentUser
        {
            get => Preferences.Get(CurrentUserKey, CurrentUserDefault);

            set
            {
                Preferences.Set(CurrentUserKey, value);
                RaisePropertyChanged();
            }
        }


        /// <summary>
        /// Fixed colors with no setter: the JSON loader skips them, and they cannot be changed at
        /// run time.
        /// </summary>
        public Color TextColor
        {
            get => Color.Black;
        }

        public Color BackgroundColor
        {
            get => Color.White;
        }

        public Color ErrorResultColor
        {
            // Errors use white on red; good results use the text color on green, and an
            // already-loaded bag uses the text color on orange.
            get => Color.White;
        }

        public Color ErrorResultBackgroundColor
        {
            get => Color.Red;
        }

        public Color GoodResultColor
        {
            // Follows TextColor, so changing TextColor changes both result text colors that use
            // it.
            get => TextColor;
        }

        public Color GoodResultBackgroundColor
        {
            get => Color.Green;
        }

        public Color BagAlreadyLoadedResultColor
        {
            get => TextColor;
        }

        public Color BagAlreadyLoadedResultBackgroundColor
        {
            get => Color.Orange;
        }

        /// <summary>
        /// Constant image file names, returned as strings for image bindings.
        /// </summary>
        public string GoodResultImage
        {
            get
            {
                return "yesv3.png";
            }
        }

        public string ErrorResultImage
        {
            get
            {
                return "stopv2.png";
            }
        }
    }
}
