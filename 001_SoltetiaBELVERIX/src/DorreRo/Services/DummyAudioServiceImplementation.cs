/*
 * No-op audio service used when none is registered: its properties only store values, and
 * PlaySound completes at once with false.
 */
using System.Threading.Tasks;

namespace Soltetia.BELVERIX.DorreRo.Services
{
    class DummyAudioServiceImplementation : IAudioService
    {
        public bool EffectsOn
        {
            get;
            set;
        }

        public float EffectsVolume { get; set; }

        public string SoundPath
        {
            get;
            set;
        }

        public Task<bool> PlaySound(string filename)
        {
            return Task.FromResult(false);
        }
    }
}
