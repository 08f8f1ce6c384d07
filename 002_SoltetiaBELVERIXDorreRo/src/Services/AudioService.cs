using System;
using System.Threading.Tasks;

namespace Soltetia.BELVERIX.DorreRo.Services
{
    public enum VibrateEnum
    {
        none = 0,
        error = 1,
        warning = 2,
        good = 3
    }

    /// <summary>
    /// IAudioService based on FreshIOC. AudioService should be used for containing the 
    /// dummy implementation.
    /// 
    /// In platform specific code (mobile application project), the platform specific 
    /// implementation must be registered to Container.
    /// eg. 
    ///    Container.Register(typeof(Soltetia.BELVERIX.DorreRo.Services.IAudioService),(c) => new Soltetia.BELVERIX.DorreRo.Droid.Services.AudioService(Android.App.Application.Context));
    /// Typical places are the constructor of viewmodels.
    /// </summary>
    public static class AudioService
    {
        /// <summary>
        /// Resolution is tried only once. Whatever comes back first, real or dummy, is cached for
        /// good, so the platform implementation must be registered before the first read of
        /// Instance.
        /// </summary>
        static IAudioService _Instance;
        public static IAudioService Instance {
            get
            {
                if (_Instance == null)
                {
                    try
                    {
                        _Instance = FreshMvvm.FreshIOC.Container.Resolve<IAudioService>();
                    }
                    catch (Exception) { _Instance = null; }
                    if (_Instance == null)
                    {
                        _Instance = new DummyAudioServiceImplementation();
                    }
                }
                return _Instance;
            }
        }
    }

    /// <summary>
    /// Fallback when no implementation is registered. It plays nothing, and PlaySound always
    /// completes at once with false, so awaiting callers continue straight away.
    /// </summary>
    internal class DummyAudioServiceImplementation : IAudioService
    {
        public bool EffectsOn { get; set; }
        public float EffectsVolume { get; set; }
        public string SoundPath { get; set; }
        public Task<bool> PlaySound(string filename, VibrateEnum vibrate = VibrateEnum.none)
        {
            return Task.FromResult<bool>(false);
        }
    }
}
