/*
 * Declares an asynchronous contract for sound effects, with switchable, volume-controlled
 * playback, a sound path and optional vibration.
 */
using System.Threading.Tasks;

namespace Soltetia.BELVERIX.DorreRo.Services
{
    public interface IAudioService
    {
        bool EffectsOn { get; set; }
        float EffectsVolume { get; set; }
        string SoundPath { get; set; }

        /// <summary>
        /// Vibration defaults to none, so callers can pass only a file name.
        /// </summary>
        Task<bool> PlaySound(string filename, VibrateEnum vibrate = VibrateEnum.none);
    }
}
